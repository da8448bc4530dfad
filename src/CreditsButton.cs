using UnityEngine;

public class CreditsButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Reached through a touch dispatch, not a direct call, so it can stay private.
    /// </summary>
    void OnTouchBegan()
    {
        GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
        ChooseLevelManager screenManager = theScreenManager.GetComponent<ChooseLevelManager>();
        screenManager.GotoCredits();
    }
}
