/*
 * Runs a level's pause, cheat and end logic and counts generated and broken eggs. Other scripts
 * read the static paused flag to freeze their timers. Ending copies the level's limits and counts
 * into the GameState object and asks the screen manager for the qualify screen; from then on every
 * event is ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// These flags are static and outlive the scene, so Start resets both and OnDestroy clears
    /// paused.
    /// </summary>
    public static bool paused;
    public static bool ended;

    public enum Events { PAUSE, RESUME, END, BROKEN_EGG, GENERATED_EGG };

    public int level;

    public int qualify1;
    public int qualify2 = 5;
    public int qualify3 = 8;

    public int maxBroken = 10;

    GameState gameState;
    int generatedEggs;
    int brokenEggs;

    void Start()
    {
        generatedEggs = 0;
        brokenEggs = 0;
        paused = false;
        Time.timeScale = 1.0f;
        ended = false;
    }

    void Update()
    {
        if (paused || ended)
        {
            return;
        }

        // Cheat keys: holding space runs the game at four times speed, and return ends the level
        // at once.
        if (GameConfig.ENABLE_CHEATS)
        {
            if (Input.GetKey("space"))
            {
                Time.timeScale = 4.0f;
            }
            else
            {
                Time.timeScale = 1.0f;
            }

            if (Input.GetKey("return"))
            {
                ProcessEvent(Events.END);
            }
        }
    }

    public void ProcessEvent(Events theEvent)
    {
        if (ended)
        {
            return;
        }

        // Pausing stops time and cancels every active touch through the Controller on the main
        // camera.
        if (theEvent == Events.PAUSE)
        {
            paused = true;
            Time.timeScale = 0.0f;
            Camera.main.GetComponent<Controller>().CancelAllTouches();
        }
        else if (theEvent == Events.RESUME)
        {
            paused = false;
            Time.timeScale = 1.0f;
        }
        else if (theEvent == Events.END)
        {
            {
                // The counts are handed over only if a GameState object exists; the screen change
                // happens either way.
                GameObject go = GameObject.FindWithTag("GameState");
                if (go != null)
                {
                    GameState gs = go.GetComponent<GameState>();
                    gs.lastLevelPlayed = level;
                    gs.qualify1 = qualify1;
                    gs.qualify2 = qualify2;
                    gs.qualify3 = qualify3;
                    gs.maxBroken = maxBroken;

                    gs.generatedEggs = generatedEggs;
                    gs.brokenEggs = brokenEggs;
                }
            }
            GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
            GameScreenManager screenManager = theScreenManager.GetComponent<GameScreenManager>();
            screenManager.SetNextState(GameScreenManager.State.GOTOQUALIFYSCREEN);
            // Once ended, further events, including late egg counts, are dropped.
            ended = true;
        }
        else if (theEvent == Events.GENERATED_EGG)
        {
            generatedEggs++;
        }
        else if (theEvent == Events.BROKEN_EGG)
        {
            brokenEggs++;
        }
    }

    /// <summary>
    /// timeScale is global and persists after the scene, so leaving while paused restores normal
    /// speed.
    /// </summary>
    void OnDestroy()
    {
        if (paused)
        {
            Time.timeScale = 1.0f;
        }
        paused = false;
    }
}
