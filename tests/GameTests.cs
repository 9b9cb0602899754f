using System.IO;

using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        File.Delete("config.json");
        Game.Stats.Renew();
        Engine.RegisterScene("SceneLevel01", () => { });
        Engine.RegisterScene("SceneLevel02", () => { });
        Engine.RegisterScene("SceneCredits", () => { });
        Engine.LoadScene("SceneLevel01");
    }

    [Fact]
    public void LastLevelHandsOverToCreditsAndAMissingLevelIsRefused()
    {
        Game.Stats.runningLevel = 2;
        Game.JumpToNextLevel();
        Engine.Frame();
        Assert.Equal("SceneCredits", Engine.SceneName);

        Assert.Throws<SceneLoadException>(() => Game.JumpToLevel(7));
        Assert.Equal(2, Game.Stats.runningLevel);
    }
}
