/*
 * Controls the title screen. Start shows the welcome panel and logs the version, Update swaps
 * between the welcome and settings panels when SetNextState has asked for a change, and
 * ProcessEvent leaves for level selection through the loading screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WelcomeScreenManager : MonoBehaviour {
  public enum State
  {
    INITIAL,
    SHOWSCREEN,
    SHOWSETTINGS
  };

  public enum Events
  {
    GOTOCHOOSELEVEL
  };

  public GameObject welcomeScreen;
  public GameObject settingsScreen;

  /// <summary>
  /// Update has no branch for INITIAL, so a request for it hides the current panel and shows
  /// nothing.
  /// </summary>
  private State state;
  private State nextState;

  // Use this for initialization
  void Start () {
    state = State.SHOWSCREEN;
    nextState = State.SHOWSCREEN;

    Utils.SetActiveRecursively (welcomeScreen, true);
    Utils.SetActiveRecursively (settingsScreen, false);

    Debug.Log ("Version: " + GameConfig.VERSION);
  }

  public void SetNextState(State theState) {
    nextState = theState;
  }

  public void ProcessEvent (Events theEvent) {
    if (theEvent == Events.GOTOCHOOSELEVEL) {
      GameObject loadingState = GameObject.FindWithTag ("LoadingState");
      // The target scene is stored before loading the loading-screen scene, because
      // LoadingScreenManager reads levelToLoad to decide what to load.
      loadingState.GetComponent<LoadingState>().levelToLoad = GameConfig.CHOOSELEVEL_LEVELINDEX;

      SceneManager.LoadScene (GameConfig.LOADINGSCREEN_LEVELINDEX);
    }
  }

  // Update is called once per frame
  void Update () {
    if (state != nextState) {
      // Hide previous state
      if (state == State.SHOWSCREEN) {
        Utils.SetActiveRecursively (welcomeScreen, false);
      }
      else if (state == State.SHOWSETTINGS) {
        Utils.SetActiveRecursively (settingsScreen, false);
      }

      // Show next state
      if (nextState == State.SHOWSCREEN) {
        Utils.SetActiveRecursively (welcomeScreen, true);
      }
      else if (nextState == State.SHOWSETTINGS) {
        Utils.SetActiveRecursively (settingsScreen, true);
      }

      state = nextState;
    }
  }
}
