/*
 * Toggles fullscreen mode when clicked and swaps the button's material between onMaterial and
 * offMaterial to match.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class FullscreenButton : MonoBehaviour
{
    public Material onMaterial;
    public Material offMaterial;

    Renderer renderer;

    // Start is called before the first frame update
    void Start()
    {
        // The renderer is cached once here and reused by each click.
        renderer = GetComponent<Renderer>();

        if (Screen.fullScreen)
        {
            renderer.material = onMaterial;
        }
        else
        {
            renderer.material = offMaterial;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnMouseDown()
    {
        // The material below is chosen from Screen.fullScreen as read right after the toggle.
        Screen.fullScreen = !Screen.fullScreen;

        if (Screen.fullScreen)
        {
            renderer.material = offMaterial;
        }
        else
        {
            renderer.material = onMaterial;
        }
    }
}
