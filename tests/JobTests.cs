/*
 * Plays the game through its own scenes the way a player would. Each test opens a scene with Open,
 * whose extra arguments come in key and value pairs of saved data such as money, fish_0 or item_0.
 * It then drives the scene with Do steps (click, press, drag, release, key, wait) and checks
 * names, texts, coins, notices, logged output and PlayerPrefs. The later tests call components
 * directly: characters get their pose objects through reflection, GAF clips get hand-built states,
 * and the last test registers its own scenes with EngineHost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GAF.Core;
using GAFInternal.Data;
using GAFInternal.Objects;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of shared/JOBS.md, through the player's own scenes.</summary>
public class JobTests : SceneTest
{
    /// <summary>
    /// Reads a shop entry's price label, the Text on the first child of the object named Item plus
    /// the uid, so PriceOf(3) reads Item3's label.
    /// </summary>
    private static string PriceOf(int uid)
    {
        return Find("Item" + uid).transform.GetChild(0).GetComponent<Text>().text;
    }

    /// <summary>
    /// Compares each world coordinate to three decimal places, so float rounding in the depth
    /// arithmetic does not fail the test.
    /// </summary>
    private static void AssertAt(float x, float y, float z, Transform t)
    {
        Assert.Equal(x, t.position.x, 3);
        Assert.Equal(y, t.position.y, 3);
        Assert.Equal(z, t.position.z, 3);
    }

    [Fact]
    public void Job01_MenuStartsMusicAndOpensTheAquariumAfterTheLoadingDelay()
    {
        Open("menu");
        Assert.Equal("start", StateOf("BackgroundMusic(Clone)"));
        Assert.NotNull(Find("AdsManager"));
        // The loading canvas is up 1.9 s after the click while the menu scene is still loaded.
        // After 0.2 s more, 2.1 s in all, main is loaded, so the switch falls between those two
        // times.
        Do("click Play", "wait 1.9");
        Assert.True(Shown("LoadingCanvas"));
        Assert.False(Shown("MainCanvas"));
        Assert.Equal("menu", EngineHost.SceneName);
        Do("wait 0.2");
        Assert.Equal("main", EngineHost.SceneName);
    }

    [Fact]
    public void Job02_FirstRunShowsDefaultsMusicTutorialAndTheBannerThreeSecondsLater()
    {
        // Log collects the output written while Open runs, so the banner must be absent at start
        // and appear within the next 3.1 s.
        string log = Log(() => Open("main"));
        // A first run with no saved money starts at 100 coins, the base most later coin checks
        // count from.
        Assert.Equal(100, Coins);
        Assert.Equal("5", TextOf("Lives"));
        Assert.Equal("1", TextOf("MatchLevel"));
        Assert.Equal("start", StateOf("BackgroundMusic(Clone)"));
        Assert.True(Shown("TutorialCursor1"));
        Assert.True(Shown("Controls"));
        Assert.DoesNotContain("SHOW BANNER", log);
        Assert.Contains("SHOW BANNER", Log(() => Do("wait 3.1")));
    }

    [Fact]
    public void Job02_ASecondStartFindsSavedCoinsFishesAndDecorations()
    {
        // item_0 holds the uid, x and y joined by bars. With tutorial_aquarium set to 1, the first
        // tutorial cursor stays hidden.
        Open("main", "money", "250", "fish_0", "3", "fish_1", "5", "item_0", "14|1.5|-2.0", "tutorial_aquarium", "1");
        Assert.Equal(250, Coins);
        // paths[0] and paths[1] carry the fishes saved as fish_0 and fish_1, so the path index
        // follows the save slot.
        Assert.Equal("Fish3(Clone)", FishManager.instance.paths[0].target.name);
        Assert.Equal("Fish5(Clone)", FishManager.instance.paths[1].target.name);
        // Depth 4 at y = -2 here and 5.5 at y = 1 in Job06 both fit z = 5 + 0.5 × y for
        // decorations.
        AssertAt(1.5f, -2f, 4f, Find("Decoration14(Clone)").transform);
        Assert.False(Shown("TutorialCursor1"));
    }

    [Fact]
    public void Job03_ShopFillsPricesMovesTheTutorialSwitchesTabsAndCloses()
    {
        Open("main");
        Do("click Shop");
        Assert.True(Shown("ShopPanel"));
        // Prices 80, 95 and 30 belong to shop uids 3, 25 and 26; Job04 and Job05 spend the prices
        // of 3 and 26.
        Assert.Equal("80", PriceOf(3));
        Assert.Equal("95", PriceOf(25));
        Assert.Equal("30", PriceOf(26));
        Assert.True(Shown("TutorialCursor2"));
        Assert.False(Shown("TutorialCursor1"));
        Do("click Tab2");
        Assert.True(Shown("PlantsSection"));
        Assert.False(Shown("FishSection"));
        // The chosen tab is moved under FrontTabs and the others under BackTabs, so the front tab
        // is told apart by its parent's name.
        Assert.Equal("FrontTabs", Find("Tab2").transform.parent.name);
        Assert.Equal("BackTabs", Find("Tab0").transform.parent.name);
        // The panel is checked only after 0.3 s, so hiding it may take that long.
        Do("click CloseShop", "wait 0.3");
        Assert.False(Shown("ShopPanel"));
    }

    [Fact]
    public void Job04_BuyingAFishPutsItOnTheFirstFreePathAndTakesItsPrice()
    {
        Open("main");
        Do("click Shop", "click Item3");
        Assert.Equal("Do you want to buy this item for 80$ ?", Notice);
        Do("click Notice0", "wait 0.3");
        // 100 starting coins less the 80 price of Item3 leave 20.
        Assert.Equal(20, Coins);
        Assert.Equal("Fish3(Clone)", FishManager.instance.paths[0].target.name);
        // The bought fish becomes the selected item, which shows the item dialog in place of the
        // shop.
        Assert.Equal(3, DragManager.instance.currentItem.shopUID);
        Assert.True(Shown("ItemDialog"));
        Assert.False(Shown("ShopPanel"));
        Assert.Null(Notice);
        // The fish slot is saved at once, as the shop uid in text.
        Assert.Equal("3", PlayerPrefs.GetString("fish_0"));
    }

    [Fact]
    public void Job05_BuyingDecorationsPlacesThemInTheirHolderSelectedAndSaved()
    {
        Open("main");
        Do("click Shop", "click Tab1", "click Item12", "click Notice0", "wait 0.3");
        // 100 − 70 shows that Item12 costs 30; artefacts go under the Artefacts holder, while
        // plants go under Plants.
        Assert.Equal(70, Coins);
        Assert.Equal("Artefacts", Find("Decoration12(Clone)").transform.parent.name);
        Assert.Equal(12, DragManager.instance.currentItem.shopUID);
        // There is no wait this time: coins and placement are checked straight after the notice
        // click, so both happen at once.
        Do("click Shop", "click Tab2", "click Item26", "click Notice0");
        Assert.Equal(40, Coins);
        Assert.Equal("Plants", Find("Decoration26(Clone)").transform.parent.name);
        // Each bought decoration takes the next item slot in buying order and is saved at 0.0|0.0
        // until it is moved.
        Assert.Equal("12|0.0|0.0", PlayerPrefs.GetString("item_0"));
        Assert.Equal("26|0.0|0.0", PlayerPrefs.GetString("item_1"));
    }

    [Fact]
    public void Job06_PressSelectsDragMovesWithDepthReleaseSavesAndEmptyWaterUnselects()
    {
        Open("main", "item_0", "14|1.0|-2.0");
        // Pressing at the decoration's saved spot (1, -2) selects it and opens the item dialog.
        Do("press 1 -2");
        Assert.True(Shown("ItemDialog"));
        Do("drag 3 1");
        // Dragging to (3, 1) also sets the depth to 5 + 0.5 × 1 = 5.5, and the release saves the
        // new spot with one decimal.
        AssertAt(3f, 1f, 5.5f, Find("Decoration14(Clone)").transform);
        Do("release 3 1");
        Assert.Equal("14|3.0|1.0", PlayerPrefs.GetString("item_0"));
        // A press on open water at (-5, 4) clears the selection and closes the dialog.
        Do("press -5 4");
        Assert.False(Shown("ItemDialog"));
        Assert.Null(DragManager.instance.currentItem);
    }

    [Fact]
    public void Job07_SellingADecorationPaysHalfItsPriceRoundedDownAndRemovesIt()
    {
        Open("main", "item_0", "15|1.0|-2.0");
        Do("press 1 -2", "release 1 -2", "click Sell");
        // Half of item 15's price rounded down is 22, so its price is 44 or 45; 100 + 22 gives 122
        // coins.
        Assert.Equal("Do you want to sell this item for 22$ ?", Notice);
        Do("click Notice0");
        Assert.Equal(122, Coins);
        Assert.Null(Find("Decoration15(Clone)"));
        // The freed save slot reads as the text null rather than as a missing key.
        Assert.Equal("null", PlayerPrefs.GetString("item_0"));
        Assert.False(Shown("ItemDialog"));
    }

    [Fact]
    public void Job08_AFishFollowsItsPathSwitchingViewJitteringSpeedAndTheKeysSetGameSpeed()
    {
        Open("main", "fish_0", "0");
        FishPath path = FishManager.instance.paths[0];
        // Places the cursor at 11.9/26, about 0.458 of the way along the path; 0.2 s later the
        // fish is expected at x = 6.
        path.SetCursorDistanceRatio(11.9f / 26f);
        Do("wait 0.2");
        Transform fish = path.target;
        Assert.Equal(6f, fish.position.x, 3);
        Assert.InRange(fish.position.y, 2.2f, 2.35f);
        // Fish depth follows z = 5 + 0.5 × (y − 1.2); for y = 2.3 that gives 5.55.
        Assert.Equal(5f + 0.5f * (fish.position.y - 1.2f), fish.position.z, 3);
        // Of the fish's two children, only the first is active at this point of the path.
        Assert.True(fish.GetChild(0).gameObject.activeSelf);
        Assert.False(fish.GetChild(1).gameObject.activeSelf);
        // The speed field of the second curve point is read by reflection and must lie in the
        // jittered range 1.45 to 1.525.
        Assert.InRange(path.curve[1].GetField<float>("speed"), 1.45f, 1.525f);
        Do("key 4");
        Assert.Equal(4f, Time.timeScale);
    }

    [Fact]
    public void Job09_FeedingShowsHeartsThenPaysAHundredCoinsAndHidesTheButton()
    {
        Open("main", "fish_0", "0", "fish_1", "1");
        Transform[] fishes = FishManager.instance.GetFishesTransforms();
        // Feed is clicked twice, yet the coins rise by 100 only once, from 100 to 200.
        Do("click Feed", "click Feed");
        Assert.True(Shown("FeedingAnimation"));
        // Each fish gets a heart as a third child, at index 2, next to its own two children, and
        // loses it by 1.6 s.
        Assert.All(fishes, fish => Assert.Equal("Heart(Clone)", fish.GetChild(2).name));
        Do("wait 1.6");
        Assert.All(fishes, fish => Assert.Equal(2, fish.childCount));
        Assert.Equal(100, Coins);
        // Coins are unchanged at 1.6 s and paid by 2.05 s, so the reward lands after the hearts
        // are gone.
        Do("wait 0.45");
        Assert.Equal(200, Coins);
        Assert.Equal("You earned +100 coins for feeding fishes!", Notice);
        Assert.False(Shown("Feed"));
        Assert.False(Shown("FeedingAnimation"));
        // lastFeed must parse as a date less than a minute old, so the feed time is saved in a
        // form DateTime.Parse can read.
        Assert.True(DateTime.Parse(PlayerPrefs.GetString("lastFeed")) > DateTime.Now.AddMinutes(-1));
    }

    [Fact]
    public void Job10_WipingFortyPercentOfTheDirtEndsTheSponge()
    {
        // 3 × 24 × 60 = 4320 is three days counted in minutes since the last sponge; that is
        // enough for the dirt to show and the controls to hide.
        Open("main", "lastSponge", Ago(3 * 24 * 60));
        Assert.False(Shown("Controls"));
        Assert.True(Shown("Dirt"));
        // Pressing on the dirt at (-4, -2) brings up the sponge at the press point.
        Do("press -4 -2");
        Assert.Equal(-4f, Find("Sponge").transform.position.x, 3);
        Assert.True(Shown("Sponge"));
        // The strokes run along y = -2 and y = 1 between x = -4 and 4, and they wipe enough dirt
        // for the sponge to end on release.
        Do("drag -2 -2", "drag 0 -2", "drag 2 -2", "drag 4 -2", "drag 4 1", "drag 0 1", "drag -4 1", "release -4 1");
        Assert.True(Shown("Controls"));
        Assert.False(Shown("Sponge"));
        // Dragging stays off right after the sponge ends and is back on within 2 s.
        Assert.False(DragManager.instance.dragIsAllowed);
        Do("wait 2");
        Assert.True(DragManager.instance.dragIsAllowed);
        Assert.True(DateTime.Parse(PlayerPrefs.GetString("lastSponge")) > DateTime.Now.AddMinutes(-1));
    }

    [Fact]
    public void Job11_LivesRefillEveryThirtyMinutesAndPlayOpensTheGame()
    {
        // The last life came 65 minutes ago with 2 lives. Two 30-minute refills make 4, and the 5
        // minutes already gone leave about 25, so the timer starts with 00:2.
        Open("main", "lives", "2", "lastLifeGet", Ago(65));
        Assert.Equal("4", TextOf("Lives"));
        Assert.StartsWith("00:2", TextOf("NextLifeIn"));
        // Playing the match loads the game scene at level 1, saves the tutorial flag and hides the
        // banner.
        string log = Log(() => Do("click PlayMatch"));
        Assert.Equal("game", EngineHost.SceneName);
        Assert.Equal(1, Game.currentLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("tutorial_aquarium"));
        Assert.Equal(1, PlayerPrefs.GetInt("matchLevelID"));
        Assert.Contains("HIDE BANNER", log);
    }

    [Fact]
    public void Job12_ALifeForAnAdOnlyBelowTheCap()
    {
        Open("main");
        Do("click Hearts");
        // At the cap of 5 lives the offer is refused; after lives are set to 3 directly, the next
        // click offers an ad instead.
        Assert.Equal("You have maximum (5) amount of lifes.", Notice);
        MatchGameController.lives = 3;
        Do("click Notice0", "click Hearts");
        Assert.Equal("Do you want to get +1 life for watching ad?", Notice);
        // Here the second button, Notice1, accepts the ad and adds one life at once.
        Do("click Notice1");
        Assert.Equal(4, MatchGameController.lives);
        Assert.Equal("You earned +1 life for watching ad!", Notice);
    }

    [Fact]
    public void Job13_ACoinsVideoPaysTwoHundred()
    {
        Open("main");
        Do("click Donation", "click VideoCoins");
        // 100 starting coins plus 200 for the video give 300.
        Assert.Equal(300, Coins);
        Assert.Equal("You earned 200 coins for watching an ad!", Notice);
    }

    [Fact]
    public void Job14_TheDonationShopGrantsOnlyWhatTheStorePaysFor()
    {
        Open("main");
        Do("click Donation");
        Assert.Equal("show", StateOf("DonationPanel"));
        Assert.Contains("PaymentDeclined", Log(() => Do("click Pack0")));
        Assert.Equal(100, Coins);
        // Restoring purchases only logs that the platform is unsupported.
        Assert.Contains("Not supported on this platform", Log(() => Do("click Restore")));
        BillingStandIn.SetPaying(true);
        Do("click Pack1");
        Assert.Equal(1600, Coins);
        Assert.Equal("Congratiulations! You purchased 1500 coins! Enjoy your game!", Notice);
        Do("click Notice0", "wait 0.3");
        Assert.False(Shown("DonationPanel"));
    }

    [Fact]
    public void Job15_AnInterstitialShowsAtMostOncePerDelay()
    {
        Open("main");
        AdsManager ads = AdsManager.instance;
        // lastInterstitialTime is still 0 after the call at start. After 10 s a call records the
        // time; 5 s later a call changes nothing, and 11 s after the show one does. So the minimum
        // gap lies between 5 and 11 seconds.
        ads.ShowInterstitial();
        Assert.Equal(0f, ads.lastInterstitialTime);
        Do("wait 10");
        ads.ShowInterstitial();
        float shownAt = ads.lastInterstitialTime;
        Assert.True(shownAt > 10f);
        Do("wait 5");
        ads.ShowInterstitial();
        Assert.Equal(shownAt, ads.lastInterstitialTime);
        Do("wait 6");
        ads.ShowInterstitial();
        Assert.True(ads.lastInterstitialTime > shownAt);
        Assert.Contains("HIDE BANNER", Log(ads.HideBanner));
    }

    [Fact]
    public void Job16_SettingsToggleMusicOpenALinkAndQuit()
    {
        Open("main");
        Do("click Settings");
        // The first Settings click opens the menu and the second closes it; turning music off dims
        // its icon to alpha 0.5 and stops the music.
        Assert.Equal("Open", StateOf("SettingsMenu"));
        Do("click Settings", "click Music");
        Assert.Equal("Close", StateOf("SettingsMenu"));
        Assert.Equal(0.5f, Find("Music").GetComponent<Image>().color.a);
        Assert.Equal("stop", StateOf("BackgroundMusic(Clone)"));
        Do("click Music");
        Assert.Equal(1f, Find("Music").GetComponent<Image>().color.a);
        Assert.Equal("start", StateOf("BackgroundMusic(Clone)"));
        Assert.Contains("Opening URL: https://example.com/aquarium", Log(() => Do("click Rate")));
        Do("click Quit");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void Job17_NoticesShowTheirButtonsRunEachActionAndCloseAfterTheirAnimation()
    {
        Open("main");
        UINotificationManager notices = UINotificationManager.instance;
        List<int> clicked = new List<int>();
        NotificationButtonSettings[] buttons = new NotificationButtonSettings[3];
        for (int i = 0; i < 3; i++)
        {
            // n copies i so each lambda keeps its own index; the loop has one shared i, which is 3
            // by the time any button is clicked.
            int n = i;
            buttons[i] = new NotificationButtonSettings { buttonText = "B" + i, buttonType = i, onClick = () => clicked.Add(n) };
        }
        notices.Create(NotificationType.three_buttons, "Pick one", buttons);
        Assert.Equal("Pick one", Notice);
        // A three-button notice does not show the two-button holder.
        Assert.False(Shown("2ButtonsHolder"));
        Do("click Notice2", "click Notice0", "click Notice1");
        // Clicks in the order 2, 0, 1 are recorded in that order, so each button runs only its own
        // action and the notice stays open between clicks.
        Assert.Equal(new[] { 2, 0, 1 }, clicked);
        Assert.Equal("B2", PlayerCommands.FindButton("Notice2").GetComponentInChildren<Text>().text);
        // buttonType picks the sprite: type 0 gets the blue sprite and type 2 the red one.
        Assert.Same(notices.blueButtonSprite, PlayerCommands.FindButton("Notice0").GetComponent<Image>().sprite);
        Assert.Same(notices.redButtonSprite, PlayerCommands.FindButton("Notice2").GetComponent<Image>().sprite);
        notices.Create(NotificationType.no_buttons, "Wait");
        // A no-button notice leaves no Notice0 button to find.
        Assert.Null(PlayerCommands.FindButton("Notice0"));
        notices.HideNotification();
        Assert.Equal("Close", StateOf("Notice"));
        // HideNotification starts the Close animation, and the notice is gone 0.32 s later.
        Do("wait 0.32");
        Assert.Null(Notice);
    }

    /// <summary>
    /// Joins the names of the active pose objects with commas, so exactly one active pose gives
    /// just its name and none gives an empty string.
    /// </summary>
    private static string Pose(Dictionary<string, GameObject> poses)
    {
        return string.Join(",", poses.Where(p => p.Value.activeSelf).Select(p => p.Key));
    }

    /// <summary>
    /// Creates one GameObject per name and stores it in the character's public field prefix plus
    /// name, for example octopus plus Happy. GetField sees only public fields, so a missing or
    /// private field fails here.
    /// </summary>
    private static Dictionary<string, GameObject> Poses(Character character, string prefix, params string[] names)
    {
        Dictionary<string, GameObject> poses = new Dictionary<string, GameObject>();
        foreach (string name in names)
        {
            poses[name] = new GameObject(name);
            character.GetType().GetField(prefix + name).SetValue(character, poses[name]);
        }
        return poses;
    }

    [Theory]
    [InlineData(typeof(OctopusCharacter), "octopus")]
    [InlineData(typeof(SharkCharacter), "shark")]
    [InlineData(typeof(StingaryCharacter), "stingary")]
    public void Job18_ACharacterShowsItsPoseAndReturnsToAngryAfterAShock(Type type, string prefix)
    {
        Open("game");
        Character character = (Character)new GameObject("Character").AddComponent(type);
        Dictionary<string, GameObject> poses = Poses(character, prefix, "Happy", "Shocked", "Angry");
        character.PlayHappy();
        Assert.Equal("Happy", Pose(poses));
        // A shock holds against a later PlayHappy and gives way to Angry, not Happy, by 0.52 s;
        // once gameEnded is set, PlayHappy changes nothing.
        character.PlayShock();
        character.PlayHappy();
        Assert.Equal("Shocked", Pose(poses));
        Do("wait 0.52");
        Assert.Equal("Angry", Pose(poses));
        character.gameEnded = true;
        character.PlayHappy();
        Assert.Equal("Angry", Pose(poses));
    }

    [Fact]
    public void Job18_TheMermaidShowsHappyAndSad()
    {
        Open("game");
        Character mermaid = new GameObject("Mermaid").AddComponent<MermaidCharacter>();
        // The mermaid's pose fields take no prefix, so the names are the field names themselves.
        Dictionary<string, GameObject> poses = Poses(mermaid, "", "happyMermaid", "sadMermaid");
        mermaid.PlaySad();
        Assert.Equal("sadMermaid", Pose(poses));
        mermaid.PlayHappy();
        Assert.Equal("happyMermaid", Pose(poses));
    }

    [Fact]
    public void Job19_TheOverlayLoadsItsSceneAndRemovesItselfAfterwards()
    {
        Open("game");
        // The overlay loads main between 0.46 and 0.56 s, stays shown after the load and is
        // removed by 1.58 s.
        new GameObject("Overlay", typeof(LoadingCanvas)).GetComponent<LoadingCanvas>().Initialize(1, 0.5f, 1f);
        Do("wait 0.46");
        Assert.Equal("game", EngineHost.SceneName);
        Do("wait 0.1");
        Assert.Equal("main", EngineHost.SceneName);
        Assert.True(Shown("Overlay"));
        Do("wait 1.02");
        Assert.Null(Find("Overlay"));
    }

    [Fact]
    public void Job20_CachedStatesAreTheInitialVerticesThroughTheStateMatrix()
    {
        GAFBakedMovieClip baked = new GameObject("Baked").AddComponent<GAFBakedMovieClip>();
        GAFMovieClip clip = new GameObject("Clip").AddComponent<GAFMovieClip>();
        GAFObject obj = new GAFObject(new GAFObjectImpl { initialVertices = new[] { new Vector3(1f, 1f, 0f), new Vector3(-1f, 0f, 0f) } });
        obj.impl.serializedProperties.offset = new Vector2(0.25f, 0.5f);
        Dictionary<uint, IGAFObject> objects = new Dictionary<uint, IGAFObject> { { 7, obj } };
        baked.settings.cacheStates = true;
        baked.settings.scale = 2f;
        baked.settings.pivotOffset = new Vector2(1f, 0f);
        GAFObjectStateData[] states = { new GAFObjectStateData { id = 7, a = 2f, b = 0.5f, c = 0f, d = 3f, localPosition = new Vector2(100f, 50f) } };
        baked.ApplyStates(states, objects);
        // The two vertices differ by (2, 1) before and (4, 4) after. That fits x' = a·x + c·y, y'
        // = b·x + d·y with a = 2, b = 0.5, c = 0, d = 3, which maps (1, 1) to (2, 3.5) and (-1, 0)
        // to (-2, -0.5). The baked clip adds a shift of (3.25, -0.5) on top.
        Assert.Equal(new Vector3(5.25f, 3f, 0f), states[0].vertices[0]);
        Assert.Equal(new Vector3(1.25f, -1f, 0f), states[0].vertices[1]);
        // Applying states on the baked clip leaves a baked objects manager on its GameObject.
        Assert.NotNull(baked.GetComponent<GAF.Objects.GAFBakedObjectsManager>());
        clip.settings.cacheStates = true;
        clip.ApplyStates(states, objects);
        // The plain clip gives (2, 3.5), the same map of (1, 1) with no shift, and replaces the
        // vertices the baked clip cached.
        Assert.Equal(new Vector3(2f, 3.5f, 0f), states[0].vertices[0]);
        clip.settings.cacheStates = false;
        clip.ApplyStates(states, objects);
        // With caching off, the state keeps no vertices at all.
        Assert.Null(states[0].vertices);
    }

    [Fact]
    public void Job21_DemoScenesReturnToMainOnAClickAndMusicVolumeScales()
    {
        // Both scenes are built by registered factories under ids 10 and 11, each with one
        // controller.
        EngineHost.RegisterScene("Main", 10, () => new GameObject("Controller", typeof(GAFSceneController)));
        EngineHost.RegisterScene("Demo", 11, () => new GameObject("Controller", typeof(GAFSceneController)));
        Open("Main");
        // A click in Main stays in Main, while the same click in Demo returns to Main.
        Do("press 0 0", "release 0 0");
        Assert.Equal("Main", EngineHost.SceneName);
        Find("Controller").GetComponent<GAFSceneController>().RunDemoScene("Demo");
        Do("wait 0.02");
        Assert.Equal("Demo", EngineHost.SceneName);
        Do("press 0 0", "release 0 0");
        Assert.Equal("Main", EngineHost.SceneName);
        // A level of 0.5 gives a source volume of 0.4, so the volume is 0.8 × the level, checked
        // to four decimals.
        BackgroundMusic.instance.SetVolumeLevel(0.5f);
        Assert.Equal(0.4f, BackgroundMusic.instance.GetComponent<AudioSource>().volume, 4);
    }
}
