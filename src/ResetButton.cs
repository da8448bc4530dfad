using UnityEngine;

public class ResetButton : MonoBehaviour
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
    /// Does not reset at once; it first opens the confirmation screen.
    /// </summary>
    public void OnTouchBegan()
    {
        GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
        ChooseLevelManager screenManager = theScreenManager.GetComponent<ChooseLevelManager>();
        screenManager.SetNextState(ChooseLevelManager.State.CONFIRMRESET);
    }
}
