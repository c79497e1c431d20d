/*
 * Drives the game through Scene.Handle one typed command at a time and checks its labels, saved
 * PlayerPrefs, tagged objects and status line. Each test starts from an emptied player loop and
 * cleared PlayerPrefs, and parallel runs are off because the loop, PlayerPrefs and the ad result
 * are static and shared. Launch builds a scene holding only a SaveManager, so two launches in a
 * row model a restart in which objects vanish but PlayerPrefs stay.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so this reset runs before each one.
    /// </summary>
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
        // The second Launch empties the scene but keeps PlayerPrefs, so this ownership can only
        // come back through the save.
        SaveManager.Instance.UnlockSprite(3);

        Launch();
        Assert.True(SaveManager.Instance.IsSpriteOwned(3));
        Assert.False(SaveManager.Instance.IsSpriteOwned(2));
    }

    [Fact]
    public void StartShowsTheMenuWithTheSavedGame()
    {
        // Saved values start is expected to show: high 7, 3 stars on both star labels, colour 2
        // worn.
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
        // Each side has a switch on one of its spots plus two extras at the start.
        AssertSwitches("ReverseSwitchLeft", "left", 2);
        AssertSwitches("ReverseSwitchRight", "right", 2);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, player.GetComponent<Rigidbody2D>().constraints);
        Assert.Same(player.GetComponent<ShopManager>().character[2], player.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void PlayUnfreezesThePlayerAndATapSendsItUp()
    {
        GameObject player = Scene.Load();
        UIManager ui = player.GetComponent<UIManager>();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        AudioSource source = player.GetComponent<AudioSource>();

        // Before play the player is frozen, so a tap leaves velocity at zero and sets no clip.
        Run("tap");
        Assert.Equal((0f, 0f, null), (body.velocity.x, body.velocity.y, source.clip));

        Run("play");
        Assert.Equal(RigidbodyConstraints2D.None, body.constraints);
        Assert.True(ui.inGameCounter.activeSelf && ui.restart.activeSelf);

        Run("tap");
        Assert.True(body.velocity.x > 0 && body.velocity.y > 0);
        Assert.Same(player.GetComponent<PlayerScript>().tapSound, source.clip);
    }

    [Fact]
    public void AShardScoresAndTheHighScoreFollows()
    {
        PlayerPrefs.SetInt("HighScore", 2);
        UIManager ui = Scene.Load().GetComponent<UIManager>();
        GameObject shard = GameObject.FindGameObjectWithTag("Shard");

        // Score 1 leaves the saved high of 2 alone, and a new shard object replaces the one taken.
        Run("play", "shard");
        Assert.Equal(("1", "2", 2), (ui.currentScoreText.text, ui.highScoreText.text, PlayerPrefs.GetInt("HighScore")));
        GameObject next = Assert.Single(GameObject.FindGameObjectsWithTag("Shard"));
        Assert.NotSame(shard, next);
        Assert.InRange(next.transform.position.x, -2f, 2f);
        Assert.InRange(next.transform.position.y, -4f, 4f);

        // Score 3 passes the old high, so the label and the saved HighScore both follow.
        Run("shard", "shard");
        Assert.Equal(("3", "3", 3), (ui.currentScoreText.text, ui.highScoreText.text, PlayerPrefs.GetInt("HighScore")));
    }

    [Fact]
    public void ExtraSwitchesThinOutAsTheScoreGrows()
    {
        Scene.Load();
        // Score 4 then a right hit: two extras; score 5 then a left hit: one; score 10 then a
        // right hit: none.
        Run(Times(4, "shard").Prepend("play").Append("right").ToArray());
        AssertSwitches("ReverseSwitchRight", "right", 2);

        Run("shard", "left");
        AssertSwitches("ReverseSwitchLeft", "left", 1);

        Run(Times(5, "shard").Append("right").ToArray());
        AssertSwitches("ReverseSwitchRight", "right", 0);
    }

    [Fact]
    public void ReverseSwitchesTurnThePlayerAround()
    {
        Rigidbody2D body = Scene.Load().GetComponent<Rigidbody2D>();
        GameObject[] before = GameObject.FindGameObjectsWithTag("ReverseSwitchRight");

        // After a tap the player moves up and right; the right switch sends it left with vertical
        // speed cleared and removes the two extras.
        Run("play", "tap", "right");
        Assert.Equal((-1, 0f), (System.Math.Sign(body.velocity.x), body.velocity.y));
        GameObject[] after = GameObject.FindGameObjectsWithTag("ReverseSwitchRight");
        Assert.DoesNotContain(before[1], after);
        Assert.DoesNotContain(before[2], after);

        // A second right hit with no left hit between changes neither the new tap's velocity nor
        // the switches.
        Run("tap", "right");
        Assert.True(body.velocity.x < 0 && body.velocity.y > 0);
        Assert.Equal(after, GameObject.FindGameObjectsWithTag("ReverseSwitchRight"));

        Run("left");
        Assert.Equal((1, 0f), (System.Math.Sign(body.velocity.x), body.velocity.y));
    }

    [Fact]
    public void DeathOnAWallEndsTheRunAndPaysItsStars()
    {
        PlayerPrefs.SetInt("StarScore", 1);
        GameObject player = Scene.Load();
        UIManager ui = player.GetComponent<UIManager>();

        Run("play");
        // Twelve shards from a saved 1 star end with 3, so the run paid 2; score resets, last and
        // high are 12, and the player is stopped, hidden and on the death sound.
        Run(Times(12, "shard"));
        Assert.Equal("menu | score 0 | last 12 | high 12 | stars 3/3 | velocity (0, 0) | sound death | white hidden | button \"Buy\"", Run("wall"));
        Assert.Equal(3, PlayerPrefs.GetInt("StarScore"));
        Assert.True(ui.startGameUI.activeSelf && !ui.restart.activeSelf);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, player.GetComponent<Rigidbody2D>().constraints);

        Run("play");
        // A run of 4 pays no stars and leaves the high at 12.
        Run(Times(4, "shard"));
        Assert.StartsWith("menu | score 0 | last 4 | high 12 | stars 3/3 |", Run("wall"));
        Assert.Equal(3, PlayerPrefs.GetInt("StarScore"));
    }

    [Fact]
    public void TheShopSwapsScreensAndNamesEachColoursButton()
    {
        PlayerPrefs.SetInt("currentSprite", 1);
        GameObject player = Scene.Load();
        UIManager ui = player.GetComponent<UIManager>();
        Text button = player.GetComponent<ShopManager>().buySetText;
        SaveManager.Instance.UnlockSprite(1);
        SaveManager.Instance.UnlockSprite(4);

        Run("shop");
        Assert.True(ui.shopCamera.enabled && !ui.mainCamera.enabled && ui.shopGameUI.activeSelf && !ui.startGameUI.activeSelf);
        // An unowned colour shows its price, the worn one current, an owned one Select.
        Run("select 3");
        Assert.Equal("Buy: 15", button.text);
        Run("select 1");
        Assert.Equal("current", button.text);
        Run("select 4");
        Assert.Equal("Select", button.text);

        Run("back");
        Assert.True(!ui.shopCamera.enabled && ui.mainCamera.enabled && !ui.shopGameUI.activeSelf && ui.startGameUI.activeSelf);
    }

    [Fact]
    public void BuyingTakesTheStarsAndPutsTheColourOn()
    {
        PlayerPrefs.SetInt("StarScore", 20);
        GameObject player = Scene.Load();
        UIManager ui = player.GetComponent<UIManager>();
        ShopManager shop = player.GetComponent<ShopManager>();
        SpriteRenderer look = player.GetComponent<SpriteRenderer>();

        // Colour 3 costs 15 of the 20 stars, goes on at once and becomes the saved currentSprite.
        Run("shop", "select 3", "buy");
        Assert.Equal(("5", "5", 5), (ui.starScoreText.text, ui.starScoreShopText.text, PlayerPrefs.GetInt("StarScore")));
        Assert.True(SaveManager.Instance.IsSpriteOwned(3));
        Assert.Same(shop.character[3], look.sprite);
        Assert.Equal((3, "current"), (PlayerPrefs.GetInt("currentSprite"), shop.buySetText.text));

        // Together the two buys take the last 5 stars; colour 3, already owned, goes back on.
        Run("select 1", "buy", "select 3", "buy");
        Assert.Equal(("0", 0), (ui.starScoreText.text, PlayerPrefs.GetInt("StarScore")));
        Assert.Same(shop.character[3], look.sprite);
        Assert.False(SaveManager.Instance.IsSpriteOwned(0));

        Assert.EndsWith("not enough stars", Run("select 4", "buy"));
        Assert.False(SaveManager.Instance.IsSpriteOwned(4));
        // Counting the buy's own frame, the note is still shown after 97 frames (1.94 s) and gone
        // after 103 (2.06 s), since each wait adds one final frame.
        Assert.EndsWith("not enough stars", Run("wait 1.9"));
        Assert.DoesNotContain("not enough stars", Run("wait 0.1"));

        // Load keeps PlayerPrefs, so colour 3 is worn again.
        player = Scene.Load();
        Assert.Same(player.GetComponent<ShopManager>().character[3], player.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void MuteSilencesBothSoundsAndIsKept()
    {
        GameObject player = Scene.Load();

        // Mute turns off both the camera's and the player's AudioSource and saves sound as 1; each
        // further mute flips both.
        Run("mute");
        Assert.Equal((false, false), Sound(player));
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Run("mute");
        Assert.Equal((true, true), Sound(player));
        Run("mute");
        Assert.Equal((false, false), Sound(player));

        Assert.Equal((false, false), Sound(Scene.Load()));
    }

    [Fact]
    public void ARewardedAdGivesAStarOnlyWhenFinished()
    {
        UIManager ui = Scene.Load().GetComponent<UIManager>();

        // With the result left as is, the ad fails: no star, a failure note at the end of the
        // status, hidden again after wait 2.
        Assert.EndsWith("stars 0/0 | velocity (0, 0) | sound none | white | button \"Buy\" | ad failed", Run("ad"));
        Assert.DoesNotContain("ad failed", Run("wait 2"));

        // A skipped ad gives nothing; each finished ad adds one star to both labels and the save.
        Advertisement.result = ShowResult.Skipped;
        Assert.Contains("stars 0/0", Run("ad"));
        Advertisement.result = ShowResult.Finished;
        Run("ad");
        Assert.Equal(("1", "1", 1), (ui.starScoreText.text, ui.starScoreShopText.text, PlayerPrefs.GetInt("StarScore")));
        Run("ad");
        Assert.Equal("2", ui.starScoreText.text);
        // Restored so later tests meet a failing ad, as the first call here did.
        Advertisement.result = ShowResult.Failed;
    }

    /// <summary>
    /// Returns the status after the last line, or null when given none.
    /// </summary>
    static string Run(params string[] lines)
    {
        string status = null;
        foreach (string line in lines)
            status = Scene.Handle(line);
        return status;
    }

    static string[] Times(int count, string line) => Enumerable.Repeat(line, count).ToArray();

    static (bool, bool) Sound(GameObject player) =>
        (player.GetComponent<UIManager>().mainCamera.GetComponent<AudioSource>().enabled, player.GetComponent<AudioSource>().enabled);

    /// <summary>
    /// Expects 1 + extras active switches with the tag; the first, in creation order, sits on a
    /// spot of the given side, and each extra shares its x and lies 0.75 above or below it.
    /// </summary>
    static void AssertSwitches(string tag, string side, int extras)
    {
        GameObject[] switches = GameObject.FindGameObjectsWithTag(tag);
        Assert.Equal(1 + extras, switches.Length);
        Vector3 at = switches[0].transform.position;
        Assert.Contains(GameObject.FindGameObjectsWithTag(side), spot => spot.transform.position.x == at.x && spot.transform.position.y == at.y);
        foreach (GameObject extra in switches[1..])
            Assert.Equal((at.x, 0.75f), (extra.transform.position.x, System.Math.Abs(extra.transform.position.y - at.y)));
    }

    /// <summary>
    /// Starts a scene with only a SaveManager, without Load, so saving is tested apart from the
    /// rest of the game.
    /// </summary>
    static void Launch()
    {
        PlayerLoop.Unload();
        new GameObject("Player").AddComponent<SaveManager>();
        PlayerLoop.StartScene();
    }
}
