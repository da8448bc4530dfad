/*
 * Runs the tutorial scene. It marks the tutorial as seen in PlayerPrefs and shows the tutorial
 * panel. On request it swaps to the settings panel, freezing game time and showing the dimmer
 * while settings are open. EndTutorial returns to level selection through the loading screen.
 * OnDestroy restores normal time, so a scene change while settings are open does not leave time
 * stopped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialScreenManager : MonoBehaviour {
  public enum State
  {
    SHOWSETTINGS,
    SHOWSCREEN
  };

  private State state;
  private State nextState;

  // Use this for initialization
  void Start () {
    state = State.SHOWSCREEN;
    nextState = State.SHOWSCREEN;

    Utils.SetActiveRecursively (transform.Find ("TutorialScreen").gameObject, true);
    Utils.SetActiveRecursively (transform.Find ("Dimmer").gameObject, false);

    // Setting the flag here as well means ChooseLevelManager skips its tutorial question whichever
    // way the tutorial was reached.
    PlayerPrefs.SetInt("TutorialShown", 1);
  }

  // Update is called once per frame
  void Update () {
    if (state != nextState) {
      // Hide previous state
      if (state == State.SHOWSETTINGS) {
        Utils.SetActiveRecursively (transform.Find ("SettingsScreen").gameObject, false);
        // Leaving settings restores time scale 1 and hides the dimmer, undoing what entering
        // settings did.
        Time.timeScale = 1.0f;
        transform.Find ("Dimmer").gameObject.SetActive (false);
      }
      else if (state == State.SHOWSCREEN) {
        Utils.SetActiveRecursively (transform.Find ("TutorialScreen").gameObject, false);
      }

      // Show next state
      if (nextState == State.SHOWSETTINGS) {
        Utils.SetActiveRecursively (transform.Find ("SettingsScreen").gameObject, true);
        Time.timeScale = 0.0f;
        transform.Find ("Dimmer").gameObject.SetActive (true);
      }
      else if (nextState == State.SHOWSCREEN) {
        Utils.SetActiveRecursively (transform.Find ("TutorialScreen").gameObject, true);
      }

      state = nextState;
    }
  }

  public void SetNextState(State theState) {
    nextState = theState;
  }

  public void EndTutorial () {
    GameObject loadingState = GameObject.FindWithTag ("LoadingState");
    loadingState.GetComponent<LoadingState>().levelToLoad = GameConfig.CHOOSELEVEL_LEVELINDEX;

    SceneManager.LoadScene (GameConfig.LOADINGSCREEN_LEVELINDEX);
  }

  // Always return timescale to 1.0 when destroyed
  public void OnDestroy() {
    Time.timeScale = 1.0f;
  }
}
