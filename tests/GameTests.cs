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

    [Fact]
    public void StartShowsTheMenuWithTheSavedGame()
    {
        PlayerPrefs.SetInt("HighScore", 7);
        PlayerPrefs.SetInt("StarScore", 3);
        PlayerPrefs.SetInt("currentSprite", 2);
        GameObject player = Scene.Load();
        UIManager ui = player.GetComponent<UIManager>();

        Assert.True(ui.startGameUI.activeSelf);
        Assert.False(ui.shopGameUI.activeSelf);
        Assert.False(ui.inGameCounter.activeSelf);
        Assert.True(ui.mainCamera.enabled && !ui.shopCamera.enabled);
        Assert.Equal(("7", "3", "3"), (ui.highScoreText.text, ui.starScoreText.text, ui.starScoreShopText.text));
        Assert.Equal((320, 480, true), (Screen.width, Screen.height, Screen.fullScreen));
        Vector3 shard = Assert.Single(GameObject.FindGameObjectsWithTag("Shard")).transform.position;
        Assert.InRange(shard.x, -2f, 2f);
        Assert.InRange(shard.y, -4f, 4f);
        AssertSwitches("ReverseSwitchLeft", "left", 2);
        AssertSwitches("ReverseSwitchRight", "right", 2);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, player.GetComponent<Rigidbody2D>().constraints);
        Assert.Same(player.GetComponent<ShopManager>().character[2], player.GetComponent<SpriteRenderer>().sprite);
    }

    static void AssertSwitches(string tag, string side, int extras)
    {
        GameObject[] switches = GameObject.FindGameObjectsWithTag(tag);
        Assert.Equal(1 + extras, switches.Length);
        Vector3 at = switches[0].transform.position;
        Assert.Contains(GameObject.FindGameObjectsWithTag(side), spot => spot.transform.position.x == at.x && spot.transform.position.y == at.y);
        foreach (GameObject extra in switches[1..])
            Assert.Equal((at.x, 0.75f), (extra.transform.position.x, System.Math.Abs(extra.transform.position.y - at.y)));
    }

    static void Launch()
    {
        PlayerLoop.Unload();
        new GameObject("Player").AddComponent<SaveManager>();
        PlayerLoop.StartScene();
    }
}
