using UnityEngine;

public class TutorialQuestionButton : MonoBehaviour {
  /// <summary>
  /// Set per instance: true on the accept button, false on the decline button.
  /// </summary>
  public bool yes;

  void Start () {
  }

  void Update () {
  }

  /// <summary>
  /// Accepting leaves the scene through the loading screen; declining only queues the switch, which
  /// ChooseLevelManager applies on its next Update.
  /// </summary>
  public void OnTouchBegan () {

      ChooseLevelManager managerChooseLevel;
      GameObject objScreenManager;
      objScreenManager = GameObject.FindWithTag ("ScreenManager");
      managerChooseLevel = objScreenManager.GetComponent<ChooseLevelManager>();

      if (yes) {
        // Go to Tutorial
        managerChooseLevel.GotoTutorial();
      }
      else {
        // Do not go to tutorial; return to level selection screen
        managerChooseLevel.SetNextState(ChooseLevelManager.State.SHOWSCREEN);
      }
  }
}
