using UnityEngine;

/// <summary>
/// Made in the welcome scene and kept across scenes. LevelManager hands it the results of the
/// level just played, for the qualify screen.
/// </summary>
public class GameState : MonoBehaviour
{
    public int lastLevelPlayed;
    public int qualify1;
    public int qualify2;
    public int qualify3;
    public int maxBroken;
    public int generatedEggs;
    public int brokenEggs;

    public bool resetDone;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        UnlockFirstLevel();
    }

    /// <summary>
    /// Wipes the saved progress, the "TutorialShown" flag with it, so resetDone tells
    /// ChooseLevelManager not to offer the tutorial again.
    /// </summary>
    public void DoReset()
    {
        PlayerPrefs.DeleteAll();
        UnlockFirstLevel();
        resetDone = true;
    }

    void UnlockFirstLevel()
    {
        if (PlayerPrefs.GetInt("Level1", GameConfig.LEVEL_STATE_LOCKED) == GameConfig.LEVEL_STATE_LOCKED)
        {
            PlayerPrefs.SetInt("Level1", GameConfig.LEVEL_STATE_NEVERPLAYED);
        }
    }
}
