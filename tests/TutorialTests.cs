/*
 * Runs the tutorial clip from level selection: message textures, scripted vase and egg moves, and
 * the return to level selection. It also checks that the settings overlay freezes the clip and
 * that player taps on vases are ignored.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : Play
{
    [Fact]
    public void TheClipCarriesAnEggThroughTheVasesIntoTheNestAndPausesInSettings()
    {
        ToChooseLevel();
        Run("tap TutorialButton", "wait 2");
        Assert.Equal(GameConfig.TUTORIAL_LEVELINDEX, Scene);
        Assert.Equal("tutorial-message-1", Get<Renderer>("Message/Text").material.mainTexture.name);
        Assert.Null(Find("Line1"));
        Run("wait 1.5");
        Assert.Equal("vase-egg-red", Material("Vase1"));
        // A player tap does not tip the vase in the tutorial; the egg stays.
        Run("tap Vase1");
        Assert.Equal("vase-egg-red", Material("Vase1"));

        AnimationState clip = Get<Animation>("Tutorial")["tutorial"];
        // Opening settings stops the clip's time, and the dimmer stays up while it is open.
        Run("tap SettingsButton");
        float time = clip.time;
        Run("wait 2");
        Assert.Equal(time, clip.time);
        Assert.NotNull(Find("Dimmer"));
        Run("tap SettingsBackButton", "wait 0.1");
        Assert.Equal(1.0f, Time.timeScale);
        // After going back, the clip resumes within 0.2 s of where it stopped.
        Assert.InRange(clip.time, time, time + 0.2f);

        Run("wait 3");
        Assert.Equal("vase-egg-red", Material("Vase2"));
        Assert.NotNull(Find("Line1"));
        Assert.Null(Find("TouchHand1"));
        Run("wait 5");
        Assert.NotNull(Find("SavedEgg(Clone)"));
        // At the end the fourth message shows, and three seconds later the clip returns to level
        // selection.
        Assert.Equal("tutorial-message-4", Get<Renderer>("Message/Text").material.mainTexture.name);
        Run("wait 3");
        Assert.Equal(GameConfig.CHOOSELEVEL_LEVELINDEX, Scene);
    }
}
