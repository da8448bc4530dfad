using UnityEngine;

/// <summary>
/// Survives scene loads so levelToLoad carries across scenes.
/// </summary>
public class LoadingState : MonoBehaviour
{
	public int levelToLoad;

	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad (transform.gameObject);	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
