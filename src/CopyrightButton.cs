using UnityEngine;

public class CopyrightButton : MonoBehaviour
{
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
        // Opens the credits address in the system browser.
        Application.OpenURL(GameConfig.CREDITS_URL);
    }
}
