/*
 * Plays a song and drives the band's visuals in time with it. MusicStart resets the player,
 * cancels anything still queued from an earlier song, and looks up animators and components by
 * tag. It then picks the clip and per-track dampers from the song name, starts the audio, loads
 * that song's SongBeats and queues one delayed Invoke per kept beat. Each queued call (Drum,
 * Guitar, Bass, Keytar) uses SendMessage to set off that instrument's objects and triggers "rock"
 * on its player's animator. Update ends the round as a loss once the clip's length has passed
 * during Play.
 */
using System.Collections.Generic;
using UnityEngine;
using Jammer;

public class MusicEngine : MonoBehaviour
{
    public GameObject playerRef;
    public AudioSource aud;
    public AudioClip audclip1;
    public AudioClip audclip2;
    public AudioClip audclip3;
    public AudioClip audclip4;
    public AudioClip audclip5;

    public GameObject drumMachine;
    public GameObject drumEffect;
    public GameObject guitar;
    public GameObject[] keytar;
    public GameObject bass;
    public GameObject bassLightning;
    public GameObject bassSpark1;
    public GameObject bassSpark2;
    public GameObject bassSpark3;

    public GameObject bassDropper;
    public dropthatbass dropThatBass;

    public RepeatDrums rd;

    public GameManager gameManager;

    public Animator bassAnimator;
    public Animator drumAnimator;
    public Animator keytarAnimator;
    public Animator guitarAnimator;

    public float timeRemaining;
    public float startTime;

    public int drumDamper = 4;
    public int bassDamper = 1;
    public int guitarDamper = 1;
    public int keytarDamper = 1;

    public void MusicStart(string name)
    {

        playerRef = GameObject.FindGameObjectWithTag("Player");
        playerRef.transform.position = new Vector3(0.3f, 5, 80);
        

        // CancelInvoke drops every pending Invoke on this component, so beats queued for a
        // previous song cannot fire during the new one.
        CancelInvoke();
        bassAnimator = GameObject.FindGameObjectWithTag("BassPlayer").GetComponent<Animator>();
        drumAnimator = GameObject.FindGameObjectWithTag("Drummer").GetComponent<Animator>();
        keytarAnimator = GameObject.FindGameObjectWithTag("KeytarPlayer").GetComponent<Animator>();
        guitarAnimator = GameObject.FindGameObjectWithTag("GuitarPlayer").GetComponent<Animator>();
        dropThatBass = bassDropper.GetComponent<dropthatbass>();
        keytar = GameObject.FindGameObjectsWithTag("Keytar");
        rd = drumMachine.GetComponent<RepeatDrums>();
        aud = gameObject.GetComponent<AudioSource>();
        // Taken just before playback starts; Update measures elapsed time from here.
        startTime = Time.time;
        // A name that matches none of these branches leaves the clip and dampers from the previous
        // call unchanged.
        if (name == "song1")
        {
            aud.clip = audclip1;
            drumDamper = 4;
            bassDamper = 1;
            guitarDamper = 1;
            keytarDamper = 1;
            dropThatBass.difficulty = 1;
        }
        if (name == "song2")
        {
            aud.clip = audclip2;
            drumDamper = 2;
            bassDamper = 1;
            guitarDamper = 1;
            keytarDamper = 1;
            dropThatBass.difficulty = 1;
        }
        if (name == "song3")
        {
            aud.clip = audclip3;
            drumDamper = 1;
            bassDamper = 1;
            guitarDamper = 1;
            keytarDamper = 1;
            dropThatBass.difficulty = 1;
        }
        if (name == "song4")
        {
            aud.clip = audclip4;
            drumDamper = 1;
            bassDamper = 1;
            guitarDamper = 1;
            keytarDamper = 1;
            dropThatBass.difficulty = 50;
        }
        if (name == "song5")
        {
            aud.clip = audclip5;
            drumDamper = 1;
            bassDamper = 1;
            guitarDamper = 1;
            keytarDamper = 1;
            dropThatBass.difficulty = 1;
        }

        StartMusic();
        // The Invokes are queued right after Play, so each beat's Seconds is counted from the
        // start of the audio.
        var beats = new SongBeats();
        beats.Load(name);
        int i = 0;
        // A track whose chart is missing stays null and schedules nothing; the others still play.
        foreach (var beat in beats.Drums ?? new List<BeatRecord>()) //when calling invoke it is delayed by the time in seconds and then runs the function 
        {
            // A damper of n keeps every nth beat of its track. With drumDamper 4 and eight drum
            // beats, indices 0 and 4 are queued. Dampers must be at least 1, since i % 0 throws.
            if (i % drumDamper == 0) {
                Invoke("Drum", beat.Seconds);
            }
            i+=1;
        }
        int j = 0;
        foreach (var beat in beats.Guitar ?? new List<BeatRecord>()) 
        {
           
            if (j % guitarDamper == 0) {
                Invoke("Guitar", beat.Seconds);
            }
            j+=1;
        }
        int k = 0;
        foreach (var beat in beats.Bass ?? new List<BeatRecord>()) 
        {
            if (k % bassDamper == 0) {
                Invoke("Bass", beat.Seconds);
            }
            k+=1;
        }
        int l = 0;
        foreach (var beat in beats.Keyboard ?? new List<BeatRecord>()) 
        {
            if (l % keytarDamper == 0) {
                Invoke("Keytar", beat.Seconds);
            }
            l+=1;
        }
    }


    void Update()
    {
        if (gameManager.State == GameState.Play)// count down until music is over
        {
            // Example: a 120 s clip started at Time.time 10 has 60 s left at Time.time 70 and goes
            // negative after 130, which moves the game to Lose.
            timeRemaining = aud.clip.length - (Time.time-startTime);
            if (timeRemaining < 0)
            {
                gameManager.State = GameState.Lose;
            }
        }
    }

    void StartMusic() //starts music
    {
        aud.Play();
    }

    public void Drum() //this allows objects to be set in the inspector
    { //we code where they go and what thay do

        rd = drumMachine.GetComponent<RepeatDrums>();
        // SendMessage calls DrumMakeBeat on every component of the target object that has it, such
        // as RepeatDrums, which builds the falling ball columns.
        drumMachine.SendMessage("DrumMakeBeat"); //sends a message to the drum machine to use drummakebeat function in the repeatdrums.cs
        drumEffect.SendMessage("DrumMakeBeat");
        drumAnimator.SetTrigger("rock");

    } //all of these are similar

    public void Guitar()
    {
        guitar.SendMessage("GuitarMakeBeat");
        guitarAnimator.SetTrigger("rock");
    }

    public void Keytar()
    {
        // keytar holds every object tagged "Keytar" that MusicStart found, and each one is sent
        // the beat.
        foreach (GameObject key in keytar) 
        {
            key.SendMessage("KeytarMakeBeat");
            keytarAnimator.SetTrigger("rock");
        }
    }

    public void Bass()
    {
        // Each of these five objects receives BassMakeBeat. On an object carrying
        // BassShockTrigger, this makes it visible for five frames.
        bass.SendMessage("BassMakeBeat");
        bassLightning.SendMessage("BassMakeBeat");
        bassSpark1.SendMessage("BassMakeBeat");
        bassSpark2.SendMessage("BassMakeBeat");
        bassSpark3.SendMessage("BassMakeBeat");
        bassAnimator.SetTrigger("rock");
    }
}
