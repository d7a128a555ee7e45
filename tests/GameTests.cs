/*
 * Checks the game end to end on the example's scene. The constructor clears the engine's static
 * scene, clock and keys, rebuilds the scene and runs one frame, so each test starts at t = 1/60
 * with every Start done and song1 playing. Helpers advance time in whole frames, press keys, send
 * button messages, and place the player on an object so that the next frame's overlap fires its
 * trigger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jammer;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds the example's scene and drives it through the engine's frames, keys and the
/// calls the example's commands make. The engine's scene is static, so the tests run one by one.
/// </summary>
public class GameTests
{
    static readonly Vector3 Start = new Vector3(0.3f, 5, 80);
    readonly GameManager game;
    readonly MusicEngine music;
    readonly GameObject player;

    public GameTests()
    {
        // Without this, objects, pending invokes and the clock from the previous test would
        // remain, and Named would find duplicates.
        Engine.Clear();
        game = Scene.Build();
        Engine.Frame(Scene.Step);
        music = game.audiomanager;
        player = game.playerRef;
    }

    Vector3 Velocity => player.GetComponent<Rigidbody>().velocity;

    /// <summary>
    /// Only the scene is searched, so templates never match, and spawned copies are found under
    /// name + "(Clone)".
    /// </summary>
    static List<GameObject> Named(string name) => Engine.Objects.Where(g => g.name == name).ToList();

    /// <summary>Runs frames until just after the current song's beat at these seconds.</summary>
    void Beat(float seconds) => Scene.Wait(music.startTime + seconds + Scene.Step - Time.time);

    void Click(string button) => game.gameObject.SendMessage(button);

    void Song(string name) => music.gameObject.SendMessage("MusicStart", name);

    /// <summary>
    /// A key is down only in the frame right after Press, because each frame clears the keys.
    /// </summary>
    static void Key(KeyCode key)
    {
        Engine.Press(key);
        Engine.Frame(Scene.Step);
    }

    /// <summary>
    /// Both boxes share a centre, so they overlap; the trigger fires only if the player wasn't
    /// already touching that object in the previous frame.
    /// </summary>
    void Touch(GameObject target)
    {
        player.transform.position = target.transform.position;
        Engine.Frame(Scene.Step);
    }

    string[] Canvases() => new[] { game.menu, game.play, game.win, game.lose }.Where(c => c.activeSelf).Select(c => c.name).ToArray();

    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        Assert.True(Vector3.Distance(expected, actual) < tolerance, $"expected {expected}, got {actual}");
    }

    /// <summary>
    /// Debug writes to the console, so swapping Console.Out captures what the action logs; finally
    /// restores it even if the action throws.
    /// </summary>
    static string Log(Action action)
    {
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    /// <summary>Balls of a wall that was built in the last few frames.</summary>
    List<GameObject> FreshWall() => Named("DrumBall(Clone)").Where(b => b.transform.position.z < music.drumMachine.transform.position.z + 2).ToList();

    [Fact]
    public void RoundStartsInPlayWithSong1()
    {
        Assert.Equal(GameState.Play, game.State);
        Assert.Equal(new[] { "Canvas_Play" }, Canvases());
        Assert.Same(music.audclip1, music.aud.clip);
        Assert.True(music.aud.isPlaying);
        Near(Start, player.transform.position);
    }

    [Fact]
    public void SongSetsClipAndDifficultyAndFiresBeatsAtTheirSeconds()
    {
        Song("song4");
        Assert.Same(music.audclip4, music.aud.clip);
        Assert.Equal(50, music.bassDropper.GetComponent<dropthatbass>().difficulty);
        // Song4 was started at t = 1/60, so this wait ends 29 frames, about 0.483 s, into the song
        // with no wall yet; two more frames carry it past half a second.
        Scene.Wait(0.5f - Scene.Step);
        Assert.Empty(Named("DrumBall(Clone)"));
        Scene.Wait(2 * Scene.Step);
        Assert.NotEmpty(FreshWall());

        // An unknown song keeps the current clip and logs the missing drums path as a message, not
        // as an exception.
        var log = Log(() => Song("nosuch"));
        Assert.Same(music.audclip4, music.aud.clip);
        Assert.Contains("songs/nosuch/drums", log);
        Assert.DoesNotContain("Exception", log);
    }

    [Fact]
    public void Song1KeepsEveryFourthDrumBeat()
    {
        // Song1 builds a drum wall only on beats 1 and 5 of the first eight.
        for (int beat = 1; beat <= 8; beat++)
        {
            Beat(beat);
            Assert.Equal(beat % 4 == 1, FreshWall().Any());
        }
    }

    [Fact]
    public void MissingSongLeavesTracksNullAndLogsEach()
    {
        var beats = new SongBeats();
        var log = Log(() => beats.Load("nosuch"));
        Assert.True(beats.Drums == null && beats.Guitar == null && beats.Bass == null && beats.Keyboard == null);
        foreach (var track in new[] { "drums", "guitar", "bass", "keyboard" })
        {
            // Exactly one Error line must name each of the four tracks.
            Assert.Single(log.Split('\n'), line => line.StartsWith("Error:") && line.Contains("songs/nosuch/" + track + " "));
        }
    }

    [Fact]
    public void SongRunningOutLoses()
    {
        // Song1 lasts 10 s: at about 9.9 s the round is still on, and by 10.1 s it is lost.
        Scene.Wait(music.audclip1.length - 0.1f);
        Assert.Equal(GameState.Play, game.State);
        Scene.Wait(0.2f);
        Assert.Equal(GameState.Lose, game.State);
    }

    [Fact]
    public void EscapeLosesOnlyDuringPlay()
    {
        Click("OnMenu");
        Key(KeyCode.Escape);
        Assert.Equal(GameState.Menu, game.State);
        Click("OnPlay");
        Key(KeyCode.Escape);
        Assert.Equal(GameState.Lose, game.State);
    }

    [Fact]
    public void ButtonsShowTheirCanvasAndExitQuits()
    {
        foreach (var (button, canvas) in new[] { ("OnMenu", "Canvas_Menu"), ("OnWin", "Canvas_Win"), ("OnLose", "Canvas_Lose"), ("OnPlay", "Canvas_Play") })
        {
            // The player is moved away before each click; after the last click, OnPlay, it must be
            // back at Start.
            player.transform.position = new Vector3(5, 5, 50);
            Click(button);
            Assert.Equal(new[] { canvas }, Canvases());
        }
        Near(Start, player.transform.position);

        bool quit = false;
        Application.quitting += () => quit = true;
        Click("OnExit");
        Assert.True(quit);
    }

    [Fact]
    public void FinishWinsAndHoldsThePlayer()
    {
        Touch(Named("Finish")[0]);
        Assert.Equal(GameState.Win, game.State);
        // Once the round is won, one frame pulls the player back from (5, 5, 50) to a fixed spot.
        player.transform.position = new Vector3(5, 5, 50);
        Engine.Frame(Scene.Step);
        Near(new Vector3(0.186f, 3.3f, -4), player.transform.position);
    }

    [Fact]
    public void DrumBeatBuildsAWallThatKnocksThePlayerAndParticles()
    {
        var drum = music.drumMachine.transform.position;
        Beat(1);
        var wall = FreshWall();
        Assert.All(wall, b => Assert.Equal(wall[0].transform.position.z, b.transform.position.z));
        // Balls sit 1.125 apart in x; rounding to three places absorbs float error, so the keys
        // compare as exact integers, -12 to 12, which makes 25 columns.
        var columns = wall.GroupBy(b => Math.Round((b.transform.position.x - drum.x) / 1.125f, 3)).OrderBy(c => c.Key).ToList();
        Assert.Equal(Enumerable.Range(-12, 25).Select(i => (double)i), columns.Select(c => c.Key));
        foreach (var column in columns)
        {
            // The centre column holds at least two balls and every column at most five, each lying
            // from the drum machine's height up to 3 × 0.625 above it.
            Assert.InRange(column.Count(), column.Key == 0 ? 2 : 1, 5);
            Assert.All(column, b => Assert.InRange(b.transform.position.y - drum.y, -0.01f, 3 * 0.625f + 0.01f));
        }
        Assert.True(columns.Count(c => c.Count() > 1) >= 16);

        var particles = Named("DrumParticle(Clone)").Count;
        Assert.InRange(particles, 1, 4);
        var z = wall[0].transform.position.z;
        // Pressing P launches one more particle and pushes the wall further along z.
        Key(KeyCode.P);
        Assert.Equal(particles + 1, Named("DrumParticle(Clone)").Count);
        Assert.True(wall[0].transform.position.z > z);
        Scene.Wait(1.6f);
        Assert.Empty(Named("DrumParticle(Clone)"));

        var first = wall.Where(b => b.transform.position.x == drum.x).OrderBy(b => b.transform.position.y).First();
        Scene.Wait(2);
        // By then the player has a velocity of (0, 5, 20) and the lowest centre ball is gone.
        Near(new Vector3(0, 5, 20), Velocity);
        Assert.DoesNotContain(first, Engine.Objects);
        Scene.Wait(1.6f);
        Assert.Empty(wall.Intersect(Engine.Objects));
    }

    [Fact]
    public void DrumDifficultyOutsideOneToThreeKeepsTheLastStackHeight()
    {
        Beat(1);
        // 7 lies outside 1 to 3, yet the next wall, on beat 5, must still show one stack height of
        // 1 to 4 above the base row.
        music.drumMachine.GetComponent<RepeatDrums>().difficulty = 7;
        Beat(5);
        var counts = FreshWall().GroupBy(b => b.transform.position.x).ToDictionary(c => c.Key, c => c.Count());
        // The centre column always has a stack, so its count minus one is the height every tall
        // column must share.
        var height = counts[music.drumMachine.transform.position.x] - 1;
        Assert.InRange(height, 1, 4);
        Assert.All(counts.Values, count => Assert.Contains(count, new[] { 1, 1 + height }));
        Assert.True(counts.Values.Count(count => count == 1 + height) > 16);
    }

    [Fact]
    public void GuitarBeatsShootFireballsThatRiseAndSteer()
    {
        var guitar = music.guitar.transform.position;
        var fireballs = new List<GameObject>();
        var offsets = new List<float>();
        foreach (var beat in new[] { 2, 3, 4, 5 })
        {
            var before = Named("Fireball(Clone)");
            Beat(beat);
            fireballs.Add(Named("Fireball(Clone)").Except(before).Single());
            offsets.Add(fireballs.Last().transform.position.x - guitar.x);
            if (beat == 2)
            {
                var body = fireballs[0].GetComponent<Rigidbody>();
                Scene.Wait(0.5f);
                // Half a second after firing, the fireball has risen 1 to 3 above the guitar and
                // stopped; 0.4 s later it heads forward and to the right while falling.
                Assert.InRange(fireballs[0].transform.position.y, guitar.y + 1, guitar.y + 3);
                Near(new Vector3(), body.velocity);
                Scene.Wait(0.4f);
                Assert.True(body.velocity.z > 0 && body.velocity.x > 0 && body.velocity.y < 0, $"velocity {body.velocity}");
                Assert.True(fireballs[0].transform.position.z > guitar.z);
            }
        }
        // Beats 2 to 5 fire from x offsets -1.25, 1.25, 0 and -1.25 relative to the guitar.
        Assert.Equal(new[] { -1.25f, 1.25f, 0, -1.25f }, offsets);

        Touch(fireballs[2]);
        Near(new Vector3(0, 5, 30), Velocity);
        Assert.DoesNotContain(fireballs[2], Engine.Objects);
        Beat(2 + 5.1f);
        Assert.DoesNotContain(fireballs[0], Engine.Objects);
    }

    [Fact]
    public void BassBeatDropsBoxesAndFlashesSparksAndLightning()
    {
        Beat(1.5f);
        var box = Assert.Single(Named("BassBox(Clone)"));
        var at = box.transform.position;
        // A box dropped on beat 1.5 starts at the dropper's height of 19, at a whole-number x from
        // -11 to 10 and 10 to 40 short of the player's start in z, and is not yet tagged Bass.
        Assert.Equal(19, at.y);
        Assert.Equal(Math.Round(at.x), at.x);
        Assert.InRange(at.x, -11, 10);
        Assert.InRange(at.z, Start.z - 40, Start.z - 10);
        Assert.NotEqual("Bass", box.tag);
        var sparks = new[] { music.bassSpark1, music.bassSpark2, music.bassSpark3 };
        Assert.All(sparks, s => Near(new Vector3(1, 1, 1), s.transform.localScale));
        Near(new Vector3(0.04f, 0.04f, 0.04f), music.bassLightning.transform.localScale);
        Near(Named("BassShock")[0].transform.position, music.bassLightning.transform.position);

        // Half a second later the box is tagged Bass and the sparks and lightning have shrunk to
        // nothing.
        Scene.Wait(0.5f);
        Assert.Equal("Bass", box.tag);
        Assert.All(sparks, s => Near(new Vector3(), s.transform.localScale));
        Near(new Vector3(), music.bassLightning.transform.localScale);

        Touch(box);
        Near(new Vector3(0, 40, 20), Velocity);
        Assert.DoesNotContain(box, Engine.Objects);
        player.transform.position = Start;
        // R drops exactly one box at once, and it lasts between 7.9 and 8.1 s.
        Key(KeyCode.R);
        var dropped = Assert.Single(Named("BassBox(Clone)"));
        Scene.Wait(7.9f);
        Assert.Contains(dropped, Engine.Objects);
        Scene.Wait(0.2f);
        Assert.DoesNotContain(dropped, Engine.Objects);
    }

    [Fact]
    public void KeytarBeatsPulseAndMovePadsThatKnockBack()
    {
        // At x = 20 the player is clear of the pads, so no touch fires until the player is placed
        // on one.
        player.transform.position = new Vector3(20, 5, 80);
        var pads = Named("Pad");
        var effect = Named("EffectPad")[0].transform.position;
        var placed = pads.Select(p => p.transform.position).ToList();
        Assert.All(placed, p => Assert.True(p.x >= -11 && p.x <= 10 && p.y >= 1 && p.y <= 3 && p.z >= 60 && p.z <= 80, $"pad at {p}"));

        Beat(2.5f);
        var widths = new HashSet<float>();
        // Over 20 frames the pad's width and depth stay equal while taking more than three values.
        for (int frame = 0; frame < 20; frame++)
        {
            Engine.Frame(Scene.Step);
            widths.Add(pads[0].transform.localScale.x);
            Assert.Equal(pads[0].transform.localScale.x, pads[0].transform.localScale.z);
        }
        Assert.True(widths.Count > 3);

        // Pads keep their places through beat 5.5 and have moved by beat 6, staying within z 60 to
        // 80, while the effect pad stays put.
        Beat(5.5f);
        Assert.Equal(placed, pads.Select(p => p.transform.position));
        Beat(6);
        Assert.All(pads.Select(p => p.transform.position), (p, i) => Assert.True(p.z >= 60 && p.z <= 80 && Vector3.Distance(p, placed[i]) > 0, $"pad at {p}"));
        Near(effect, Named("EffectPad")[0].transform.position);
        Scene.Wait(1);
        var width = pads[0].transform.localScale.x;
        Engine.Frame(Scene.Step);
        Assert.Equal(width, pads[0].transform.localScale.x);
        Assert.InRange(Math.Abs(width), 0, 0.25f);

        Touch(pads[0]);
        Near(new Vector3(0, 10, 0), Velocity);
        var knockback = Named("KeytarKnockback")[0];
        Touch(knockback);
        Near(new Vector3(0, 0, 10), Velocity);
        player.transform.position = new Vector3(20, 5, 80);
        // A box dropped on an earlier bass beat, already tagged Bass, gets (0, 10, 5) from the
        // same pad that sends the player along z.
        var box = Named("BassBox(Clone)").First(b => b.tag == "Bass");
        box.transform.position = knockback.transform.position;
        Engine.Frame(Scene.Step);
        Near(new Vector3(0, 10, 5), box.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void CeilingPushesDownAndFallingRespawns()
    {
        Touch(Named("Ceiling")[0]);
        // The ceiling gives the player (0, -20, 1); falling to y = -11 respawns the player at
        // Start on the next frame.
        Near(new Vector3(0, -20, 1), Velocity);
        player.transform.position = new Vector3(0, -11, 80);
        Engine.Frame(Scene.Step);
        Near(Start, player.transform.position);
    }

    [Fact]
    public void IntroCameraToursFacingTheNearestMusicianThenHandsOver()
    {
        var tour = Named("cam2")[0];
        var cam1 = Named("cam1")[0].GetComponent<Camera>();
        var cam2 = tour.GetComponent<Camera>();
        Assert.True(cam2.enabled && !cam1.enabled);
        var locations = Named("CameraLocation");
        var musicians = new[] { "Bassist", "Drummer", "Keytarist", "Guitarist" }.Select(n => Named(n)[0]).ToList();
        var visited = new HashSet<GameObject>();
        void Tour(float until)
        {
            visited.Clear();
            while (Time.time < until)
            {
                Engine.Frame(Scene.Step);
                var at = tour.transform.position;
                visited.UnionWith(locations.Where(l => Vector3.Distance(at, l.transform.position) < 0.3f));
                var nearest = musicians.Select(m => m.transform.position - at).OrderBy(d => Vector3.Distance(d, new Vector3())).First();
                // Each frame, the camera's forward must equal the unit vector towards the closest
                // musician.
                Near(nearest * (1 / Vector3.Distance(nearest, new Vector3())), tour.transform.forward);
            }
        }
        // By 4.4 s all five locations are visited with cam2 still on; 0.2 s later cam1 has taken
        // over.
        Tour(4.4f);
        Assert.Equal(5, visited.Count);
        Assert.True(cam2.enabled && !cam1.enabled);
        Scene.Wait(0.2f);
        Assert.True(cam1.enabled && !cam2.enabled);

        // Legs of about 7 units, longer than the 3 that 90% of the way leaves within reach.
        locations.ForEach(l => l.transform.position = l.transform.position * 3);
        Tour(Time.time + 1.2f);
        Assert.Equal(5, visited.Count);
    }

    [Fact]
    public void DecorationSpins100DegreesAFrame()
    {
        var spin = Named("DiscoBall")[0].transform;
        var before = spin.forward;
        Engine.Frame(Scene.Step);
        var after = spin.forward;
        // Both forwards are unit vectors, so their dot product is the cosine of the angle turned;
        // Acos yields 0 to 180°, compared here to one decimal place.
        var cos = before.x * after.x + before.y * after.y + before.z * after.z;
        Assert.Equal(100, Math.Acos(cos) * 180 / Math.PI, 1);
    }
}
