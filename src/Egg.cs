using UnityEngine;

/// <summary>
/// A thrown egg. It breaks when it falls EGG_BREAK_HEIGHT below where it was last thrown from, and
/// is saved when it reaches the nest first.
/// </summary>
public class Egg : MonoBehaviour
{
    public int color;
    public Material[] colorMaterial;
    public GameObject savedEgg;

    float throwHeight;
    bool done;

    void Start()
    {
        GetComponent<Renderer>().material = colorMaterial[color];
    }

    void Update()
    {
        if (!done && transform.position.y < throwHeight - GameConfig.EGG_BREAK_HEIGHT)
        {
            done = true;

            GameObject levelManager = GameObject.FindWithTag("LevelManager");
            if (levelManager != null)
            {
                levelManager.GetComponent<LevelManager>().ProcessEvent(LevelManager.Events.BROKEN_EGG);
            }
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider theCollider)
    {
        if (!done && theCollider.gameObject.tag == "Nest")
        {
            done = true;

            Instantiate(savedEgg, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

    public int GetEggColor()
    {
        return color;
    }

    public void SetThrowHeight(float theHeight)
    {
        throwHeight = theHeight;
    }
}
