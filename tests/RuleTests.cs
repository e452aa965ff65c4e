/*
 * These tests check the game's rules, branches and error paths through the SceneTest helpers
 * rather than by calling game logic directly. Each test saves its starting state as PlayerPrefs
 * strings, opens a scene and runs one frame, then drives the game with player commands; every
 * command must report success or the test fails. Results are read back from visible UI text
 * (notice message, coin count, labels), saved prefs and the managers' public state.
 */
using System.Collections.Generic;
using AppodealAds.Unity.Api;
using ItemsHolderNamespace;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : SceneTest
{
    /// <summary>
    /// Builds a section of size blank items, so the flat numbering can be tested without real item
    /// data; a size of 0 gives an empty section.
    /// </summary>
    private static ItemSection Section(int size)
    {
        ItemSection section = new ItemSection { items = new List<Item>() };
        for (int i = 0; i < size; i++)
        {
            section.items.Add(new Item());
        }
        return section;
    }

    [Fact]
    public void TheStoreWalksFlatUidsAcrossSectionsOfDifferentSizesAndRefusesOutOfRange()
    {
        // Sections of 3, 0 and 4 items give flat uids 0–2 in section 0 and 3–6 in section 2; the
        // empty middle section takes no uids.
        ItemsStore store = new ItemsStore { sections = new List<ItemSection> { Section(3), Section(0), Section(4) } };
        Assert.Equal(7, store.itemsCount);
        Assert.Same(store.sections[0].items[2], store[(ushort)2]);
        Assert.Same(store.sections[2].items[0], store[(ushort)3]);
        // Uid 5 minus the 3 uids of section 0 gives local uid 2 in section 2.
        Assert.Equal(2, store.GetItemSection(5));
        Assert.Equal(2, store.GetLocalItemUID(5));
        // Uid 7 equals the item count, one past the end, so the indexer yields null and prints the
        // bounds message that Log captures.
        Assert.Contains("INDEX OUT OF BOUNDS", Log(() => Assert.Null(store[(ushort)7])));
    }

    [Fact]
    public void TooFewCoinsShowsANoticeAndBuysNothing()
    {
        // A money pref of 40 is not enough for Item0, so the purchase stops at the notice and no
        // fish is placed on path 0.
        Open("main", "money", "40");
        Do("click Shop", "click Item0");
        Assert.StartsWith("Not enough money", Notice);
        Do("click Notice0");
        Assert.Equal(40, Coins);
        Assert.Null(FishManager.instance.paths[0].target);
    }

    [Fact]
    public void AFullTankShowsANoticeAndTakesNothing()
    {
        // With three fish saved, the tank is already full, so buying a fourth keeps the coins and
        // leaves fish_3 as "null".
        Open("main", "money", "1000", "fish_0", "0", "fish_1", "1", "fish_2", "2");
        Do("click Shop", "click Item4", "click Notice0");
        Assert.Equal("You can not buy more fishes!", Notice);
        Assert.Equal(1000, Coins);
        Assert.Equal("null", PlayerPrefs.GetString("fish_3"));
        Assert.Null(Find("Fish4(Clone)"));
    }

    [Fact]
    public void AShopOfTwentyOrFewerItemsStillGetsItsPrices()
    {
        Open("main");
        // Removes the sections at indexes 1 and 2, leaving only the first section, so the shop
        // opens with fewer items.
        ItemsHolder.instance.existingItems.sections.RemoveRange(1, 2);
        Do("click Shop");
        Assert.Equal("50", TextOf("Price"));
    }

    [Fact]
    public void CancellingASaleKeepsTheItemAndSellingAFishFreesItsPath()
    {
        Open("main", "fish_0", "1");
        Transform fish = FishManager.instance.paths[0].target;
        DragManager.instance.SelectTransform(fish);
        // Notice1 cancels the sale: coins stay at the default 100 and the fish still exists.
        Do("click Sell", "click Notice1");
        Assert.Equal(100, Coins);
        Assert.True(fish);
        Assert.False(Shown("ItemDialog"));
        DragManager.instance.SelectTransform(fish);
        Do("click Sell", "click Notice0");
        Assert.Equal(130, Coins);
        // Unity's bool conversion is false once the object is destroyed; selling adds 30 coins and
        // frees path 0.
        Assert.False(fish);
        Assert.Equal(0, FishManager.instance.FindFishHolderIndex());
        Assert.Equal("null", PlayerPrefs.GetString("fish_0"));
    }

    [Fact]
    public void APressedFishIsSelectedButKeepsToItsPath()
    {
        Open("main", "fish_0", "2");
        Transform fish = FishManager.instance.paths[0].target;
        // Invariant culture keeps the decimal point a dot, so the press coordinates parse the same
        // in every locale.
        Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "press {0} {1}", fish.position.x, fish.position.y), "drag 0 -4");
        Assert.Equal(2, DragManager.instance.currentItem.shopUID);
        // The drag toward y −4 leaves the fish between 1.5 and 2.5, so selecting it did not pull
        // it off its path.
        Assert.InRange(fish.position.y, 1.5f, 2.5f);
    }

    [Fact]
    public void NothingIsSelectedOrMovedWhileDraggingIsBlocked()
    {
        // The saved decoration sits at (1, −2), where the press lands; blocking drags must stop
        // both selection and movement.
        Open("main", "item_0", "14|1.0|-2.0");
        DragManager.instance.dragIsAllowed = false;
        Do("press 1 -2", "drag 3 1");
        Assert.False(Shown("ItemDialog"));
        Assert.Equal(1f, Find("Decoration14(Clone)").transform.position.x, 3);
    }

    [Theory]
    [InlineData(11 * 60, false)]
    [InlineData(12 * 60 + 1, true)]
    public void TheFeedButtonShowsTwelveHoursAfterTheLastFeed(double minutesAgo, bool shown)
    {
        // Ago gives a local time string; 11 hours ago keeps the button hidden, and 12 hours and 1
        // minute ago shows it.
        Open("main", "lastFeed", Ago(minutesAgo));
        Assert.Equal(shown, Shown("Feed"));
    }

    [Fact]
    public void LivesRefillStopsAtTheCapAcrossManyPeriods()
    {
        // Two hundred minutes is enough time to refill more than four lives, but the count stops
        // at 5 and no countdown coroutine keeps running.
        Open("main", "lives", "1", "lastLifeGet", Ago(200));
        Assert.Equal("5", TextOf("Lives"));
        Assert.Null(MatchGameController.instance.leftTimeCoroutine);
    }

    [Fact]
    public void WithNoLivesPlayOffersAnAdInstead()
    {
        Open("main", "lives", "0");
        Do("click PlayMatch");
        Assert.Equal("main", EngineHost.SceneName);
        Assert.Equal("You don't have enough lives, but you can get one by watching an ad!", Notice);
        // The wait lets the first notice close before the ad offer opens.
        Do("click Notice1", "wait 0.32");
        Assert.Equal("Do you want to get +1 life for watching ad?", Notice);
    }

    [Fact]
    public void PlayingFromLevelHundredWrapsToLevelOne()
    {
        // Level 100 wraps to 1, and the new level is also saved.
        Open("main", "matchLevelID", "100");
        Do("click PlayMatch");
        Assert.Equal(1, Game.currentLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("matchLevelID"));
    }

    [Fact]
    public void FailedVideosShowTheErrorAndGrantNothing()
    {
        // The last life was gained one minute ago, so no refill adds lives before the failed ad.
        Open("main", "lives", "3", "lastLifeGet", Ago(1));
        Appodeal.FailNextShow();
        Do("click Hearts", "click Notice1");
        Assert.Equal("An error arised while watching ad. Try one more time.", Notice);
        Assert.Equal(3, MatchGameController.lives);
        Appodeal.FailNextShow();
        Do("click Notice0", "click Donation", "click VideoCoins");
        Assert.Equal("An error arised while watching ad. Try one more time.", Notice);
        Assert.Equal(100, Coins);
    }

    [Fact]
    public void AStoreThatIsNotReadyShowsTheBuyingFailedNotice()
    {
        Open("main");
        // Clearing the static store controller makes the shop treat the store as not ready.
        ResetStore();
        Do("click Donation", "click Pack0");
        Assert.Equal("Buying product failed. Try to restart the app.", Notice);
        Assert.Equal(100, Coins);
    }

    [Fact]
    public void BuyingNoAdsStopsTheBannerAndInterstitials()
    {
        Open("main");
        BillingStandIn.SetPaying(true);
        Do("click Donation", "click NoAds");
        Assert.Equal(1, PlayerPrefs.GetInt("no_ads"));
        Assert.Equal("Congratiulations! You purchased NO-ADS! Enjoy your game!", Notice);
        // Only prints from the 11-second wait are captured; no banner may be shown in that time.
        string log = Log(() => Do("wait 11"));
        AdsManager.instance.ShowInterstitial();
        Assert.DoesNotContain("BANNER", log);
        Assert.Equal(0f, AdsManager.instance.lastInterstitialTime);
    }

    [Fact]
    public void AFinishedTutorialShowsNoCursorAtAnyStep()
    {
        Open("main", "tutorial_aquarium", "1");
        Do("click Shop", "click Item0");
        Assert.False(Shown("TutorialCursor2"));
        Do("click Notice0");
        Assert.False(Shown("TutorialCursor3"));
        Assert.Equal(-1, AquariumCanvas.instance.currentTutorialState);
    }

    [Fact]
    public void TheOverlayGoesAtOnceWhenAnotherSceneLoads()
    {
        Open("game");
        // The overlay is created in the game scene and must be gone once the menu scene loads.
        new GameObject("Overlay", typeof(LoadingCanvas)).GetComponent<LoadingCanvas>().Initialize(1, 0.5f, 1f);
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("menu");
        Do("wait 0.02");
        Assert.Equal("menu", EngineHost.SceneName);
        Assert.Null(Find("Overlay"));
    }
}
