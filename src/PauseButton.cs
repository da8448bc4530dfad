using UnityEngine;

public class PauseButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Opens the pause overlay. Pausing time is left to the screen manager.
    /// </summary>
    public void OnTouchBegan()
    {
        GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
        GameScreenManager screenManager = theScreenManager.GetComponent<GameScreenManager>();
        screenManager.SetNextState(GameScreenManager.State.SHOWPAUSE);
    }
}
