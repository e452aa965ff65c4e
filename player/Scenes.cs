// The scenes that the Unity editor would hold, built in code with the real components of src/:
// "menu" (build index 0), "main" (1, the aquarium) and "game" (2, empty: the match-3 level is not
// among these files), and the music prefab that BackgroundMusic loads from Resources. Art is
// missing: sprites are blank placeholders.
using System;
using System.Collections.Generic;
using BansheeGz.BGSpline.Components;
using BansheeGz.BGSpline.Curve;
using ItemsHolderNamespace;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public const int FishCount = 12;
    public const int DecorationCount = 18;
    public const int PathCount = 3;

    public static void Register()
    {
        Resources.Register("Sounds/BackgroundMusic", EngineHost.Asset(() =>
        {
            GameObject music = new GameObject("BackgroundMusic", typeof(BackgroundMusic), typeof(Animator), typeof(AudioSource));
            music.GetComponent<AudioSource>().volume = 0.8f;
            return music;
        }));
        EngineHost.RegisterScene("menu", 0, BuildMenu);
        EngineHost.RegisterScene("main", 1, BuildMain);
        EngineHost.RegisterScene("game", 2, () => { });
    }

    private static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    private static Button MakeButton(string name, Transform parent, UnityAction onClick)
    {
        Button button = Make(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    private static Text MakeText(string name, Transform parent)
    {
        return Make(name, parent, typeof(Text)).GetComponent<Text>();
    }

    private static GameObject MakeInactive(string name, Transform parent, params Type[] components)
    {
        GameObject go = Make(name, parent, components);
        go.SetActive(false);
        return go;
    }

    private static void BuildMenu()
    {
        LoadMenu menu = Make("LoadMenu", null, typeof(LoadMenu)).GetComponent<LoadMenu>();
        menu.loadingMinDelay = 2f;
        menu.mainCanvas = Make("MainCanvas", null);
        MakeButton("Play", menu.mainCanvas.transform, menu.StartGame);
        menu.backgroundCanvas = Make("BackgroundCanvas", null, typeof(Image));
        menu.loadingCanvas = MakeInactive("LoadingCanvas", null, typeof(Image));
    }

    private static void BuildMain()
    {
        Camera camera = Make("Main Camera", null, typeof(Camera)).GetComponent<Camera>();
        camera.orthographicSize = 5f;
        camera.transform.position = new Vector3(0f, 0f, -10f);

        GameObject canvasObject = Make("Canvas", null, typeof(AquariumCanvas), typeof(AquariumCanvasEvents));
        Transform canvasRoot = canvasObject.transform;
        AquariumCanvas canvas = canvasObject.GetComponent<AquariumCanvas>();
        AquariumCanvasEvents events = canvasObject.GetComponent<AquariumCanvasEvents>();
        canvas.canvasEvents = events;
        events.ac = canvas;

        MatchGameController match = Make("MatchGameController", null, typeof(MatchGameController)).GetComponent<MatchGameController>();
        IAPManager iap = Make("IAPManager", null, typeof(IAPManager)).GetComponent<IAPManager>();
        iap.coins_products = new[]
        {
            new IAPManager.CoinsProduct { productID = "coins_500", coinsAmount = 500 },
            new IAPManager.CoinsProduct { productID = "coins_1500", coinsAmount = 1500 },
            new IAPManager.CoinsProduct { productID = "coins_5000", coinsAmount = 5000 }
        };

        canvas.statsGroup = Make("Stats", canvasRoot);
        GameObject coins = Make("Coins", canvas.statsGroup.transform, typeof(Text), typeof(CoinsCounter));
        coins.GetComponent<CoinsCounter>().coinsText = coins.GetComponent<Text>();
        canvas.matchLevelText = MakeText("MatchLevel", canvas.statsGroup.transform);
        Transform hearts = MakeButton("Hearts", canvas.statsGroup.transform, events.HeartsButton).transform;
        canvas.livesText = MakeText("Lives", hearts);
        canvas.leftTimeText = MakeText("NextLifeIn", hearts);
        canvas.leftTimeText.gameObject.SetActive(false);

        canvas.controllsGroup = Make("Controls", canvasRoot);
        Transform controls = canvas.controllsGroup.transform;
        MakeButton("Shop", controls, events.OpenShopMenu);
        MakeButton("Donation", controls, events.OpenDonationMenu);
        MakeButton("PlayMatch", controls, match.StartGame);
        canvas.feedButon = MakeButton("Feed", controls, null);
        canvas.feedButon.gameObject.SetActive(false);
        MakeButton("Settings", controls, events.ToggleSettingsMenu);
        canvas.settingsButtonAnim = Make("SettingsMenu", controls, typeof(Animator)).GetComponent<Animator>();
        Transform settings = canvas.settingsButtonAnim.transform;
        canvas.musicButton = MakeButton("Music", settings, events.ToggleMusic).GetComponent<Image>();
        MakeButton("Rate", settings, () => canvas.OpenURL("https://example.com/aquarium"));
        MakeButton("Quit", settings, events.CloseApplication);
        canvas.curosor1 = Make("TutorialCursor1", controls, typeof(Image));
        canvas.curosor2 = Make("TutorialCursor2", controls, typeof(Image));
        canvas.curosor3 = Make("TutorialCursor3", controls, typeof(Image));

        canvas.itemDialog = MakeInactive("ItemDialog", canvasRoot);
        MakeButton("Sell", canvas.itemDialog.transform, events.SellItem);

        BuildShop(canvas, events);
        BuildDonation(canvas, events, iap);
        BuildNotifications();
        BuildAquarium(canvas);
    }

    private static void BuildShop(AquariumCanvas canvas, AquariumCanvasEvents events)
    {
        GameObject shop = MakeInactive("ShopPanel", canvas.transform, typeof(Animator), typeof(ShopMenu));
        canvas.shopRect = shop.GetComponent<Animator>();
        canvas.shopRect.AddEvent("hide", "OnClose", 0.3f);
        ShopMenu menu = shop.GetComponent<ShopMenu>();
        MakeButton("CloseShop", shop.transform, events.CloseShopMenu);
        menu.frontTabIcon = new Sprite();
        menu.backTabIcon = new Sprite();
        menu.backTabsHolder = Make("BackTabs", shop.transform).transform;
        menu.frontTabsHolder = Make("FrontTabs", shop.transform).transform;
        string[] sectionNames = { "FishSection", "ArtefactsSection", "PlantsSection", "AquariumsSection" };
        int[] sectionSizes = { FishCount, 14, DecorationCount - 14, 0 };
        menu.sections = new GameObject[4];
        menu.sectionsHolders = new Transform[4];
        menu.tabsButtons = new Transform[4];
        List<ItemSection> store = new List<ItemSection>();
        int uid = 0;
        for (int s = 0; s < 4; s++)
        {
            int tab = s;
            menu.tabsButtons[s] = MakeButton("Tab" + s, s == 0 ? menu.frontTabsHolder : menu.backTabsHolder, () => menu.SwitchShopTab(tab)).transform;
            menu.sections[s] = Make(sectionNames[s], shop.transform);
            menu.sections[s].SetActive(s == 0);
            menu.sectionsHolders[s] = menu.sections[s].transform;
            ItemSection section = new ItemSection { sectionName = sectionNames[s], items = new List<Item>() };
            for (int i = 0; i < sectionSizes[s]; i++, uid++)
            {
                section.items.Add(new Item { name = (s == 0 ? "Fish " : "Decoration ") + uid, price = s == 0 ? 50 + 10 * i : 30 + 5 * i });
                UIItem item = MakeButton("Item" + uid, menu.sections[s].transform, null).gameObject.AddComponent<UIItem>();
                item.id = i;
                item.UID = uid;
                item.btn = item.GetComponent<Button>();
                item.btn.onClick.AddListener(item.OnButtonClick);
                item.backgroundImage = item.GetComponent<Image>();
                item.iconImage = item.backgroundImage;
                item.priceText = MakeText("Price", item.transform);
            }
            if (sectionSizes[s] > 0)
            {
                store.Add(section);
            }
        }
        Make("ItemsHolder", null, typeof(ItemsHolder)).GetComponent<ItemsHolder>().existingItems = new ItemsStore { sections = store };
    }

    private static void BuildDonation(AquariumCanvas canvas, AquariumCanvasEvents events, IAPManager iap)
    {
        GameObject donation = MakeInactive("DonationPanel", canvas.transform, typeof(Animator), typeof(DonationMenu));
        canvas.donationRect = donation.GetComponent<Animator>();
        canvas.donationRect.AddEvent("hide", "OnClose", 0.3f);
        for (int i = 0; i < iap.coins_products.Length; i++)
        {
            int pack = i;
            MakeButton("Pack" + i, donation.transform, () => events.BuyProuctByID(pack));
        }
        MakeButton("NoAds", donation.transform, iap.BuyNoAds);
        MakeButton("Restore", donation.transform, iap.RestorePurchases);
        MakeButton("VideoCoins", donation.transform, iap.GetCoinsVideoReward);
        MakeButton("CloseDonation", donation.transform, events.CloseDonationMenu);
    }

    private static void BuildNotifications()
    {
        UINotificationManager notices = Make("Notifications", null, typeof(UINotificationManager)).GetComponent<UINotificationManager>();
        notices.notification = MakeInactive("Notice", notices.transform, typeof(Animator), typeof(NotificationAnimationEventCallback));
        notices.notificationAnimator = notices.notification.GetComponent<Animator>();
        notices.notificationAnimator.AddEvent("Close", "CloseNotififcationWindow", 0.3f);
        notices.notificationText = MakeText("Message", notices.notification.transform);
        notices.blueButtonSprite = new Sprite();
        notices.redButtonSprite = new Sprite();
        Button[][] layouts = new Button[3][];
        Transform[] holders = new Transform[3];
        for (int n = 0; n < 3; n++)
        {
            holders[n] = MakeInactive((n + 1) + "ButtonsHolder", notices.notification.transform).transform;
            layouts[n] = new Button[n + 1];
            for (int i = 0; i <= n; i++)
            {
                layouts[n][i] = MakeButton("Notice" + i, holders[n], null);
                MakeText("Label", layouts[n][i].transform);
            }
        }
        notices.oneTypeButtonHolder = holders[0];
        notices.oneTypeButtons = layouts[0];
        notices.secondTypeButtonsHolder = holders[1];
        notices.secondTypeButtons = layouts[1];
        notices.thirdTypeButtonsHolder = holders[2];
        notices.thirdTypeButtons = layouts[2];
    }

    private static void BuildAquarium(AquariumCanvas canvas)
    {
        DragManager drag = Make("DragManager", null, typeof(DragManager)).GetComponent<DragManager>();
        drag.perspective = new Perspective { zAtZeroHeight = 5f, zPerUnitHeight = 0.5f };
        drag.holders = new[] { Make("Artefacts", drag.transform).transform, Make("Plants", drag.transform).transform };
        drag.decorations = new DragableItem[DecorationCount];
        for (int i = 0; i < DecorationCount; i++)
        {
            ushort uid = (ushort)(FishCount + i);
            drag.decorations[i] = EngineHost.Asset(() => new GameObject("Decoration" + uid, typeof(Image), typeof(DragableItem))).GetComponent<DragableItem>();
            drag.decorations[i].shopUID = uid;
        }

        FishManager fishes = Make("FishManager", null, typeof(FishManager)).GetComponent<FishManager>();
        fishes.dragManager = drag;
        fishes.fishesHolder = Make("Fishes", fishes.transform).transform;
        fishes._fishes = new Transform[FishCount];
        for (int i = 0; i < FishCount; i++)
        {
            ushort uid = (ushort)i;
            fishes._fishes[i] = EngineHost.Asset(() =>
            {
                GameObject fish = new GameObject("Fish" + uid, typeof(DragableItem));
                fish.GetComponent<DragableItem>().shopUID = uid;
                Make("Front", fish.transform, typeof(Image)).SetActive(false);
                Make("Side", fish.transform, typeof(Image));
                return fish.transform;
            });
        }
        fishes.paths = new FishPath[PathCount];
        for (int p = 0; p < PathCount; p++)
        {
            GameObject path = MakeInactive("Path" + p, fishes.transform, typeof(BGCurve), typeof(BGCcCursorChangeLinear), typeof(BGCcCursorObjectTranslate), typeof(BGCcCursorObjectRotate), typeof(BGCcCursorObjectScale), typeof(FishPath));
            BGCurve curve = path.GetComponent<BGCurve>();
            float height = 2.5f - 2f * p;
            Vector3[] corners = { new Vector3(-6f, height, 0f), new Vector3(6f, height, 0f), new Vector3(6f, height - 1f, 0f), new Vector3(-6f, height - 1f, 0f) };
            for (int i = 0; i < corners.Length; i++)
            {
                BGCurvePoint point = curve.AddPoint(corners[i]);
                point.SetField("speed", 1.5f + 0.5f * p);
                point.SetField("sideState", i % 2 == 0);
            }
            fishes.paths[p] = path.GetComponent<FishPath>();
        }

        AquariumActionManager actions = Make("AquariumActionManager", null, typeof(AquariumActionManager)).GetComponent<AquariumActionManager>();
        actions.feedingAnimation = MakeInactive("FeedingAnimation", actions.transform, typeof(Image));
        actions.feedAnimationDuration = 2f;
        canvas.feedButon.onClick.AddListener(actions.Feed);
        actions._heart = EngineHost.Asset(() =>
        {
            GameObject heart = new GameObject("Heart", typeof(Image), typeof(ParticleSystem), typeof(HeartParticle));
            ParticleSystem.MainModule main = heart.GetComponent<ParticleSystem>().main;
            main.duration = 1.5f;
            heart.GetComponent<HeartParticle>().particleSys = heart.GetComponent<ParticleSystem>();
            return heart.transform;
        });
        actions.scratchGroup = MakeInactive("ScratchGroup", actions.transform);
        actions.eraseProgress = Make("Dirt", actions.scratchGroup.transform, typeof(Image), typeof(EraseProgress)).GetComponent<EraseProgress>();
        actions.eraseProgress.brushRadius = 1.5f;
        actions.sponge = MakeInactive("Sponge", actions.transform, typeof(Image), typeof(Animator)).transform;
        actions.spongeAnimator = actions.sponge.GetComponent<Animator>();
    }
}
