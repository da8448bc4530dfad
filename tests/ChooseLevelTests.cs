/*
 * Checks the level selection screen from the welcome screen onward: saved level states in
 * PlayerPrefs set how each tile looks, and locked tiles do not load. It also checks that the
 * tutorial question comes once, that reset asks before it wipes, and that credits open and return.
 * The PlayerPrefs values are written before ToChooseLevel so the tiles are built from them.
 */
using UnityEngine;
using Xunit;

public class ChooseLevelTests : Play
{
    [Fact]
    public void TilesShowTheSavedProgressAndOnlyUnlockedOnesLoad()
    {
        // Only Level2 gets a saved value here; the assertions below show Level1 unlocked and never
        // played, and Level3 locked.
        PlayerPrefs.SetInt("Level2", GameConfig.LEVEL_STATE_QUALIFY2);
        ToChooseLevel();
        Assert.Equal("level-unlocked", Material("Level1"));
        Assert.Equal("number-1", Material("Level1/Number"));
        Assert.Equal("level-neverplayed", Get<Animation>("Level1").playing);
        Assert.False(Shown("Level1/Estrella1"));
        // QUALIFY2 shows the second star and hides the third, while never-played Level1 shows no
        // first star.
        Assert.True(Shown("Level2/Estrella2"));
        Assert.False(Shown("Level2/Estrella3"));
        Assert.Equal("level-locked", Material("Level3"));
        Assert.False(Shown("Level3/Number"));

        // A locked tile does nothing: two seconds later the scene is still level selection.
        Run("tap Level3", "wait 2");
        Assert.Equal(GameConfig.CHOOSELEVEL_LEVELINDEX, Scene);
        // Level2 goes through the loading screen and lands on FIRSTLEVEL_LEVELINDEX + 1, so tile n
        // leads to scene FIRSTLEVEL_LEVELINDEX + n - 1.
        Run("tap Level2", "wait 0.1");
        Assert.Equal(GameConfig.LOADINGSCREEN_LEVELINDEX, Scene);
        Run("wait 2");
        Assert.Equal(GameConfig.FIRSTLEVEL_LEVELINDEX + 1, Scene);
    }

    [Fact]
    public void TheTutorialIsOfferedOnceAndTheButtonStartsItAnyTime()
    {
        // This test skips ToChooseLevel, so Play leads to the tutorial question and the tiles are
        // absent.
        Run("tap PlayButton", "wait 2");
        Assert.Null(Find("Level1"));
        Run("tap TutorialQuestionYes", "wait 2");
        Assert.Equal(GameConfig.TUTORIAL_LEVELINDEX, Scene);
        // Skipping the tutorial lands on the tiles, and the question is not shown again.
        Run("tap SkipButton", "wait 2");
        Assert.Null(Find("TutorialQuestionYes"));
        Assert.NotNull(Find("Level1"));

        Run("tap SettingsButton");
        Assert.Null(Find("Level1"));
        // The settings overlay hides the tiles; after going back, TutorialButton starts the
        // tutorial without the question.
        Run("tap SettingsBackButton", "tap TutorialButton", "wait 2");
        Assert.Equal(GameConfig.TUTORIAL_LEVELINDEX, Scene);
    }

    [Fact]
    public void ResetAsksThenWipesTheProgressAndDoesNotOfferTheTutorial()
    {
        PlayerPrefs.SetInt("Level2", GameConfig.LEVEL_STATE_QUALIFY1);
        ToChooseLevel();
        Run("tap ResetButton");
        Assert.Null(Find("Level1"));
        // Answering No leaves the saved state and the tile as they were.
        Run("tap ConfirmResetNo");
        Assert.Equal(GameConfig.LEVEL_STATE_QUALIFY1, Saved(2));
        Assert.Equal("level-unlocked", Material("Level2"));

        // Yes rewrites level 1 to never-played and level 2 to locked, and the tile changes in the
        // same scene.
        Run("tap ResetButton", "tap ConfirmResetYes", "wait 0.1");
        Assert.Equal(GameConfig.LEVEL_STATE_NEVERPLAYED, Saved(1));
        Assert.Equal(GameConfig.LEVEL_STATE_LOCKED, Saved(2));
        Assert.Equal("level-locked", Material("Level2"));
        Assert.Equal(0, PlayerPrefs.GetInt("TutorialShown"));
        // TutorialShown is 0 after the reset, yet the way back from credits lands on the tiles and
        // not on the tutorial question.
        Run("tap CreditsButton", "wait 2", "tap SkipButton", "wait 2");
        Assert.NotNull(Find("Level1"));
    }

    [Fact]
    public void CreditsShowTheVersionOpenTheAddressAndGoBack()
    {
        ToChooseLevel();
        Run("tap CreditsButton", "wait 2");
        Assert.Equal(GameConfig.CREDITS_LEVELINDEX, Scene);
        Assert.Equal("Version " + GameConfig.VERSION, Get<TextMesh>("Version").text);
        Assert.Contains("Application.OpenURL " + GameConfig.CREDITS_URL, Run("tap CopyrightButton"));
        Run("tap SettingsButton");
        Assert.Null(Find("CopyrightButton"));
        // Settings hides the credits content; after going back, SkipButton returns to level
        // selection.
        Run("tap SettingsBackButton", "tap SkipButton", "wait 2");
        Assert.Equal(GameConfig.CHOOSELEVEL_LEVELINDEX, Scene);
    }
}
