using UnityEngine;

public class Utils
{
    /// <summary>
    /// Sets the object and all its descendants active or inactive.
    /// </summary>
    public static void SetActiveRecursively(GameObject theObject, bool theValue)
    {
        theObject.SetActive(theValue);

        for (int i = 0; i < theObject.transform.childCount; ++i)
        {
            SetActiveRecursively(theObject.transform.GetChild(i).gameObject, theValue);
        }
    }
}
