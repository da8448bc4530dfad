/*
 * Plays the fade and dim clips of this object's Animation component, each over a chosen duration
 * in seconds.
 */
using UnityEngine;

public class Fader : MonoBehaviour
{
  // Use this for initialization
  void Start()
  {
  }

  // Update is called once per frame
  void Update()
  {
  }

  public void FadeOut (float theTime = 1.0f) {
    // Speed is the inverse of theTime: 2.0 gives speed 0.5 and 0.5 gives speed 2, so a one-second
    // clip lasts theTime seconds.
    GetComponent<Animation>() ["fade-out"].speed = 1.0f / theTime;
    GetComponent<Animation>().Play ("fade-out");
  }

  public void FadeIn (float theTime = 1.0f) {
    GetComponent<Animation>() ["fade-in"].speed = 1.0f / theTime;
    GetComponent<Animation>().Play ("fade-in");
  }

  public void DimIn (float theTime = 0.5f) {
    GetComponent<Animation>() ["dim-in"].speed = 1.0f / theTime;
    GetComponent<Animation>().Play ("dim-in");
  }

  public void DimOut (float theTime = 0.5f) {
    GetComponent<Animation>() ["dim-out"].speed = 1.0f / theTime;
    GetComponent<Animation>().Play ("dim-out");
  }
}
