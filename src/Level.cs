/*
 * Shows one level tile on the choose-level screen. It reads the level's saved progress from
 * PlayerPrefs to pick the locked or unlocked look, a number and up to three stars, and opens the
 * level when an unlocked tile is touched.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
    public int level;
    public Material levelLocked;
    public Material levelUnlocked;

    public Material[] numberMaterial;

    public int levelState;

    void Start()
    {
        Setup();
    }

    void Update()
    {

    }

    public void OnTouchBegan()
    {
        // Touches on locked tiles are ignored.
        if (levelState != GameConfig.LEVEL_STATE_LOCKED)
        {
            GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
            ChooseLevelManager screenManager = theScreenManager.GetComponent<ChooseLevelManager>();
            screenManager.GotoLevel(level);
        }
    }

    /// <summary>
    /// Setup runs again whenever the tile is enabled, so progress saved since then is shown. On
    /// first activation Unity calls OnEnable before Start, so Setup runs twice.
    /// </summary>
    public void OnEnable()
    {
        Setup();
    }

    private void Setup()
    {
        // Progress is saved per level under the key "Level" plus the number, and defaults to
        // locked when nothing is stored.
        levelState = PlayerPrefs.GetInt("Level" + level.ToString(), GameConfig.LEVEL_STATE_LOCKED);

        if (GameConfig.ENABLE_CHEATS && GameConfig.CHEAT_ALL_LEVELS_UNLOCKED)
        {
            levelState = GameConfig.LEVEL_STATE_QUALIFY3;
        }

        Transform star1 = transform.Find("Estrella1");
        Transform star2 = transform.Find("Estrella2");
        Transform star3 = transform.Find("Estrella3");
        Transform number = transform.Find("Number");

        if (levelState == GameConfig.LEVEL_STATE_LOCKED)
        {
            star1.GetComponent<Renderer>().enabled = false;
            star2.GetComponent<Renderer>().enabled = false;
            star3.GetComponent<Renderer>().enabled = false;
            number.GetComponent<Renderer>().enabled = false;

            GetComponent<Renderer>().material = levelLocked;
        }
        else
        {
            number.GetComponent<Renderer>().enabled = true;
            // level is 1-based: level 1 uses numberMaterial[0], so the array needs at least level
            // entries.
            number.GetComponent<Renderer>().material = numberMaterial[level - 1];
            GetComponent<Renderer>().material = levelUnlocked;

            // The star checks rely on the qualify constants being in increasing order; a state at
            // QUALIFY2 lights the first two stars.
            star1.GetComponent<Renderer>().enabled = levelState >= GameConfig.LEVEL_STATE_QUALIFY1;
            star2.GetComponent<Renderer>().enabled = levelState >= GameConfig.LEVEL_STATE_QUALIFY2;
            star3.GetComponent<Renderer>().enabled = levelState >= GameConfig.LEVEL_STATE_QUALIFY3;
        }

        if (levelState == GameConfig.LEVEL_STATE_NEVERPLAYED)
        {
            GetComponent<Animation>().Play("level-neverplayed");
        }
    }
}
