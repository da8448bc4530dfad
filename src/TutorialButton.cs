/*
 * Passes a touch on this button to the tagged screen manager's ChooseLevelManager to start the
 * tutorial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialButton : MonoBehaviour {
  // Use this for initialization
  void Start () {
  }

  void OnTouchBegan () {
      GameObject screenManager = GameObject.FindWithTag ("ScreenManager");
      screenManager.GetComponent<ChooseLevelManager>().GotoTutorial();
  }
}
