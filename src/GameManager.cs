/*
 * Runs the game's screens by keeping one GameState and switching canvases to match it. Start finds
 * the canvases and the player by tag, enters Play and has the MusicEngine start "song1". The
 * public On methods only change State, and every change goes through SetState so the canvases
 * follow it. Update turns Escape during Play into a loss and pins the player in place while Win is
 * shown.
 */
using UnityEngine;


public class GameManager : MonoBehaviour
{
    GameState state;

    [Header("Menus")]
    public GameObject menu;
    public GameObject play;
    public GameObject win;
    public GameObject lose;
    [Header("Music")]
    public MusicEngine audiomanager;
    public GameObject playerRef;

    public GameState State
    {
        get { return GetState(); }
        set { SetState(value); }
    }

    // Start is called before the first frame update
    void Start()
    {
        // FindGameObjectWithTag only finds active objects, so these canvases must be active when
        // the scene starts; once SetState hides them, a second lookup would miss them.
        menu = GameObject.FindGameObjectWithTag("Canvas_Menu");
        play = GameObject.FindGameObjectWithTag("Canvas_Play");
        win = GameObject.FindGameObjectWithTag("Canvas_Win");
        lose = GameObject.FindGameObjectWithTag("Canvas_Lose");
        playerRef = GameObject.FindGameObjectWithTag("Player");
        // State is set only after the lookups, because SetState calls SetActive on each canvas.
        State = GameState.Play;
        audiomanager.MusicStart("song1");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && State == GameState.Play)
        {
            OnLose();
        }


        if (State == GameState.Win)//move the player while the win screen is shown
        {
            // This runs every frame while in Win, so the player stays at this point until the
            // state changes.
            playerRef.transform.position = new Vector3(0.186f, 3.3f, -4f);
        }

    }

    public void OnMenu()
    {
        State = GameState.Menu;
    }

    public void OnPlay()
    {
        State = GameState.Play;
        // This is the same start point that MusicEngine.MusicStart uses.
        playerRef.transform.position = new Vector3(0.3f, 5, 80);
    }

    public void OnWin()
    {
        State = GameState.Win;
    }

    public void OnLose()
    {
        State = GameState.Lose;
    }

    public void OnExit()
    {
        Application.Quit();
    }

    GameState GetState()
    {
        return state;
    }

    void SetState(GameState value)
    {
        state = value;

        // Each known state shows its own canvas and hides the other three. A value outside the
        // enum logs an error and leaves the canvases as they were, though state already holds it.
        switch (state)
        {
            case GameState.Menu:
                menu.SetActive(true);
                play.SetActive(false);
                win.SetActive(false);
                lose.SetActive(false);
                break;
            case GameState.Play:
                menu.SetActive(false);
                play.SetActive(true);
                win.SetActive(false);
                lose.SetActive(false);
                break;
            case GameState.Win:
                menu.SetActive(false);
                play.SetActive(false);
                win.SetActive(true);
                lose.SetActive(false);
                break;
            case GameState.Lose:
                menu.SetActive(false);
                play.SetActive(false);
                win.SetActive(false);
                lose.SetActive(true);
                break;
            default:
                Debug.LogError("SetState() invalid state");
                break;
        }
    }

}
