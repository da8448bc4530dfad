/*
 * Drives the level-selection menu as a small state machine: Start picks the first panel to show,
 * other objects request changes through SetNextState, and Update applies at most one change per
 * frame by hiding the current state's panel and showing the requested one. On a first run the
 * tutorial question replaces the level list, unless the GameState object reports that a reset was
 * just done. The Goto methods store a target scene index in LoadingState.levelToLoad, the field
 * LoadingScreenManager loads from, and then switch to the loading-screen scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChooseLevelManager : MonoBehaviour {
  public enum State
  {
    SHOWSETTINGS,
    SHOWSCREEN,
    CONFIRMRESET,
    DORESET,
    TUTORIAL_QUESTION
  };

  public GameObject chooseLevelScreen;
  public GameObject settingsScreen;
  public GameObject confirmResetScreen;

  /// <summary>
  /// Panel currently shown; Update compares it with nextState and, when they differ, swaps panels
  /// and copies nextState into it.
  /// </summary>
  private State state;
  /// <summary>
  /// Requested state, written by SetNextState and acted on only in the next Update, so several
  /// requests in one frame keep just the last.
  /// </summary>
  private State nextState;

  // Use this for initialization
  void Start () {
    state = State.SHOWSCREEN;
    nextState = State.SHOWSCREEN;

    // Every panel is set explicitly, so the starting layout does not depend on the active flags
    // saved in the scene.
    Utils.SetActiveRecursively (settingsScreen, false);
    Utils.SetActiveRecursively (chooseLevelScreen, true);
    Utils.SetActiveRecursively (confirmResetScreen, false);
    Utils.SetActiveRecursively (transform.Find ("TutorialQuestion").gameObject, false);

    // skip becomes true only when a GameState object exists and its resetDone flag is set; without
    // that object the question can still appear.
    bool skip = false;
    GameObject objGameState = GameObject.FindWithTag ("GameState");
    if (objGameState != null) {
      if (objGameState.GetComponent<GameState>().resetDone) {
        skip = true;
      }
    }

    // The question is offered once: the key reads 0 when absent and is set to 1 right away. Both
    // state fields are set so that Update sees nothing pending and keeps this layout.
    if (PlayerPrefs.GetInt("TutorialShown", 0) == 0 && skip == false) {
      state = State.TUTORIAL_QUESTION;
      nextState = State.TUTORIAL_QUESTION;

      Utils.SetActiveRecursively (settingsScreen, false);
      Utils.SetActiveRecursively (chooseLevelScreen, false);
      Utils.SetActiveRecursively (confirmResetScreen, false);
      Utils.SetActiveRecursively (transform.Find ("TutorialQuestion").gameObject, true);

      PlayerPrefs.SetInt("TutorialShown", 1);
    }
  }

  public void SetNextState(State theState) {
    nextState = theState;
  }

  /// <summary>
  /// level is 1-based: level 1 maps to FIRSTLEVEL_LEVELINDEX, and level 3 maps to
  /// FIRSTLEVEL_LEVELINDEX + 2.
  /// </summary>
  public void GotoLevel (int level) {
    GameObject loadingState = GameObject.FindWithTag ("LoadingState");
    loadingState.GetComponent<LoadingState>().levelToLoad = GameConfig.FIRSTLEVEL_LEVELINDEX + level - 1;

    SceneManager.LoadScene (GameConfig.LOADINGSCREEN_LEVELINDEX);
  }

  public void GotoTutorial () {
    GameObject loadingState = GameObject.FindWithTag ("LoadingState");
    loadingState.GetComponent<LoadingState>().levelToLoad = GameConfig.TUTORIAL_LEVELINDEX;

    SceneManager.LoadScene (GameConfig.LOADINGSCREEN_LEVELINDEX);
  }

  public void GotoCredits () {
    GameObject loadingState = GameObject.FindWithTag ("LoadingState");
    loadingState.GetComponent<LoadingState>().levelToLoad = GameConfig.CREDITS_LEVELINDEX;

    SceneManager.LoadScene (GameConfig.LOADINGSCREEN_LEVELINDEX);
  }

  // Update is called once per frame
  void Update () {
    // Do reset if needed
    if (state == State.DORESET) {
      // DORESET has no panel of its own. The frame after entering it, the reset runs and
      // SHOWSCREEN is requested, and the block below applies that in the same frame by hiding
      // nothing and showing the level list.
      GameObject objGameState = GameObject.FindWithTag ("GameState");
      if (objGameState != null) {
        objGameState.GetComponent<GameState>().DoReset();
      }

      SetNextState (State.SHOWSCREEN);
    }

    // A state with no branch here, such as DORESET, hides or shows nothing.
    if (state != nextState) {
      // Hide previous state
      if (state == State.SHOWSCREEN) {
        Utils.SetActiveRecursively (chooseLevelScreen, false);
      }
      else if (state == State.SHOWSETTINGS) {
        Utils.SetActiveRecursively (settingsScreen, false);
      }
      else if (state == State.CONFIRMRESET) {
        Utils.SetActiveRecursively (confirmResetScreen, false);
      }
      else if (state == State.TUTORIAL_QUESTION) {
        Utils.SetActiveRecursively (transform.Find ("TutorialQuestion").gameObject, false);
      }

      // Show next state
      if (nextState == State.SHOWSCREEN) {
        Utils.SetActiveRecursively (chooseLevelScreen, true);
      }
      else if (nextState == State.SHOWSETTINGS) {
        Utils.SetActiveRecursively (settingsScreen, true);
      }
      else if (nextState == State.CONFIRMRESET) {
        Utils.SetActiveRecursively (confirmResetScreen, true);
      }
      else if (nextState == State.TUTORIAL_QUESTION) {
        Utils.SetActiveRecursively (transform.Find ("TutorialQuestion").gameObject, true);
      }

      state = nextState;
    }
  }
}
