/*
 * Builds the whole scene in code. It creates the named and tagged objects the game scripts look
 * for, attaches their components, fills the fields those scripts read, and links the music engine
 * and game manager to each other. Templates for spawned objects come from Engine.Prefab, so they
 * stay out of the scene and only their clones act. Wait advances game time in whole frames of
 * Step.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does what Unity's scene holds: the objects, tags and inspector values that the scripts expect.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Sixty frames a second; the example and the tests advance every frame by this step.
    /// </summary>
    public const float Step = 1f / 60;

    public static GameManager Build()
    {
        foreach (var canvas in new[] { "Canvas_Menu", "Canvas_Play", "Canvas_Win", "Canvas_Lose" })
        {
            Make(canvas, 0, 0, 0, canvas);
        }
        var player = Make("Player", 0.3f, 5, 80, "Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        player.AddComponent<safefall>();

        var music = Make("MusicEngine", 0, 0, 0).AddComponent<MusicEngine>();
        music.gameObject.AddComponent<AudioSource>();
        // Each clip lasts samples / frequency seconds: song1 has 10 × 44100 samples, so it lasts
        // 10 s, and the other four last 6 s each.
        var clips = new[] { 10f, 6, 6, 6, 6 }.Select((seconds, i) => AudioClip.Create("song" + (i + 1), (int)(seconds * 44100), 2, 44100, false)).ToArray();
        (music.audclip1, music.audclip2, music.audclip3, music.audclip4, music.audclip5) = (clips[0], clips[1], clips[2], clips[3], clips[4]);
        var gameManager = Make("GameManager", 0, 0, 0).AddComponent<GameManager>();
        gameManager.audiomanager = music;
        music.gameManager = gameManager;

        var bassist = Musician("Bassist", "BassPlayer", -6, -2);
        var drummer = Musician("Drummer", "Drummer", 0, -8);
        var keytarist = Musician("Keytarist", "KeytarPlayer", 3, -6);
        var guitarist = Musician("Guitarist", "GuitarPlayer", 6, -2);

        var ball = Box(Engine.Prefab("DrumBall"), 0.5f, 0.5f, 0.5f);
        ball.AddComponent<movePrefab>().speed = 0.4f;
        music.drumMachine = Make("DrumMachine", 0, 4.5f, 5);
        music.drumMachine.AddComponent<RepeatDrums>().go = ball;
        var particle = Engine.Prefab("DrumParticle");
        particle.AddComponent<KillTime>().killTime = 1.5f;
        music.drumEffect = Make("DrumEffect", 0, 3, -8);
        var effect = music.drumEffect.AddComponent<particleEngine>();
        effect.drummerParticle = particle;
        effect.launchers = Enumerable.Range(0, 4).Select(i => Make("Launcher", i * 2 - 3, 2, -7)).ToArray();

        var fire = Box(Engine.Prefab("Fireball"), 0.5f, 0.5f, 0.5f);
        fire.AddComponent<fireball>().ending = new Vector3(0, 3, 0);
        fire.AddComponent<Rigidbody>();
        music.guitar = Make("Guitar", 0, 6, 5);
        music.guitar.AddComponent<RepeatGuitar>().fireBall = fire;

        var bassBox = Box(Engine.Prefab("BassBox"), 1, 1, 1);
        bassBox.AddComponent<bassknockback>();
        bassBox.AddComponent<Rigidbody>();
        music.bass = music.bassDropper = Make("BassDropper", 0, 19, 0);
        music.bassDropper.AddComponent<dropthatbass>().bassbox = bassBox;
        music.bassLightning = Make("BassLightning", 0, 0, 0, "TargetShock");
        music.bassLightning.AddComponent<lightningtarget>();
        Make("BassShock", -6, 4, -2, "BassShock");
        // The sparks sit at x = -7, -6 and -5, around the BassShock object at x = -6.
        var sparks = Enumerable.Range(0, 3).Select(i => Make("BassSpark", i - 7, 2, -2)).ToArray();
        foreach (var spark in sparks)
        {
            spark.AddComponent<BassShockTrigger>();
        }
        (music.bassSpark1, music.bassSpark2, music.bassSpark3) = (sparks[0], sparks[1], sparks[2]);

        foreach (var isEffect in new[] { false, false, true })
        {
            // All three pads start at the same spot and share the tag Keytar; only the third is
            // the effect pad.
            var pad = Box(Make(isEffect ? "EffectPad" : "Pad", 4, 1, -2, "Keytar"), 2, 0.2f, 2);
            var pulse = pad.AddComponent<sizechanging>();
            pulse.pingpoo = 2;
            pulse.isEffect = isEffect;
        }
        Box(Make("KeytarKnockback", 0, 1, 40), 4, 1, 4).AddComponent<keytairknockback>();

        Box(Make("Finish", 0, 3, 0), 4, 4, 2).AddComponent<success>().gameManager = gameManager;
        // The ceiling box spans y 14.5 to 15.5 and z -55 to 145, which covers the player's start
        // at z = 80.
        Box(Make("Ceiling", 0, 15, 45), 40, 1, 200).AddComponent<ceiling>();
        Box(Make("Backwall", 0, 5, 95, "Backwall"), 24, 20, 1);

        var cam1 = Make("cam1", 0, 6, 90).AddComponent<Camera>();
        // 1.2566 rad is about 72°, so the five points lie evenly on a circle of radius 2 around
        // (0, 4, -2); i = 0 gives (0, 4, 0), where cam2 starts.
        var locations = Enumerable.Range(0, 5).Select(i => Make("CameraLocation", 2 * (float)Math.Sin(i * 1.2566), 4, 2 * (float)Math.Cos(i * 1.2566) - 2)).ToArray();
        var cam2 = Make("cam2", 0, 4, 0);
        var tour = cam2.AddComponent<SecondaryCameraController>();
        tour.cam1 = cam1;
        tour.cam2 = cam2.AddComponent<Camera>();
        (tour.bassLoc, tour.guitarLoc, tour.drumsLoc, tour.keysLoc, tour.backOfHall) = (locations[0], locations[1], locations[2], locations[3], locations[4]);
        (tour.bassPlayer, tour.guitarPlayer, tour.drumsPlayer, tour.keysPlayer) = (bassist, guitarist, drummer, keytarist);

        Make("DiscoBall", 0, 12, -4).AddComponent<spinMe>().spinAxis = Vector3.up;
        return gameManager;
    }

    /// <summary>Runs frames until the seconds of game time have passed.</summary>
    public static void Wait(float seconds)
    {
        var end = Time.time + seconds;
        // Stopping half a step early rounds the frame count to the nearest whole frame despite
        // float error. For example, Wait(0.5) from t = 0 runs 30 frames, because after 30 the
        // clock reads 0.5, which is past 0.5 - 1/120. A wait shorter than half a step runs no
        // frames.
        while (Time.time < end - Step / 2)
        {
            Engine.Frame(Step);
        }
    }

    /// <summary>
    /// Objects get the tag Untagged unless one is given; their scale stays at 1.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, string tag = "Untagged")
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    static GameObject Musician(string name, string tag, float x, float z)
    {
        var musician = Make(name, x, 1, z, tag);
        musician.AddComponent<Animator>();
        return musician;
    }

    /// <summary>
    /// The engine treats a Collider as a box of localScale centred on the position, so the scale
    /// set here is also the size that touches are tested against.
    /// </summary>
    static GameObject Box(GameObject gameObject, float x, float y, float z)
    {
        gameObject.transform.localScale = new Vector3(x, y, z);
        gameObject.AddComponent<Collider>();
        return gameObject;
    }
}
