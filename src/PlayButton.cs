using UnityEngine;

public class PlayButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Sent from the welcome screen to open level selection.
    /// </summary>
    void OnTouchBegan()
    {
        GameObject go = GameObject.FindWithTag("ScreenManager");
        go.GetComponent<WelcomeScreenManager>().ProcessEvent(WelcomeScreenManager.Events.GOTOCHOOSELEVEL);
    }
}
