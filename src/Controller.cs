using UnityEngine;

/// <summary>
/// Touch dispatcher on the main camera. The object under the mouse when the button goes down gets
/// OnTouchBegan and is held; while held it gets OnTouchMoved with the mouse's world position, and
/// OnTouchEnded on release.
/// </summary>
public class Controller : MonoBehaviour
{
    Transform touchedObject;

    void Update()
    {
        Camera theCamera = GetComponent<Camera>();

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            if (Physics.Raycast(theCamera.ScreenPointToRay(Input.mousePosition), out hit))
            {
                touchedObject = hit.transform;
                touchedObject.gameObject.SendMessage("OnTouchBegan", SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (touchedObject != null)
        {
            if (Input.GetMouseButton(0))
            {
                touchedObject.gameObject.SendMessage("OnTouchMoved", theCamera.ScreenToWorldPoint(Input.mousePosition), SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                touchedObject.gameObject.SendMessage("OnTouchEnded", SendMessageOptions.DontRequireReceiver);
                touchedObject = null;
            }
        }
    }

    public void CancelAllTouches()
    {
        if (touchedObject != null)
        {
            touchedObject.gameObject.SendMessage("OnTouchCancelled", SendMessageOptions.DontRequireReceiver);
        }
        touchedObject = null;
    }

    /// <summary>
    /// Lets go of the object without a message.
    /// </summary>
    public void ReleaseObject(Transform theObject)
    {
        if (touchedObject == theObject)
        {
            touchedObject = null;
        }
    }
}
