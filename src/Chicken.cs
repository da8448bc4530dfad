using UnityEngine;

/// <summary>
/// Throws eggs straight down, each of a colour taken from its list.
/// </summary>
public class Chicken : MonoBehaviour
{
    public enum Events { GENERATE };

    public GameObject egg;
    public int[] colors;

    public void ProcessEvent(Events theEvent)
    {
        if (theEvent == Events.GENERATE)
        {
            GameObject newEgg = Instantiate(egg, transform.position, Quaternion.identity);
            newEgg.GetComponent<Egg>().color = colors[Random.Range(0, colors.Length)];
            // The egg falls at the level's beat-scaled speed, as when a vase throws it.
            newEgg.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, -GameConfig.EGG_START_SPEED * Generator.beatSpeed, 0.0f);
            newEgg.GetComponent<Egg>().SetThrowHeight(transform.position.y);

            // The tutorial has no LevelManager.
            GameObject levelManager = GameObject.FindWithTag("LevelManager");
            if (levelManager != null)
            {
                levelManager.GetComponent<LevelManager>().ProcessEvent(LevelManager.Events.GENERATED_EGG);
            }
        }
    }
}
