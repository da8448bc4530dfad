using UnityEngine;

public class ConfirmResetButton : MonoBehaviour
{
    public bool yes;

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
        GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
        ChooseLevelManager screenManager = theScreenManager.GetComponent<ChooseLevelManager>();
        // Yes goes on to reset the saved progress; no returns to the level selection screen.
        if (yes)
        {
            screenManager.SetNextState(ChooseLevelManager.State.DORESET);
        }
        else
        {
            screenManager.SetNextState(ChooseLevelManager.State.SHOWSCREEN);
        }
    }
}
