/*
 * Moves a slider knob along x between two limit transforms and converts its position to and from a
 * fraction from 0 to 1.
 */
using UnityEngine;

public class SliderButton : MonoBehaviour {
  public Transform leftLimit;
  public Transform rightLimit;

  // Use this for initialization
  void Start () {

  }
	
  // Update is called once per frame
  void Update () {

  }

  public float GetValue () {
    // Gives 0 at leftLimit and 1 at rightLimit; with limits at x 2 and 6 and the knob at 5, the
    // result is 0.75.
    return (transform.position.x - leftLimit.position.x) / (rightLimit.position.x - leftLimit.position.x);
  }

  public void SetValue (float value) {
    // This is the inverse of GetValue; value is not clamped, so 1.5 places the knob past
    // rightLimit.
    float new_x = leftLimit.position.x + (rightLimit.position.x - leftLimit.position.x) * value;
    transform.position = new Vector3(new_x, transform.position.y, transform.position.z);
  }
  void OnTouchMoved (Vector3 thePosition) {
    float new_x = thePosition.x;
    // Drags are clamped to the limits before the parent's Slider is notified through
    // OnButtonSlide.
    if (new_x < leftLimit.position.x) {
      new_x = leftLimit.position.x;
    }
    if (new_x > rightLimit.position.x) {
      new_x = rightLimit.position.x;
    }
    transform.position = new Vector3(new_x, transform.position.y, transform.position.z);

    transform.parent.GetComponent<Slider>().OnButtonSlide();
  }
}
