/*
 * Ends the tutorial or credits, or returns the qualify screen to its main view, depending on which
 * manager the object tagged ScreenManager carries.
 */
using UnityEngine;

public class SkipButton : MonoBehaviour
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
        // The object is looked up once and reused; each block then acts only if its own manager
        // type is present.
        GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
        {
            TutorialScreenManager screenManager = theScreenManager.GetComponent<TutorialScreenManager>();
            if (screenManager != null)
            {
                screenManager.EndTutorial();
            }
        }

        {
            CreditsScreenManager screenManager = theScreenManager.GetComponent<CreditsScreenManager>();
            if (screenManager != null)
            {
                screenManager.EndCredits();
            }
        }

        {
            QualifyScreenManager screenManager = theScreenManager.GetComponent<QualifyScreenManager>();
            if (screenManager != null)
            {
                screenManager.SetNextState(QualifyScreenManager.State.SHOWSCREEN);
            }
        }
    }
}
