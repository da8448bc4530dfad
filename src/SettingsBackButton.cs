/*
 * Closes the settings view on whichever screen is active. It tries each known screen manager on
 * the object tagged ScreenManager and tells the one present which state to return to.
 */
using UnityEngine;

public class SettingsBackButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTouchBegan()
    {
        {
            // Each block acts only when the tagged object carries that manager type; if the object
            // carried several, each would be told, in this order.
            GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
            WelcomeScreenManager screenManager = theScreenManager.GetComponent<WelcomeScreenManager>();
            if (screenManager != null)
            {
                screenManager.SetNextState(WelcomeScreenManager.State.SHOWSCREEN);
            }
        }

        {
            // The choose-level, qualify, tutorial and credits managers all return to their
            // SHOWSCREEN state.
            GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
            ChooseLevelManager screenManager = theScreenManager.GetComponent<ChooseLevelManager>();
            if (screenManager != null)
            {
                screenManager.SetNextState(ChooseLevelManager.State.SHOWSCREEN);
            }
        }

        {
            GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
            QualifyScreenManager screenManager = theScreenManager.GetComponent<QualifyScreenManager>();
            if (screenManager != null)
            {
                screenManager.SetNextState(QualifyScreenManager.State.SHOWSCREEN);
            }
        }

        {
            GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
            TutorialScreenManager screenManager = theScreenManager.GetComponent<TutorialScreenManager>();
            if (screenManager != null)
            {
                screenManager.SetNextState(TutorialScreenManager.State.SHOWSCREEN);
            }
        }

        {
            GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
            CreditsScreenManager screenManager = theScreenManager.GetComponent<CreditsScreenManager>();
            if (screenManager != null)
            {
                screenManager.SetNextState(CreditsScreenManager.State.SHOWSCREEN);
            }
        }
        {
            GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
            // On the game screen, settings close back to the pause menu rather than to a
            // SHOWSCREEN state.
            GameScreenManager screenManager = theScreenManager.GetComponent<GameScreenManager>();
            if (screenManager != null)
            {
                screenManager.SetNextState(GameScreenManager.State.SHOWPAUSE);
            }
        }
    }
}
