using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        PlayerLoop.Unload();
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void OwnedColoursAreKeptBetweenLaunches()
    {
        Launch();
        Assert.True(PlayerPrefs.HasKey("save"));
        SaveManager.Instance.UnlockSprite(3);

        Launch();
        Assert.True(SaveManager.Instance.IsSpriteOwned(3));
        Assert.False(SaveManager.Instance.IsSpriteOwned(2));
    }

    static void Launch()
    {
        PlayerLoop.Unload();
        new GameObject("Player").AddComponent<SaveManager>();
        PlayerLoop.StartScene();
    }
}
