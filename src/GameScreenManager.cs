/*
 * Controls the in-game overlay panels as a state machine. SetNextState records a request, and
 * Update hides the current panel, shows the requested one, and tells LevelManager and the camera
 * music to pause or resume to match. Entering GOTOQUALIFYSCREEN starts a camera fade-out and a
 * countdown of the same length. When the countdown ends, LoadingState is pointed at the qualify
 * scene and the loading-screen scene is loaded. ProcessEvent makes the same kind of jump straight
 * to level selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameScreenManager : MonoBehaviour {
  public enum State
  {
    SHOWGAME,
    SHOWPAUSE,
    SHOWSETTINGS,
    CONFIRMCHOOSELEVEL,
    GOTOQUALIFYSCREEN
  };

  public enum Events
  {
    GOTOCHOOSELEVEL
  };

  /// <summary>
  /// Object tagged LevelManager, found once in Start; its LevelManager component receives PAUSE and
  /// RESUME.
  /// </summary>
  private GameObject levelManager;

  public GameObject gameScreen;
  public GameObject pauseScreen;
  public GameObject settingsScreen;
  public GameObject confirmScreen;

  /// <summary>
  /// Seconds left in the fade-out before the scene change; it counts down only while state is
  /// GOTOQUALIFYSCREEN.
  /// </summary>
  private float fadeOutTimer;

  private State state;
  private State nextState;

  // Use this for initialization
  void Start () {
    state = State.SHOWGAME;
    nextState = State.SHOWGAME;

    Utils.SetActiveRecursively (gameScreen, true);
    Utils.SetActiveRecursively (pauseScreen, false);
    Utils.SetActiveRecursively (settingsScreen, false);
    Utils.SetActiveRecursively (confirmScreen, false);

    levelManager = GameObject.FindWithTag ("LevelManager");

    // The dimmer starts hidden and is switched on only when the pause screen opens.
    transform.Find ("Dimmer").gameObject.SetActive (false);
  }

  public void SetNextState(State theState) {
    nextState = theState;
  }

  public void ProcessEvent (Events theEvent) {
    if (theEvent == Events.GOTOCHOOSELEVEL) {
      GameObject loadingState = GameObject.FindWithTag ("LoadingState");
      loadingState.GetComponent<LoadingState>().levelToLoad = GameConfig.CHOOSELEVEL_LEVELINDEX;

      SceneManager.LoadScene (GameConfig.LOADINGSCREEN_LEVELINDEX);
    }
  }

  // Update is called once per frame
  void Update () {
    // Qualify if requested
    if (state == State.GOTOQUALIFYSCREEN) {
      // The check runs before subtracting, so the scene loads on the frame where the remaining
      // time would reach zero or below: with 0.02 left and a 0.03 frame it loads.
      if (fadeOutTimer - Time.deltaTime <= 0.0f) {

        GameObject loadingState = GameObject.FindWithTag ("LoadingState");
        loadingState.GetComponent<LoadingState>().levelToLoad = GameConfig.QUALIFYSCREEN_LEVELINDEX;

        SceneManager.LoadScene (GameConfig.LOADINGSCREEN_LEVELINDEX);
      }
      else {
        fadeOutTimer -= Time.deltaTime;
      }
    }

    // GOTOQUALIFYSCREEN has no panel, so leaving it hides nothing.
    if (state != nextState) {
      // Hide previous state
      switch(state) {
        case State.SHOWGAME:
        Utils.SetActiveRecursively (gameScreen, false);
        break;
        case State.SHOWPAUSE:
        Utils.SetActiveRecursively (pauseScreen, false);
        break;
        case State.SHOWSETTINGS:
        Utils.SetActiveRecursively (settingsScreen, false);
        break;
        case State.CONFIRMCHOOSELEVEL:
        Utils.SetActiveRecursively (confirmScreen, false);
        break;
      }

      // Show next state
      switch(nextState) {
        case State.SHOWGAME:
        Utils.SetActiveRecursively (gameScreen, true);
        // Returning to play from any state resumes the level and the music and hides the dimmer.
        levelManager.GetComponent<LevelManager>().ProcessEvent (LevelManager.Events.RESUME);
        transform.Find ("Dimmer").gameObject.SetActive (false);
        Camera.main.GetComponent<GameCamera>().SetMusicPaused (false);
        break;

        case State.SHOWPAUSE:
        levelManager.GetComponent<LevelManager>().ProcessEvent (LevelManager.Events.PAUSE);
        Utils.SetActiveRecursively (pauseScreen, true);
        transform.Find ("Dimmer").gameObject.SetActive (true);
        Camera.main.GetComponent<GameCamera>().SetMusicPaused (true);
        break;

        case State.SHOWSETTINGS:
        // LevelManager is not resumed and the dimmer is left as it was, so when coming from pause
        // the level stays paused and dimmed while the music plays again.
        Utils.SetActiveRecursively (settingsScreen, true);
        Camera.main.GetComponent<GameCamera>().SetMusicPaused (false);
        break;

        case State.CONFIRMCHOOSELEVEL:
        Utils.SetActiveRecursively (confirmScreen, true);
        break;

        case State.GOTOQUALIFYSCREEN:
        // The countdown and the camera fade share FADEOUT_TIME, so the load is timed to the length
        // of the fade.
        fadeOutTimer = GameConfig.FADEOUT_TIME;
        Camera.main.GetComponent<GameCamera>().FadeOut (GameConfig.FADEOUT_TIME);
        break;
      }

      state = nextState;
    }
  }
}
