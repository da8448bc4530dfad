using UnityEngine;

public class DisableOnPlatform : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Hides its object unconditionally at start; Update does nothing.
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
