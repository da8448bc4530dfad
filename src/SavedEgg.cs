/*
 * Removes its object after lifeTime seconds of unpaused time; the countdown freezes while
 * LevelManager.paused is set.
 */
using UnityEngine;

public class SavedEgg : MonoBehaviour
{
    public float lifeTime = 3.0f;

    float timer;

    void Start()
    {
        timer = lifeTime;
    }

    void Update()
    {
        if (LevelManager.paused)
        {
            return;
        }

        // The object is destroyed on the frame in which the timer would reach zero.
        if (timer - Time.deltaTime <= 0.0f)
        {
            Destroy(gameObject);
        }
        else
        {
            timer -= Time.deltaTime;
        }
    }
}
