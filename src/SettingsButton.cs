/*
 * Opens the settings view on whichever screen is active, by checking each known screen manager
 * type on the object tagged ScreenManager and setting its SHOWSETTINGS state.
 */
using UnityEngine;

public class SettingsButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTouchBegan()
    {
        {
            // There are six independent lookups, and each block acts only if its manager type is
            // present. This lets one button work on the welcome, choose-level, qualify, game,
            // credits and tutorial screens.
            GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
            WelcomeScreenManager screenManager = theScreenManager.GetComponent<WelcomeScreenManager>();
            if (screenManager != null)
            {
                screenManager.SetNextState(WelcomeScreenManager.State.SHOWSETTINGS);
            }
        }

        {
            // SettingsBackButton reverses this, returning each screen to SHOWSCREEN, or to
            // SHOWPAUSE on the game screen.
            GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
            ChooseLevelManager screenManager = theScreenManager.GetComponent<ChooseLevelManager>();
            if (screenManager != null)
            {
                screenManager.SetNextState(ChooseLevelManager.State.SHOWSETTINGS);
            }
        }

        {
            GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
            QualifyScreenManager screenManager = theScreenManager.GetComponent<QualifyScreenManager>();
            if (screenManager != null)
            {
                screenManager.SetNextState(QualifyScreenManager.State.SHOWSETTINGS);
            }
        }

        {
            GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
            GameScreenManager screenManager = theScreenManager.GetComponent<GameScreenManager>();
            if (screenManager != null)
            {
                screenManager.SetNextState(GameScreenManager.State.SHOWSETTINGS);
            }
        }

        {
            GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
            CreditsScreenManager screenManager = theScreenManager.GetComponent<CreditsScreenManager>();
            if (screenManager != null)
            {
                screenManager.SetNextState(CreditsScreenManager.State.SHOWSETTINGS);
            }
        }

        {
            GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
            TutorialScreenManager screenManager = theScreenManager.GetComponent<TutorialScreenManager>();
            if (screenManager != null)
            {
                screenManager.SetNextState(TutorialScreenManager.State.SHOWSETTINGS);
            }
        }
    }
}
