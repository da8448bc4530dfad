using UnityEngine;

public class StartMessage : MonoBehaviour {
  public float lifetime = 2.0f;

  // Use this for initialization
  void Start () {
  }

  // Update is called once per frame
  void Update () {
    // Paused frames do not count down the lifetime.
    if (LevelManager.paused) {
      return;
    }

    // Destroys on the frame the remaining time would reach zero instead of letting it go negative.
    if (lifetime - Time.deltaTime <= 0.0f) {
      Destroy (this.gameObject);
    }
    else {
      lifetime -= Time.deltaTime;
    }
  }
}
