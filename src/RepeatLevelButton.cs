using UnityEngine;

public class RepeatLevelButton : MonoBehaviour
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
    /// Asks the qualify screen to replay the level just played.
    /// </summary>
    public void OnTouchBegan()
    {
        GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
        theScreenManager.GetComponent<QualifyScreenManager>().ProcessEvent(QualifyScreenManager.Events.REPEATLEVEL);
    }
}
