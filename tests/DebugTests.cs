/*
 * Checks the debug console and the cheat flags. Each flag is set before the scenes are entered,
 * and Play.Dispose turns them off after the test.
 */
using UnityEngine;
using Xunit;

public class DebugTests : Play
{
    [Fact]
    public void TheDebugConsoleKeepsTheLastTenLines()
    {
        GameConfig.ENABLE_DEBUG = true;
        ToChooseLevel();
        ToLevel(1);
        Run("wait 2.3");
        TextMesh console = GameObject.FindWithTag("DebugConsole").GetComponent<TextMesh>();
        // After the start delay, the first console line is the egg-state message.
        Assert.StartsWith("Catched egg: state NOEGG next state NOEGG\n", console.text);
        for (int i = 1; i <= 10; ++i)
        {
            DebugConsole.Log("line " + i);
        }
        Run("wait 0.1");
        Assert.StartsWith("line 1\n", console.text);
        Assert.EndsWith("line 10\n", console.text);
    }

    [Fact]
    public void CheatsSpeedUpEndQualifyAndUnlock()
    {
        // The chained assignment sets all three flags to true.
        GameConfig.ENABLE_CHEATS = GameConfig.CHEAT_ALWAYS_QUALIFY = GameConfig.CHEAT_ALL_LEVELS_UNLOCKED = true;
        ToChooseLevel();
        Assert.Equal("level-unlocked", Material("Level3"));
        Assert.True(Shown("Level3/Estrella3"));
        ToLevel(1);
        // Holding space while dragging raises the time scale to 4, and releasing restores 1.
        Run("drag Vase1 -5.5", "key space 0.75");
        Assert.Equal(4.0f, Time.timeScale);
        Run("release", "wait 0.1");
        Assert.Equal(1.0f, Time.timeScale);
        // Return ends the level early, and always-qualify saves QUALIFY3 even with one broken egg.
        Run("key return 0.1", "wait 3");
        Assert.Equal(GameConfig.QUALIFYSCREEN_LEVELINDEX, Scene);
        Assert.Equal(1, State.brokenEggs);
        Assert.Equal(GameConfig.LEVEL_STATE_QUALIFY3, Saved(1));
    }
}
