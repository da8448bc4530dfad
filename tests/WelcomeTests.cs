using UnityEngine;
using Xunit;

public class WelcomeTests : Play
{
    [Fact]
    public void OpensOnWelcomeAndPlayGoesThroughLoadingToLevelSelection()
    {
        Assert.Contains("Debug.Log Version: " + GameConfig.VERSION, output.ToString());
        Assert.NotNull(Find("PlayButton"));
        Run("tap PlayButton", "wait 0.5");
        Assert.Equal(GameConfig.LOADINGSCREEN_LEVELINDEX, EngineHost.sceneIndex);
        Assert.Null(Find("LoadingPanel"));
        Run("wait 0.7");
        Assert.NotNull(Find("LoadingPanel"));
        Run("wait 0.5");
        Assert.Equal(GameConfig.CHOOSELEVEL_LEVELINDEX, EngineHost.sceneIndex);
    }
}
