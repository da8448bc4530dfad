/*
 * Runs a scripted tutorial: Start plays the "tutorial" clip, and the public methods throw an egg,
 * tip a vase, or show and hide a message, line groups and touch hands. When the tutorial is over,
 * the level-choice scene is loaded. OnDisable and OnEnable save and restore the clip's playback
 * time, so a disabled tutorial resumes where it stopped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tutorial : MonoBehaviour {

	public Transform chicken;
	public Transform vase1;
	public Transform vase2;
	public Transform vase3;
	public Transform message;
	public Texture[] messageTexs;
	public Transform[] line1;
	public Transform[] line2;
	public Transform[] line3;
	public Transform hand1;
	public Transform hand2;
	public Transform hand3;

	/// <summary>
	/// Playback position of the "tutorial" clip. It is written in OnDisable and read back in
	/// OnEnable.
	/// </summary>
	private float animationTime;

	// Use this for initialization
	void Start () {
		var animation = GetComponent<Animation>();
		animation.Play("tutorial");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void EndTutorial()
	{
		SceneManager.LoadScene(GameConfig.CHOOSELEVEL_LEVELINDEX);
	}

	public void ThrowEgg()
	{
		chicken.GetComponent<Chicken>().ProcessEvent(Chicken.Events.GENERATE);
	}

	/// <summary>
	/// Only 1, 2 and 3 select vase1 to vase3, and any other index does nothing. ShowLine, HideLine,
	/// ShowTouch and HideTouch keep the same rule.
	/// </summary>
	public void DumpVase(int index)
	{
		if (index == 1)
		{
			vase1.GetComponent<Vase>().ProcessEvent(Vase.Events.TUTORIAL_TOUCH_ENDED);
		}
		else if (index == 2)
		{
			vase2.GetComponent<Vase>().ProcessEvent(Vase.Events.TUTORIAL_TOUCH_ENDED);
		}
		else if (index == 3)
		{
			vase3.GetComponent<Vase>().ProcessEvent(Vase.Events.TUTORIAL_TOUCH_ENDED);
		}
	}

	/// <summary>
	/// The index goes straight into messageTexs, so it counts from 0, unlike the other indexes. The
	/// texture is set on the renderer of the message's child named "Text".
	/// </summary>
	public void ShowMessage(int index)
	{
		Utils.SetActiveRecursively(message.gameObject, true);
		message.Find("Text").GetComponent<Renderer>().material.mainTexture = messageTexs[index];
	}

	public void HideMessage()
	{
		Utils.SetActiveRecursively(message.gameObject, false);
	}

	public void ShowLine(int index)
	{
		if (index == 1)
		{
			SetActive(line1, true);
		}
		else if (index == 2)
		{
			SetActive(line2, true);
		}
		else if (index == 3)
		{
			SetActive(line3, true);
		}
	}

	public void HideLine(int index)
	{
		if (index == 1)
		{
			SetActive(line1, false);
		}
		else if (index == 2)
		{
			SetActive(line2, false);
		}
		else if (index == 3)
		{
			SetActive(line3, false);
		}
	}

	/// <summary>
	/// Activates the hand and also calls Show(true) on its TutorialVase. HideTouch only deactivates
	/// the hand.
	/// </summary>
	public void ShowTouch(int index)
	{
		if (index == 1)
		{
			Utils.SetActiveRecursively(hand1.gameObject, true);
			hand1.GetComponent<TutorialVase>().Show(true);
		}
		else if (index == 2)
		{
			Utils.SetActiveRecursively(hand2.gameObject, true);
			hand2.GetComponent<TutorialVase>().Show(true);
		}
		else if (index == 3)
		{
			Utils.SetActiveRecursively(hand3.gameObject, true);
			hand3.GetComponent<TutorialVase>().Show(true);
		}
	}

	public void HideTouch(int index)
	{
		if (index == 1)
		{
			Utils.SetActiveRecursively(hand1.gameObject, false);
		}
		else if (index == 2)
		{
			Utils.SetActiveRecursively(hand2.gameObject, false);
		}
		else if (index == 3)
		{
			Utils.SetActiveRecursively(hand3.gameObject, false);
		}
	}

	/// <summary>
	/// Sets only each listed object, not its children recursively as is done for the message and
	/// hands.
	/// </summary>
	void SetActive(Transform[] vector, bool theValue)
	{
		foreach(Transform t in vector)
		{
			t.gameObject.SetActive(theValue);
		}
	}

	void OnDisable()
	{
		var animation = GetComponent<Animation>();
		animationTime = animation["tutorial"].time;
	}

	/// <summary>
	/// On first enable, which comes before Start, animationTime is still 0, so the clip starts from
	/// its beginning.
	/// </summary>
	void OnEnable()
	{
		var animation = GetComponent<Animation>();
		animation["tutorial"].time = animationTime;
	}
}
