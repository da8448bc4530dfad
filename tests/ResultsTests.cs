/*
 * Checks the results scene. One test plays level 1 for real, once failing and once passing. The
 * others use Result, which writes GameState fields directly and loads the scene. Stars joins the
 * three star material names so one assertion covers all of them. Each test checks stars, window,
 * music, the next-level button and the saved states, which must only move up.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ResultsTests : Play
{
    /// <summary>
    /// Joins the materials of Estrella1 to Estrella3, for example "star-yes star-no star-no".
    /// </summary>
    static string Stars => string.Join(" ", Enumerable.Range(1, 3).Select(n => Material("QualifyScreen/Estrella" + n)));

    [Fact]
    public void ResultsFollowThePlayAndUnlockTheNextLevel()
    {
        ToChooseLevel();
        ToLevel(1);
        // Left alone for 16 s, every egg breaks; the debug line reads Brk:4 Lft:-1, which is
        // maxBroken 3 minus 4 broken.
        Run("wait 16");
        Assert.Equal(GameConfig.QUALIFYSCREEN_LEVELINDEX, Scene);
        Assert.Equal("Brk:4 Lft:-1 Q1:0 Q2:2 Q3:3", Get<TextMesh>("Debug").text);
        Assert.Equal("window-fail", Material("Ventana"));
        Assert.Equal("music-fail", Camera.main.GetComponent<AudioSource>().clip.name);
        Assert.Equal("star-no star-no star-no", Stars);
        Assert.Null(Find("BotonSiguienteNivel"));
        // A failed first play saves PLAYED and leaves level 2 locked.
        Assert.Equal(GameConfig.LEVEL_STATE_PLAYED, Saved(1));
        Assert.Equal(GameConfig.LEVEL_STATE_LOCKED, Saved(2));
        Run("tap SettingsButton", "tap SettingsBackButton", "tap RepeatLevelButton", "wait 2");
        Assert.Equal(GameConfig.FIRSTLEVEL_LEVELINDEX, Scene);

        // Tipping all four eggs in turn passes with three stars, saves QUALIFY3 and unlocks level
        // 2 as never-played.
        Run("wait 2.3", "drag Vase1 4", "release", "wait 1.5", "drag Vase2 4", "release", "wait 1",
            "drag Vase1 4", "release", "wait 1", "drag Vase2 4", "release", "wait 5");
        Assert.Equal(GameConfig.QUALIFYSCREEN_LEVELINDEX, Scene);
        Assert.Equal("window-success", Material("Ventana"));
        Assert.Equal("star-yes star-yes star-yes", Stars);
        Assert.Equal(GameConfig.LEVEL_STATE_QUALIFY3, Saved(1));
        Assert.Equal(GameConfig.LEVEL_STATE_NEVERPLAYED, Saved(2));
        // On level 2, Vase2 ends at 4.0 for a target of 0.
        Run("tap BotonSiguienteNivel", "wait 2", "drag Vase2 0");
        Assert.Equal(GameConfig.FIRSTLEVEL_LEVELINDEX + 1, Scene);
        Assert.Equal(4.0f, X("Vase2"));
    }

    /// <summary>
    /// Sets a level result without playing it: maxBroken 3 and thresholds 0, 1 and 2 for eggs left,
    /// where eggs left is 3 minus broken.
    /// </summary>
    void Result(int level, int broken)
    {
        GameState state = State;
        (state.lastLevelPlayed, state.maxBroken, state.qualify1, state.qualify2, state.qualify3, state.brokenEggs) = (level, 3, 0, 1, 2, broken);
        // The scene is loaded directly, and the short wait lets its start code read the state.
        SceneManager.LoadScene(GameConfig.QUALIFYSCREEN_LEVELINDEX);
        Run("wait 0.1");
    }

    [Fact]
    public void StarsFollowTheEggsLeftAndTheSavedStateOnlyImproves()
    {
        // With 4 broken, eggs left is -1, below q1 0: PLAYED, level 2 stays locked, and no next
        // button.
        Result(1, 4);
        Assert.Equal(GameConfig.LEVEL_STATE_PLAYED, Saved(1));
        Assert.Equal(GameConfig.LEVEL_STATE_LOCKED, Saved(2));
        Assert.Null(Find("BotonSiguienteNivel"));
        // With 3 broken, eggs left is 0, which meets q1: one star, and level 2 becomes
        // never-played.
        Result(1, 3);
        Assert.Equal("star-yes star-no star-no", Stars);
        Assert.Equal(GameConfig.LEVEL_STATE_NEVERPLAYED, Saved(2));
        Assert.NotNull(Find("BotonSiguienteNivel"));
        Result(1, 2);
        Assert.Equal(GameConfig.LEVEL_STATE_QUALIFY2, Saved(1));
        Result(1, 1);
        Assert.Equal("star-yes star-yes star-yes", Stars);
        // A worse result after QUALIFY3 keeps QUALIFY3, because the saved state only improves.
        Result(1, 3);
        Assert.Equal(GameConfig.LEVEL_STATE_QUALIFY3, Saved(1));

        // Level 3 is already QUALIFY2, and passing level 2 must not lower it to never-played.
        PlayerPrefs.SetInt("Level3", GameConfig.LEVEL_STATE_QUALIFY2);
        Result(2, 0);
        Assert.Equal(GameConfig.LEVEL_STATE_QUALIFY2, Saved(3));
        Run("tap ChooseLevelButton", "wait 2");
        Assert.Equal(GameConfig.CHOOSELEVEL_LEVELINDEX, Scene);
    }

    [Fact]
    public void TheFinalScreenShowsTheFirstTimeTheLastLevelIsPassed()
    {
        // Failing the last level shows neither the final screen nor a next button.
        Result(GameConfig.NUMLEVELS, 4);
        Assert.Null(Find("FinalScreen"));
        Assert.Null(Find("BotonSiguienteNivel"));
        // The first pass shows the final screen in place of the window, with its own music;
        // SkipButton then reveals the normal stars.
        Result(GameConfig.NUMLEVELS, 3);
        Assert.NotNull(Find("FinalScreen"));
        Assert.Null(Find("Ventana"));
        Assert.Equal("music-final", Camera.main.GetComponent<AudioSource>().clip.name);
        Run("tap SkipButton", "wait 0.1");
        Assert.Null(Find("FinalScreen"));
        Assert.Equal("star-yes star-no star-no", Stars);
        // A later pass does not show the final screen again.
        Result(GameConfig.NUMLEVELS, 0);
        Assert.Null(Find("FinalScreen"));
    }
}
