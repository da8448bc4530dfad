using UnityEngine;

public class ConfirmChooseLevelButton : MonoBehaviour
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
        GameScreenManager screenManager = theScreenManager.GetComponent<GameScreenManager>();
        // Yes leaves the level for level selection; no returns to the pause screen.
        if (yes)
        {
            screenManager.ProcessEvent(GameScreenManager.Events.GOTOCHOOSELEVEL);
        }
        else
        {
            screenManager.SetNextState(GameScreenManager.State.SHOWPAUSE);
        }
    }
}
