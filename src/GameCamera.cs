using UnityEngine;

/// <summary>
/// On the main camera of every scene: plays the music, applies the saved volumes and fades the
/// screen through its Fader child.
/// </summary>
public class GameCamera : MonoBehaviour
{
    float musicVolume = 1.0f;

    void Start()
    {
        transform.Find("Fader").GetComponent<Fader>().FadeIn();

        OnMusicVolumeChanged();
        OnEffectsVolumeChanged();
    }

    public void PlayMusic(AudioClip music, float volume)
    {
        AudioSource source = GetComponent<AudioSource>();
        source.clip = music;
        musicVolume = volume;
        OnMusicVolumeChanged();
        source.Play();
    }

    public void SetMusicPaused(bool paused)
    {
        if (paused)
        {
            GetComponent<AudioSource>().Pause();
        }
        else
        {
            GetComponent<AudioSource>().UnPause();
        }
    }

    public void FadeOut(float seconds)
    {
        transform.Find("Fader").GetComponent<Fader>().FadeOut(seconds);
    }

    public void OnMusicVolumeChanged()
    {
        GetComponent<AudioSource>().volume = musicVolume * PlayerPrefs.GetFloat("music-volume", 1.0f);
    }

    /// <summary>
    /// Every audio source of the scene but the music's plays effects.
    /// </summary>
    public void OnEffectsVolumeChanged()
    {
        foreach (AudioSource source in FindObjectsOfType<AudioSource>(true))
        {
            if (source != GetComponent<AudioSource>())
            {
                source.volume = PlayerPrefs.GetFloat("effects-volume", 1.0f);
            }
        }
    }
}
