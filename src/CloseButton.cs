using UnityEngine;

public class CloseButton : MonoBehaviour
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
    /// OnMouseDown is a mouse or click callback, not a touch-dispatched event like the other
    /// buttons use.
    /// </summary>
    void OnMouseDown()
    {
        if (GameConfig.ENABLE_DEBUG)
        {
            DebugConsole.Log("Closing");
        }

        // Application.Quit has no effect in the editor or on some platforms.
        Application.Quit();
    }
}
