/*
 * Sends the player toward level selection from whichever screen the object tagged ScreenManager
 * belongs to.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class ChooseLevelButton : MonoBehaviour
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
            // Each block checks for one manager type and acts only if that component is present:
            // the game screen first asks for confirmation, while the qualify screen goes straight
            // to level choice.
            GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
            GameScreenManager screenManager = theScreenManager.GetComponent<GameScreenManager>();
            if (screenManager != null)
            {
                screenManager.SetNextState(GameScreenManager.State.CONFIRMCHOOSELEVEL);
            }
        }

        {
            GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
            QualifyScreenManager screenManager = theScreenManager.GetComponent<QualifyScreenManager>();
            if (screenManager != null)
            {
                screenManager.ProcessEvent(QualifyScreenManager.Events.GOTOCHOOSELEVEL);
            }
        }
    }
}
