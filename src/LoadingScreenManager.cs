using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LoadingScreenManager : MonoBehaviour {
  public enum State
  {
    INITIAL,
    LOADING_AUDIO,
    LOADING_LEVEL
  };

  public GameObject loadingScreen;

  private State state;
  private State nextState;

  /// <summary>
  /// Seconds before the loading panel appears, so fast loads never flash it.
  /// </summary>
  public float unhideLoadingTime = 1.0f;

  private float unhideLoadingTimer;
  private bool loadingUnhidden;

  private LoadingState loadingState;

  // Use this for initialization
  void Start () {
    state = State.INITIAL;
    // state differs from nextState on purpose, so the first Update starts the load exactly once.
    nextState = State.LOADING_LEVEL;      // Initial state is loading the level

    Utils.SetActiveRecursively (loadingScreen, false);

    loadingState = GameObject.FindWithTag("LoadingState").GetComponent<LoadingState>();

    // Load asynchronously
    unhideLoadingTimer = 0.0f;
    loadingUnhidden = false;
    // Low background priority favours frame rate over load speed.
    Application.backgroundLoadingPriority = ThreadPriority.Low;
  }

  // Update is called once per frame
  void Update () {
    // The panel appears after unhideLoadingTime, whether or not loading has finished.
    if (loadingUnhidden == false) {
      unhideLoadingTimer += Time.deltaTime;
      if (unhideLoadingTimer > unhideLoadingTime) {
        Utils.SetActiveRecursively (loadingScreen, true);
        loadingUnhidden = true;
      }
    }

    // State change
    if (state != nextState) {
      if (nextState == State.LOADING_LEVEL) {
         StartCoroutine (LoadScene());
      }

      state = nextState;
    }
  }

  // The coroutine runs on its own at the same time as Update()
  IEnumerator LoadScene (){
    int sceneToLoad = loadingState.levelToLoad;

    // Start an asynchronous operation to load the scene
    AsyncOperation operation = SceneManager.LoadSceneAsync (sceneToLoad);

    while (!operation.isDone) {
        yield return null;
    }
  }
}
