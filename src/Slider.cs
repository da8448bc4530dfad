/*
 * Binds a volume slider to a value saved in PlayerPrefs. Start loads the value into the
 * SliderButton child, and OnButtonSlide writes it back and tells the main camera's GameCamera to
 * apply it.
 */
using UnityEngine;

public class Slider : MonoBehaviour
{
    public enum Target { SOUND, MUSIC };

    public Target target;

    void Start()
    {
        SliderButton button = transform.Find("SliderButton").GetComponent<SliderButton>();

        if (target == Target.SOUND)
        {
            // Missing keys default to full volume, 1.0.
            button.SetValue(PlayerPrefs.GetFloat("effects-volume", 1.0f));
        }
        else if (target == Target.MUSIC)
        {
            button.SetValue(PlayerPrefs.GetFloat("music-volume", 1.0f));
        }

        {
            // The limit markers stay in the scene but are hidden.
            Transform theTransform = transform.Find("LeftLimit");
            theTransform.GetComponent<Renderer>().enabled = false;
        }
        {
            Transform theTransform = transform.Find("RightLimit");
            theTransform.GetComponent<Renderer>().enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnButtonSlide()
    {
        float buttonValue = transform.Find("SliderButton").GetComponent<SliderButton>().GetValue();

        if (target == Target.SOUND)
        {
            PlayerPrefs.SetFloat("effects-volume", buttonValue);

            Camera.main.GetComponent<GameCamera>().OnEffectsVolumeChanged();

            // A sample sound plays while dragging. It starts only when not already playing, so
            // repeated slide events don't restart it.
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }
        }
        else if (target == Target.MUSIC)
        {
            PlayerPrefs.SetFloat("music-volume", buttonValue);

            Camera.main.GetComponent<GameCamera>().OnMusicVolumeChanged();
        }
    }
}
