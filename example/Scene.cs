/*
 * Builds a scene like the one the game's scripts expect, fills their public fields with its
 * objects, and turns typed commands into calls on those scripts. Load creates every object and
 * sets every field before it runs Awake and Start through the player loop, so no script starts on
 * a half-built scene. For a known command, Handle makes one script call or simulated event, then
 * runs one more 0.02 s frame, and answers with the one-line summary from Status. The player
 * object, kept in a static field, carries the game's managers, so Handle and Status need Load to
 * have run first.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// The host's part: makes the game's scene, as the editor fills it, and hands typed commands to its scripts.
public static class Scene
{
    /// <summary>
    /// Length of one simulated frame in seconds; wait S runs S / frame frames, rounded, before the
    /// final frame every command gets, so wait 1 runs 50 + 1 frames.
    /// </summary>
    public const float frame = 0.02f;
    /// <summary>
    /// Returned in place of a status for an empty, unknown or malformed command, which also runs no
    /// frame.
    /// </summary>
    public const string commands = "commands: play, shop, back, buy, mute, ad, select N, tap, shard, left, right, wall, wait S";
    static GameObject player;

    public static GameObject Load()
    {
        // Empties the loop's object and coroutine lists first, so Load can run again, as the tests
        // do, without the old scene answering tag searches or receiving Update.
        PlayerLoop.Unload();
        // Created first, so it comes first in the object list and gets Awake, Start and each
        // Update before any other object.
        player = new GameObject("Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<AudioSource>();
        Make("Death Effect").AddComponent<ParticleSystem>().transform.SetParent(player.transform);
        // SendMessage walks components in the order they are added, so GameManager's Awake, Start
        // and Update run before UIManager's, and so on down to PlayAds.
        GameManager game = player.AddComponent<GameManager>();
        UIManager ui = player.AddComponent<UIManager>();
        PlayerScript script = player.AddComponent<PlayerScript>();
        ShopManager shop = player.AddComponent<ShopManager>();
        player.AddComponent<SaveManager>();
        PlayAds ads = player.AddComponent<PlayAds>();

        GameObject mainCamera = Make("Main Camera");
        ui.mainCamera = mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraRes>();
        mainCamera.AddComponent<AudioSource>();
        ui.shopCamera = Make("Shop Camera").AddComponent<Camera>();

        // Prefabs are inactive so tag searches skip them; only their clones and the active objects
        // made below are found.
        game.starShard = Prefab("Star Shard", "Shard");
        game.starShard.AddComponent<Collider2D>();
        game.leftReverseSwitch = Prefab("Reverse Switch Left", "ReverseSwitchLeft");
        game.rightReverseSwitch = Prefab("Reverse Switch Right", "ReverseSwitchRight");
        // Three spots on each side, at x = ±2.5 and y = -2.5, 0 and 2.5, tagged left and right.
        for (int i = -1; i <= 1; i++)
        {
            Make("Left Spot", "left").transform.position = new Vector3(-2.5f, i * 2.5f, 0);
            Make("Right Spot", "right").transform.position = new Vector3(2.5f, i * 2.5f, 0);
        }
        // The active switches and wall that the left, right and wall commands hit; they start at
        // the origin.
        Make("Reverse Switch Left", "ReverseSwitchLeft");
        Make("Reverse Switch Right", "ReverseSwitchRight");
        Make("Wall", "Wall");

        ui.inGameCounter = Make("In Game Counter");
        ui.startGameUI = Make("Start Game UI");
        ui.shopGameUI = Make("Shop Game UI");
        ui.restart = Make("Restart");
        ui.restart.SetActive(false);
        ui.starScoreShopText = Label("Star Score Shop", "0");
        ui.starScoreText = Label("Star Score", "0");
        ui.lastScoreText = Label("Last Score", "0");
        ui.currentScoreText = Label("Current Score", "0");
        ui.highScoreText = Label("High Score", "0");

        // Clips carry only a name, which Status reports as the sound.
        script.tapSound = new AudioClip { name = "tap" };
        script.deathSound = new AudioClip { name = "death" };

        string[] colours = { "white", "red", "orange", "green", "blue", "purple" };
        shop.container = Make("Container").transform;
        // Sprites and buttons are made in the same order, so select N reaches colour N's button
        // through GetChild(N); the colour names are what Status prints.
        for (int i = 0; i < colours.Length; i++)
        {
            shop.character[i] = new Sprite { name = colours[i] };
            GameObject button = Make("Character " + i);
            button.AddComponent<Button>();
            button.AddComponent<Image>();
            button.transform.SetParent(shop.container);
        }
        shop.buySetText = Label("Buy Set", "Buy");
        shop.notEnough = Label("Not Enough", "not enough stars");
        ads.failed = Label("Failed", "ad failed");

        PlayerLoop.StartScene();
        return player;
    }

    public static string Handle(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The second word, if any, is the argument of select and wait; further words are ignored.
        string number = words.Length > 1 ? words[1] : "";
        UIManager ui = player.GetComponent<UIManager>();
        ShopManager shop = player.GetComponent<ShopManager>();
        switch (words.Length > 0 ? words[0] : "")
        {
            case "play": ui.Play(); break;
            case "shop": ui.Shop(); break;
            case "back": ui.Back(); break;
            case "buy": shop.Buy(); break;
            case "mute": ui.toggleMute(); break;
            case "ad": player.GetComponent<PlayAds>().ShowRewardedVideo(); break;
            // A missing, non-numeric or out-of-range index fails the guard and falls through to
            // the default, so select 9 returns the command list.
            case "select" when int.TryParse(number, out int index) && index >= 0 && index < shop.character.Length:
                // Invokes whatever listeners are registered on the button, as a click would.
                shop.container.GetChild(index).GetComponent<Button>().onClick.Invoke();
                break;
            // Sets Input's tap flag, which the frame run below lets Update read as a mouse press
            // and then clears.
            case "tap": PlayerLoop.Tap(); break;
            // Hands the player the collider of the first active object tagged Shard, as if it flew
            // through it; such an object must exist, or GetComponent is called on null.
            case "shard": player.SendMessage("OnTriggerEnter2D", GameObject.FindGameObjectWithTag("Shard").GetComponent<Collider2D>()); break;
            case "left": Hit("ReverseSwitchLeft"); break;
            case "right": Hit("ReverseSwitchRight"); break;
            case "wall": Hit("Wall"); break;
            // Parsed with the invariant culture so 0.1 reads the same under any locale.
            case "wait" when float.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                for (int i = 0; i < MathF.Round(seconds / frame); i++)
                    PlayerLoop.RunFrame(frame);
                break;
            default: return commands;
        }
        // Every accepted command, wait included, ends with one frame, so Update and pending
        // coroutine waits see time pass after each command.
        PlayerLoop.RunFrame(frame);
        return Status();
    }

    public static string Status()
    {
        UIManager ui = player.GetComponent<UIManager>();
        ShopManager shop = player.GetComponent<ShopManager>();
        Text failed = player.GetComponent<PlayAds>().failed;
        Vector2 velocity = player.GetComponent<Rigidbody2D>().velocity;
        AudioSource source = player.GetComponent<AudioSource>();
        SpriteRenderer look = player.GetComponent<SpriteRenderer>();
        // The shop screen wins over the in-game counter; with neither active the screen is
        // reported as menu.
        string screen = ui.shopGameUI.activeSelf ? "shop" : ui.inGameCounter.activeSelf ? "playing" : "menu";
        // Velocity shows up to two decimals (0 as 0, 1.234 as 1.23); a disabled player AudioSource
        // reads muted, else the clip's name or none; the sprite name gains hidden when the
        // renderer is off; each note is appended only while its Text is enabled.
        return string.Format(CultureInfo.InvariantCulture,
            "{0} | score {1} | last {2} | high {3} | stars {4}/{5} | velocity ({6:0.##}, {7:0.##}) | sound {8} | {9}{10} | button \"{11}\"{12}{13}",
            screen, ui.currentScoreText.text, ui.lastScoreText.text, ui.highScoreText.text, ui.starScoreText.text, ui.starScoreShopText.text,
            velocity.x, velocity.y, source.enabled ? source.clip?.name ?? "none" : "muted", look.sprite.name, look.enabled ? "" : " hidden",
            shop.buySetText.text, shop.notEnough.enabled ? " | " + shop.notEnough.text : "", failed.enabled ? " | " + failed.text : "");
    }

    /// <summary>
    /// Simulates the player hitting the first active object with that tag; with none, the collision
    /// carries a null object.
    /// </summary>
    static void Hit(string tag) => player.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.FindGameObjectWithTag(tag)));

    static GameObject Make(string name, string tag = "Untagged") => new GameObject(name) { tag = tag };

    /// <summary>
    /// Imitates a prefab asset: an inactive object that Instantiate copies and tag searches skip.
    /// </summary>
    static GameObject Prefab(string name, string tag)
    {
        GameObject prefab = Make(name, tag);
        prefab.SetActive(false);
        return prefab;
    }

    static Text Label(string name, string text)
    {
        Text label = Make(name).AddComponent<Text>();
        label.text = text;
        return label;
    }
}
