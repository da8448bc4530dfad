/*
 * Runs the results scene's panels and exits. Start turns the GameState object's 1-based level into
 * a scene index. It shows the end-of-game panel instead of the results when that level was the
 * last, the break limit held, and the stored grade is below QUALIFY1. ProcessEvent replays that
 * scene, moves to the next index or returns to level selection through the loading screen. Update
 * swaps the panels requested with SetNextState.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QualifyScreenManager : MonoBehaviour {
  public enum State
  {
    SHOWSCREEN,
    SHOWSETTINGS,
    SHOWFINAL
  };

  public enum Events
  {
    GOTONEXTLEVEL,
    REPEATLEVEL,
    GOTOCHOOSELEVEL
  };

  public GameObject settingsScreen;
  public GameObject qualifyScreen;

  /// <summary>
  /// Scene index of the level just played, not its number; it stays 0 when no GameState object
  /// exists.
  /// </summary>
  private int levelPlayed;

  private State state;
  private State nextState;

  // Use this for initialization
  void Start () {
    state = State.SHOWSCREEN;
    nextState = State.SHOWSCREEN;

    Utils.SetActiveRecursively (qualifyScreen, true);
    Utils.SetActiveRecursively (settingsScreen, false);
    Utils.SetActiveRecursively (transform.Find ("PantallaFinJuego").gameObject, false);

    GameObject objGameState = GameObject.FindWithTag ("GameState");
    if (objGameState != null) {
      GameState theGameState = GameObject.FindWithTag ("GameState").GetComponent<GameState>();
      // Same mapping as ChooseLevelManager.GotoLevel: level 1 becomes FIRSTLEVEL_LEVELINDEX.
      levelPlayed = theGameState.lastLevelPlayed + GameConfig.FIRSTLEVEL_LEVELINDEX - 1;

      // Check if we played the last level and it succeeded
      if (theGameState.lastLevelPlayed == GameConfig.NUMLEVELS &&
          PlayerPrefs.GetInt("Level"+GameConfig.NUMLEVELS.ToString(), GameConfig.LEVEL_STATE_LOCKED) < GameConfig.LEVEL_STATE_QUALIFY1 &&
          theGameState.brokenEggs <= theGameState.maxBroken) {

        // The stored-grade test reads the same PlayerPrefs key that QualifyScreen updates in its
        // own Start. Both state fields are set so that Update keeps this layout.
        state = State.SHOWFINAL;
        nextState = State.SHOWFINAL;

        Utils.SetActiveRecursively (qualifyScreen, false);
        Utils.SetActiveRecursively (settingsScreen, false);
        Utils.SetActiveRecursively (transform.Find ("PantallaFinJuego").gameObject, true);
      }
    }
  }

  public void SetNextState(State theState) {
    nextState = theState;
  }

  public void ProcessEvent (Events theEvent) {
    if (theEvent == Events.GOTONEXTLEVEL) {
      // Go to next level
      GameObject loadingState = GameObject.FindWithTag ("LoadingState");
      // The next level is taken to be the scene right after this one in the build order.
      loadingState.GetComponent<LoadingState>().levelToLoad = levelPlayed + 1;

      SceneManager.LoadScene (GameConfig.LOADINGSCREEN_LEVELINDEX);
    }
    else if (theEvent == Events.REPEATLEVEL) {
      GameObject loadingState = GameObject.FindWithTag ("LoadingState");
      loadingState.GetComponent<LoadingState>().levelToLoad = levelPlayed;

      SceneManager.LoadScene (GameConfig.LOADINGSCREEN_LEVELINDEX);
    }
    else if (theEvent == Events.GOTOCHOOSELEVEL) {
      GameObject loadingState = GameObject.FindWithTag ("LoadingState");
      loadingState.GetComponent<LoadingState>().levelToLoad = GameConfig.CHOOSELEVEL_LEVELINDEX;

      SceneManager.LoadScene (GameConfig.LOADINGSCREEN_LEVELINDEX);
    }
  }

  // Update is called once per frame
  void Update () {
    if (state != nextState) {
      // Hide previous state
      if (state == State.SHOWSCREEN) {
        Utils.SetActiveRecursively (qualifyScreen, false);
      }
      else if (state == State.SHOWSETTINGS) {
        Utils.SetActiveRecursively (settingsScreen, false);
      }
      else if (state == State.SHOWFINAL) {
        Utils.SetActiveRecursively (transform.Find ("PantallaFinJuego").gameObject, false);
      }

      // Show next state
      if (nextState == State.SHOWSCREEN) {
        Utils.SetActiveRecursively (qualifyScreen, true);
      }
      else if (nextState == State.SHOWSETTINGS) {
        Utils.SetActiveRecursively (settingsScreen, true);
      }
      else if (nextState == State.SHOWFINAL) {
        Utils.SetActiveRecursively (transform.Find ("PantallaFinJuego").gameObject, true);
      }

      state = nextState;
    }
  }
}
