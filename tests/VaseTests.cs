/*
 * Tests Vase1's rules on level 1 with the egg generator disabled, so eggs appear only when Throw
 * makes a chicken generate one. Touches move, tip and return the vase, and a pause cancels the
 * touch. Autodrop happens only when an egg is held. Catches depend on the egg's chicken, on the
 * vase's approach and on dontCatchOnBack. The last test sends events to LevelManager after END.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The vase rules on level 1, with the generator stopped and the chickens throwing on demand.
/// </summary>
public class VaseTests : Play
{
    readonly Vase vase;

    public VaseTests()
    {
        ToChooseLevel();
        ToLevel(1);
        // With the generator off, eggs appear only through Throw.
        Object.FindObjectsOfType<Generator>().Single().enabled = false;
        vase = Get<Vase>("Vase1");
    }

    /// <summary>
    /// Sends GENERATE to the chicken and returns the last Egg that FindObjectsOfType lists, treated
    /// as the one just thrown.
    /// </summary>
    static Egg Throw(string chicken)
    {
        Get<Chicken>(chicken).ProcessEvent(Chicken.Events.GENERATE);
        return Object.FindObjectsOfType<Egg>().Last();
    }

    [Fact]
    public void TouchesMoveTipReturnAndCancel()
    {
        // Released at x 0, the empty vase heads home: between -2.9 and -0.1 after 0.1 s, and at -3
        // by 0.5 s later.
        Run("drag Vase1 0", "release", "wait 0.1");
        Assert.InRange(X("Vase1"), -2.9f, -0.1f);
        Run("wait 0.5");
        Assert.Equal(-3.0f, X("Vase1"));

        Egg egg = Throw("Chicken1");
        // Tapping a vase that holds an egg plays the rotate animation and empties it; the egg
        // stays active near y 1.3, checked to 1 decimal.
        Run("wait 1.2", "tap Vase1");
        Assert.Equal("vase-rotate", Get<Animation>("Vase1").playing);
        Assert.Equal("vase-red", Material("Vase1"));
        Assert.True(egg.gameObject.activeSelf);
        Assert.Equal(1.3f, egg.transform.position.y, 1);
        // Pausing and resuming while dragging after a tip does not bring the egg back.
        Run("drag Vase1 -3");
        LevelManager levelManager = Get<LevelManager>("LevelManager");
        levelManager.ProcessEvent(LevelManager.Events.PAUSE);
        levelManager.ProcessEvent(LevelManager.Events.RESUME);
        Run("release", "wait 0.5");
        Assert.Equal("vase-red", Material("Vase1"));

        Throw("Chicken1");
        // A pause during a drag snaps the vase home, and the later release does not tip, so the
        // egg stays.
        Run("wait 1.5", "drag Vase1 2");
        levelManager.ProcessEvent(LevelManager.Events.PAUSE);
        Assert.Equal(-3.0f, X("Vase1"));
        levelManager.ProcessEvent(LevelManager.Events.RESUME);
        Run("wait 0.1", "release", "wait 0.5");
        Assert.Equal("vase-egg-red", Material("Vase1"));
    }

    [Fact]
    public void OnlyAHeldEggIsDroppedAfterTheAutodropTime()
    {
        // An empty vase held at 0 for 6 s stays there, because autodrop needs an egg.
        Run("wait 6", "drag Vase1 0");
        Assert.Equal(0.0f, X("Vase1"), 3);
        Run("release", "wait 0.6");

        Throw("Chicken1");
        // Holding an egg at 4 gives the warning by 2.6 s, drops the egg by 4.6 s and has the vase
        // home by 6.6 s, with a saved egg shown.
        Run("wait 1.2", "drag Vase1 4", "wait 2.6");
        Assert.Equal("vase-autodrop-warning", Get<Animation>("Vase1").playing);
        Assert.Equal("vase-egg-red", Material("Vase1"));
        Run("wait 2");
        Assert.Equal("vase-red", Material("Vase1"));
        Run("wait 2");
        Assert.Equal(-3.0f, X("Vase1"));
        Assert.NotNull(Find("SavedEgg(Clone)"));
    }

    [Fact]
    public void CatchesItsOwnColourFromAboveAndWhileGoingBack()
    {
        // Vase1 is moved to 0 and Vase2 to 5 by direct calls, and the right limiter trigger is
        // sent by hand; an egg from Chicken2 is not caught by Vase1.
        vase.OnTouchMoved(new Vector3(0.0f, 0.0f, 0.0f));
        Get<Vase>("Vase2").OnTouchMoved(new Vector3(5.0f, 0.0f, 0.0f));
        vase.OnTriggerEnter(Get<Collider>("RightLimiter"));
        Throw("Chicken2");
        Run("wait 1.2");
        Assert.Equal("vase-red", Material("Vase1"));

        // An egg placed at (-3, 0.5) while the vase slides from -5 to -3 under it is not caught.
        vase.OnTouchMoved(new Vector3(-5.0f, 0.0f, 0.0f));
        Throw("Chicken1").transform.position = new Vector3(-3.0f, 0.5f, 0.0f);
        vase.OnTouchMoved(new Vector3(-3.0f, 0.0f, 0.0f));
        Run("wait 0.1");
        Assert.Equal("vase-red", Material("Vase1"));

        // The vase is released at -1 and heads home under an egg; false lets it catch on the way,
        // true leaves it empty.
        foreach (bool dontCatchOnBack in new[] { false, true })
        {
            vase.dontCatchOnBack = dontCatchOnBack;
            Run("wait 1", "drag Vase1 -1", "release");
            Throw("Chicken1").transform.position = Find("Vase1").transform.position + new Vector3(0.0f, 0.6f, 0.0f);
            Run("wait 1");
            Assert.Equal(-3.0f, X("Vase1"));
            Assert.Equal(dontCatchOnBack ? "vase-red" : "vase-egg-red", Material("Vase1"));
            // The tap empties any caught egg so the next round starts the same way.
            Run("tap Vase1");
        }
    }

    [Fact]
    public void TheLevelManagerIgnoresEventsAfterTheEnd()
    {
        // After END, BROKEN_EGG and PAUSE have no effect: not paused, 0 broken, and the results
        // scene still loads.
        LevelManager levelManager = Get<LevelManager>("LevelManager");
        levelManager.ProcessEvent(LevelManager.Events.END);
        levelManager.ProcessEvent(LevelManager.Events.BROKEN_EGG);
        levelManager.ProcessEvent(LevelManager.Events.PAUSE);
        Assert.False(LevelManager.paused);
        Run("wait 3");
        Assert.Equal(GameConfig.QUALIFYSCREEN_LEVELINDEX, Scene);
        Assert.Equal(0, State.brokenEggs);
    }
}
