/*
 * Checks the welcome screen. Startup logs the version, and Play goes through the loading screen to
 * level selection. Settings sliders save volumes that the camera and the sound slider apply at
 * once. The fullscreen button toggles, the close button quits, and the corner badge is placed at a
 * fixed position.
 */
using UnityEngine;
using Xunit;

public class WelcomeTests : Play
{
    [Fact]
    public void OpensOnWelcomeAndPlayGoesThroughLoadingToLevelSelection()
    {
        // Play captured the output before Host.Begin, so the startup log is in it.
        Assert.Contains("Debug.Log Version: " + GameConfig.VERSION, output.ToString());
        Assert.NotNull(Find("PlayButton"));
        Run("tap PlayButton", "wait 0.5");
        Assert.Equal(GameConfig.LOADINGSCREEN_LEVELINDEX, Scene);
        // The loading panel appears between 0.5 s and 1.2 s, and level selection follows by 1.7 s.
        Assert.Null(Find("LoadingPanel"));
        Run("wait 0.7");
        Assert.NotNull(Find("LoadingPanel"));
        Run("wait 0.5");
        Assert.Equal(GameConfig.CHOOSELEVEL_LEVELINDEX, Scene);
    }

    [Fact]
    public void SettingsSaveTheVolumesWhichTheCameraApplies()
    {
        Run("tap SettingsButton");
        Assert.Null(Find("PlayButton"));
        // Music dragged to -5 stops at -2 and saves 0; sound dragged to 1 saves 0.75.
        Run("drag MusicSlider/SliderButton -5", "release", "drag SoundSlider/SliderButton 1", "release");
        Assert.Equal(-2.0f, X("MusicSlider/SliderButton"));
        Assert.Equal(0.0f, PlayerPrefs.GetFloat("music-volume", 1.0f));
        Assert.Equal(0.75f, PlayerPrefs.GetFloat("effects-volume", 1.0f), 3);
        Assert.Equal(0.0f, Camera.main.GetComponent<AudioSource>().volume);
        Assert.Equal(0.75f, Get<AudioSource>("SoundSlider").volume, 3);
        // The sound slider plays its own source at the new volume.
        Assert.True(Get<AudioSource>("SoundSlider").isPlaying);

        Run("tap SettingsBackButton", "tap FullscreenButton");
        Assert.Null(Find("MusicSlider"));
        Assert.True(Screen.fullScreen);
        Assert.Equal("fullscreen-on", Material("FullscreenButton"));
        Run("tap FullscreenButton");
        Assert.False(Screen.fullScreen);
        Assert.Equal("fullscreen-off", Material("FullscreenButton"));

        Run("tap CloseButton");
        Assert.True(EngineHost.quit);
    }

    [Fact]
    public void SmallPartsAnchorHideAndLoad()
    {
        Assert.Null(Find("DesktopOnlyHint"));
        // Positions are compared as strings, so float noise below the printed precision does not
        // fail the test.
        Assert.Equal(new Vector3(6.416667f, 4.75f, -1.0f).ToString(), Find("CornerBadge").transform.position.ToString());
        Run("tap SettingsButton", "tap SettingsBackButton");
        Assert.Null(Find("DesktopOnlyHint"));

        ToChooseLevel();
        // Credits' BackButton returns straight to level selection.
        Run("tap CreditsButton", "wait 2", "tap BackButton");
        Assert.Equal(GameConfig.CHOOSELEVEL_LEVELINDEX, Scene);
    }
}
