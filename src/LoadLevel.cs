using UnityEngine;

using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour
{
    public int level;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTouchBegan()
    {
        // LoadScene with an int uses the build index, not the level number shown to the player.
        SceneManager.LoadScene(level);
    }
}
