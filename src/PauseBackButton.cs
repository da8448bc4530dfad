using UnityEngine;

public class PauseBackButton : MonoBehaviour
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
    /// Returns from the pause overlay to the running game.
    /// </summary>
    public void OnTouchBegan()
    {
        GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
        GameScreenManager screenManager = theScreenManager.GetComponent<GameScreenManager>();
        screenManager.SetNextState(GameScreenManager.State.SHOWGAME);
    }
}
