/*
 * Runs the credits scene. Start writes the version label and shows the credits panel, and Update
 * swaps between the credits and settings panels when SetNextState has requested a different state.
 * EndCredits returns to level selection through the loading screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditsScreenManager : MonoBehaviour {
  public enum State
  {
    SHOWSETTINGS,
    SHOWSCREEN
  };

  public GameObject version;

  private State state;
  private State nextState;

  // Use this for initialization
  void Start () {
    version.GetComponent<TextMesh>().text = "Version " + GameConfig.VERSION;
    state = State.SHOWSCREEN;
    nextState = State.SHOWSCREEN;

    // Only the credits panel is activated; Start leaves the settings panel with the active flag it
    // has in the scene.
    Utils.SetActiveRecursively (transform.Find ("CreditsScreen").gameObject, true);
  }

  // Update is called once per frame
  void Update () {
    if (state != nextState) {
      // Hide previous state
      if (state == State.SHOWSETTINGS) {
        Utils.SetActiveRecursively (transform.Find ("SettingsScreen").gameObject, false);
      }
      else if (state == State.SHOWSCREEN) {
        Utils.SetActiveRecursively (transform.Find ("CreditsScreen").gameObject, false);
      }

      // Show next state
      if (nextState == State.SHOWSETTINGS) {
        Utils.SetActiveRecursively (transform.Find ("SettingsScreen").gameObject, true);
      }
      else if (nextState == State.SHOWSCREEN) {
        Utils.SetActiveRecursively (transform.Find ("CreditsScreen").gameObject, true);
      }

      state = nextState;
    }
  }

  public void SetNextState(State theState) {
    nextState = theState;
  }

  public void EndCredits () {
    GameObject loadingState = GameObject.FindWithTag ("LoadingState");
    // levelToLoad must be set before the loading-screen scene starts, because LoadingScreenManager
    // reads it to choose what to load.
    loadingState.GetComponent<LoadingState>().levelToLoad = GameConfig.CHOOSELEVEL_LEVELINDEX;

    SceneManager.LoadScene (GameConfig.LOADINGSCREEN_LEVELINDEX);
  }
}
