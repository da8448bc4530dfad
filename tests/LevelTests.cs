/*
 * Plays level 1 as a player does. The constructor runs once per test under xUnit, so each test
 * starts fresh at the level's first frame. The tests cover music and the start message, catching
 * and tipping eggs into nests, the end sequence (fade-out, then the results scene), and pause.
 * Pause must freeze time, eggs, vases and timers, and must ask before leaving the level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    public LevelTests()
    {
        ToChooseLevel();
        ToLevel(1);
    }

    /// <summary>
    /// The true argument also counts Egg components on inactive objects.
    /// </summary>
    static int Eggs => Object.FindObjectsOfType<Egg>(true).Length;

    [Fact]
    public void PlayingALevelCatchesTipsBreaksAndEndsOnTheResults()
    {
        AudioSource music = Camera.main.GetComponent<AudioSource>();
        Assert.Equal("music-1-1", music.clip.name);
        Assert.True(music.isPlaying);
        Assert.NotNull(Find("StartMessage"));

        // By 2.3 s the start message is gone and the first egg sits in Vase1.
        Run("wait 2.3");
        Assert.Equal("vase-egg-red", Material("Vase1"));
        Assert.Null(Find("StartMessage"));
        Assert.True(Shown("VaseHint/Hand"));
        // The drag argument is a target x; releasing tips the egg and hides the hand hint, and two
        // seconds later the vase is back at -3, empty, with a saved egg shown.
        Run("drag Vase1 4", "release");
        Assert.False(Shown("VaseHint/Hand"));
        Run("wait 2");
        Assert.Equal(-3.0f, X("Vase1"));
        Assert.Equal("vase-red", Material("Vase1"));
        Assert.NotNull(Find("SavedEgg(Clone)"));

        Assert.Equal("vase-egg-blue", Material("Vase2"));
        // A target of 9 stops at 5.4, compared to 3 decimal places, so the vase's travel is
        // bounded.
        Run("drag Vase2 9");
        Assert.Equal(5.4f, X("Vase2"), 3);
        Run("release", "wait 3");
        Assert.Equal(0, State.brokenEggs);

        // The third egg is tipped out; the vase holding the fourth drops it over no nest.
        Run("drag Vase1 4", "release", "wait 5");
        Assert.Equal(GameConfig.FIRSTLEVEL_LEVELINDEX, Scene);
        Assert.Equal("fade-out", Get<Animation>("Main Camera/Fader").playing);
        Run("wait 3");
        Assert.Equal(GameConfig.QUALIFYSCREEN_LEVELINDEX, Scene);
        Assert.Equal((1, 4, 1), (State.lastLevelPlayed, State.generatedEggs, State.brokenEggs));
    }

    [Fact]
    public void PauseFreezesTheLevelAndAsksBeforeLeaving()
    {
        // At 1.8 s a single egg is in flight; its position is recorded to show that pausing holds
        // it still.
        Run("wait 1.8", "tap PauseButton");
        Vector3 egg = Object.FindObjectsOfType<Egg>().Single().transform.position;
        Run("wait 1");
        Assert.Equal(0.0f, Time.timeScale);
        Assert.NotNull(Find("Dimmer"));
        Assert.False(Camera.main.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(egg, Object.FindObjectsOfType<Egg>().Single().transform.position);
        // Drags are ignored while paused, so Vase1 stays at its home x of -3.
        Run("drag Vase1 2", "release");
        Assert.Equal(-3.0f, X("Vase1"));

        // Opening settings from pause restarts the music; going back returns to the pause menu and
        // not to play.
        Run("tap SettingsButton");
        Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
        Run("tap SettingsBackButton");
        Assert.NotNull(Find("PauseBackButton"));
        Run("tap PauseBackButton", "wait 0.1");
        Assert.Equal(1.0f, Time.timeScale);
        Assert.Null(Find("Dimmer"));
        Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
        Assert.NotEqual(egg, Object.FindObjectsOfType<Egg>().Single().transform.position);

        // No on the leave question keeps the pause menu; Yes reaches level selection with the time
        // scale reset to 1.
        Run("tap PauseButton", "tap ChooseLevelButton", "tap ConfirmChooseLevelNo");
        Assert.NotNull(Find("PauseBackButton"));
        Run("tap ChooseLevelButton", "tap ConfirmChooseLevelYes", "wait 2");
        Assert.Equal(GameConfig.CHOOSELEVEL_LEVELINDEX, Scene);
        Assert.Equal(1.0f, Time.timeScale);
    }

    [Fact]
    public void SavedEggAndStartMessageDoNotCountPausedTime()
    {
        // The start message is still shown after 0.5 + 0.5 s of play around a 3 s pause, and gone
        // 0.5 s later, so only unpaused time counts toward it.
        Run("wait 0.5", "tap PauseButton", "wait 3", "tap PauseBackButton", "wait 0.5");
        Assert.NotNull(Find("StartMessage"));
        Run("wait 0.5");
        Assert.Null(Find("StartMessage"));

        Run("wait 1", "drag Vase1 4", "release", "wait 2");
        Assert.NotNull(Find("SavedEgg(Clone)"));
        // Had the 5 s pause counted, the saved egg would already be gone; it disappears only in
        // the two seconds after the extra second of play.
        Run("tap PauseButton", "wait 5", "tap PauseBackButton", "wait 1");
        Assert.NotNull(Find("SavedEgg(Clone)"));
        Run("wait 2");
        Assert.Null(Find("SavedEgg(Clone)"));
    }
}
