/*
 * Runs the game as a console session. Main builds the scene, runs one frame so that every
 * behaviour's Start has run, and prints a status line. It then reads one command per line from
 * standard input until input ends or the game quits. Run turns each command into frames, key
 * presses, script messages or moves, and Status reports the result after every command that
 * succeeds.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the scene, runs its first frame, then runs frames and presses
/// buttons from the commands typed on standard input, printing a status line after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        bool quit = false;
        // Quitting only sets a flag, so the command that caused it still finishes and prints its
        // status before the loop stops.
        Application.quitting += () => quit = true;
        var gameManager = Scene.Build();
        Engine.Frame(Scene.Step);
        Status(gameManager);
        for (string line; !quit && (line = Console.ReadLine()) != null;)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // A missing word, a number or key name that doesn't parse, or an unknown verb all land
            // in the catch below as SystemException subclasses. Exceptions thrown by script
            // methods the engine calls are logged by the engine instead.
            try
            {
                Run(gameManager, words);
                Status(gameManager);
            }
            catch (SystemException)
            {
                Console.WriteLine("unknown command: " + line);
            }
        }
    }

    static void Run(GameManager gameManager, string[] words)
    {
        switch (words[0])
        {
            case "wait":
                Scene.Wait(Number(words[1]));
                break;
            case "key":
                Engine.Press(Enum.Parse<KeyCode>(words[1], true));
                // Keys count as down for one frame only, so the press is followed at once by
                // exactly one frame in which scripts can see it.
                Engine.Frame(Scene.Step);
                break;
            case "click":
                // The word is a method name on the GameManager's scripts, such as OnPlay; no frame
                // runs afterwards.
                gameManager.gameObject.SendMessage(words[1]);
                break;
            case "song":
                gameManager.audiomanager.gameObject.SendMessage("MusicStart", words[1]);
                break;
            case "move":
                gameManager.playerRef.transform.position = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
                break;
            case "look":
                // Matches exact names, so "look DrumBall(Clone)" lists every live clone; prefab
                // templates are not in the scene and never match.
                foreach (var found in Engine.Objects.Where(g => g.name == words[1]))
                {
                    Console.WriteLine($"{found.name} position {found.transform.position} scale {found.transform.localScale} forward {found.transform.forward}");
                }
                break;
            default:
                throw new ArgumentException(words[0]);
        }
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Status(GameManager gameManager)
    {
        var music = gameManager.audiomanager;
        var canvas = new[] { gameManager.menu, gameManager.play, gameManager.win, gameManager.lose }.Where(c => c.activeSelf).Select(c => c.name);
        var camera = Engine.Objects.Where(g => g.GetComponent<Camera>()?.enabled == true).Select(g => g.name);
        // One " name=count" entry is added per kind of spawned clone, each with a leading space.
        var clones = Engine.Objects.Where(g => g.name.EndsWith("(Clone)")).GroupBy(g => g.name).Select(g => $" {g.Key}={g.Count()}");
        var player = gameManager.playerRef;
        Console.WriteLine(FormattableString.Invariant(
            $"t={Time.time:F2} {gameManager.State} canvas={string.Join(",", canvas)} camera={string.Join(",", camera)} clip={(music.aud.isPlaying ? music.aud.clip.name : "none")} remaining={music.timeRemaining:F2} player={player.transform.position} velocity={player.GetComponent<Rigidbody>().velocity}{string.Concat(clones)}"));
    }
}
