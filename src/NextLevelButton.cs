/*
 * On touch, tells the qualify screen manager on the object tagged ScreenManager to go to the next
 * level.
 */
using UnityEngine;

public class NextLevelButton : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    public void OnTouchBegan()
    {
        GameObject theScreenManager = GameObject.FindWithTag("ScreenManager");
        theScreenManager.GetComponent<QualifyScreenManager>().ProcessEvent(QualifyScreenManager.Events.GOTONEXTLEVEL);
    }
}
