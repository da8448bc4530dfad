/*
 * Scores the level just played when the results scene starts, using counts from the GameState
 * object. It derives a grade from the eggs left under the break limit, saves the grade in
 * PlayerPrefs if it beats the stored one, unlocks the next level on a pass, and removes the
 * next-level button when that level is locked or does not exist. It then shows the pass or fail
 * window and the earned stars with staggered animations, and plays the matching music. Without a
 * GameState object it does nothing.
 */
using UnityEngine;

public class QualifyScreen : MonoBehaviour {
  // -------------------------------------------------------------
  public Material windowSuccess;
  public Material windowFail;

  public AudioClip musicSuccess;
  public AudioClip musicFail;

  public Material starYes;
  public Material starNo;
  public string animationStarYes;
  /// <summary>
  /// Start offset for the star animation: star1 starts at twice this value, star2 at this value and
  /// star3 at zero.
  /// </summary>
  public float animationStarOffset;

  // -------------------------------------------------------------
  // Use this for initialization
	void Start () {
    GameObject objGameState = GameObject.FindWithTag ("GameState");
    if (objGameState == null) {
      return;
    }
    
    GameState theGameState = GameObject.FindWithTag ("GameState").GetComponent<GameState>();
    // The stored grade uses the key "Level" plus the level's 1-based number, for example Level4;
    // it reads LEVEL_STATE_LOCKED when the key is absent.
    int previousQualify = PlayerPrefs.GetInt("Level" + theGameState.lastLevelPlayed.ToString(), GameConfig.LEVEL_STATE_LOCKED);
    // Default grade, also kept when more eggs broke than maxBroken.
    int qualify = GameConfig.LEVEL_STATE_PLAYED;

    // Check if it is good enough
    if (theGameState.brokenEggs <= theGameState.maxBroken) {
      // Each threshold met overwrites the grade, so the last one met wins. For example, maxBroken
      // 10, brokenEggs 3 and thresholds 2, 5, 8 give leftEggs 7 and the grade QUALIFY2.
      int leftEggs = theGameState.maxBroken - theGameState.brokenEggs;
      if (leftEggs >= theGameState.qualify1) {
        qualify = GameConfig.LEVEL_STATE_QUALIFY1;
      }
      if (leftEggs >= theGameState.qualify2) {
        qualify = GameConfig.LEVEL_STATE_QUALIFY2;
      }
      if (leftEggs >= theGameState.qualify3) {
        qualify = GameConfig.LEVEL_STATE_QUALIFY3;
      }
    }

    // Cheat: always qualify
    if (GameConfig.ENABLE_CHEATS && GameConfig.CHEAT_ALWAYS_QUALIFY) {
      qualify = GameConfig.LEVEL_STATE_QUALIFY3;
    }

    // Mark the level as passed if better than previous
    if (qualify > previousQualify) {
      // Only an improvement is written, so a worse replay never lowers the stored grade.
      PlayerPrefs.SetInt("Level"+theGameState.lastLevelPlayed.ToString(), qualify);
    }

    // If there is a next level and the level is good enough, mark it as avaliable if it is really locked
    if (theGameState.lastLevelPlayed+1 <= GameConfig.NUMLEVELS && qualify >= GameConfig.LEVEL_STATE_QUALIFY1) {
      // The next level changes only while it is still LOCKED, so a next level that already has a
      // grade keeps it.
      if (PlayerPrefs.GetInt("Level"+(theGameState.lastLevelPlayed+1).ToString(), GameConfig.LEVEL_STATE_LOCKED) == GameConfig.LEVEL_STATE_LOCKED) {
        PlayerPrefs.SetInt("Level"+(theGameState.lastLevelPlayed+1).ToString(), GameConfig.LEVEL_STATE_NEVERPLAYED);
      }
    }

    // If the next level is locked, remove the "go to next level" button
    if (theGameState.lastLevelPlayed+1 > GameConfig.NUMLEVELS ||
        PlayerPrefs.GetInt("Level"+(theGameState.lastLevelPlayed+1).ToString(), GameConfig.LEVEL_STATE_LOCKED) == GameConfig.LEVEL_STATE_LOCKED) {
      // This runs after the unlock above. A pass on level 4 of 10 keeps the button, while a fail
      // keeps it only if level 5 was already unlocked. After the last level the button is always
      // removed.
      Destroy (transform.Find ("BotonSiguienteNivel").gameObject);
    }

    // Debug info
    if (Debug.isDebugBuild) {
      // Debug builds show the broken and remaining egg counts and the three thresholds.
      transform.Find("Debug").GetComponent<Renderer>().enabled = true;
      transform.Find("Debug").GetComponent<TextMesh>().text = "Brk:" + theGameState.brokenEggs.ToString()
                                                              + " Lft:" + (theGameState.maxBroken - theGameState.brokenEggs).ToString()
                                                              + " Q1:" + theGameState.qualify1.ToString()
                                                              + " Q2:" + theGameState.qualify2.ToString()
                                                              + " Q3:" + theGameState.qualify3.ToString();

    }

    // -------------------------------------------------------------
    // Animate the window
    MeshRenderer window = transform.Find("Ventana").GetComponent<MeshRenderer>();
    MeshRenderer star1 = transform.Find("Estrella1").GetComponent<MeshRenderer>();
    MeshRenderer star2 = transform.Find("Estrella2").GetComponent<MeshRenderer>();
    MeshRenderer star3 = transform.Find("Estrella3").GetComponent<MeshRenderer>();

    // The window and the music switch on the same test, so any passing grade gets both the success
    // look and the success music.
    window.material = windowFail;
    AudioClip chosenMusic = musicFail;
    if (qualify >= GameConfig.LEVEL_STATE_QUALIFY1) {
      window.material = windowSuccess;
      chosenMusic = musicSuccess;
    }

    // All stars start empty, and each higher grade fills one more; QUALIFY2 lights star1 and
    // star2.
    star1.material = starNo;
    star2.material = starNo;
    star3.material = starNo;
    if (qualify >= GameConfig.LEVEL_STATE_QUALIFY1) {
      star1.material = starYes;
      star1.GetComponent<Animation>()[animationStarYes].time = animationStarOffset*2.0f;
      star1.GetComponent<Animation>().Play (animationStarYes);
    }
    if (qualify >= GameConfig.LEVEL_STATE_QUALIFY2) {
      star2.material = starYes;
      star2.GetComponent<Animation>()[animationStarYes].time = animationStarOffset;
      star2.GetComponent<Animation>().Play (animationStarYes);
    }
    if (qualify >= GameConfig.LEVEL_STATE_QUALIFY3) {
      star3.material = starYes;
      star3.GetComponent<Animation>()[animationStarYes].time = 0.0f;
      star3.GetComponent<Animation>().Play (animationStarYes);
    }

    Camera.main.GetComponent<GameCamera>().PlayMusic (chosenMusic, 1.0f);
  }
	
	// Update is called once per frame
	void Update () {
    
  }
}
