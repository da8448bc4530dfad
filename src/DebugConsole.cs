/*
 * Shows the last ten logged strings on a TextMesh that survives scene loads. The static Log and
 * Clear find the console by its tag, change its line list and set the dirty flag. Update rebuilds
 * the text only on frames where that flag is set. Without a tagged object, Log falls back to
 * Debug.Log and Clear does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugConsole : MonoBehaviour
{
	TextMesh text;
	List<string> lines;
	bool updateText;

	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad (gameObject);
		text = GetComponent<TextMesh> ();
		lines = new List<string> ();
		updateText = true;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (updateText) {
			// free up lines
			while (lines.Count > 10) {
				lines.RemoveAt (0);
			}

			string fullText = "";
			for (int i = 0; i < lines.Count; ++i) {
				fullText += lines [i] + "\n";
			}
			text.text = fullText;
		}
		updateText = false;
	}

	public static void Log (string s) {
		GameObject go = GameObject.FindWithTag ("DebugConsole");
		if (go != null) {
			DebugConsole console = go.GetComponent<DebugConsole> ();
			console.lines.Add (s);
			console.updateText = true;
		} else {
			Debug.Log (s);
		}
	}

	public static void Clear () {
		GameObject go = GameObject.FindWithTag ("DebugConsole");
		if (go != null) {
			DebugConsole console = go.GetComponent<DebugConsole> ();			
			console.lines.Clear ();
			console.updateText = true;
		} 
	}
}
