using UnityEngine;

public class FinalScreen : MonoBehaviour {
  // -------------------------------------------------------------
  public AudioClip music;

  // -------------------------------------------------------------
  // Use this for initialization
  void Start () {
    Camera.main.GetComponent<GameCamera>().PlayMusic (music, 1.0f);
  }
	
	// Update is called once per frame
	void Update () {
    
  }
}
