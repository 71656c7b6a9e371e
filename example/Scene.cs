// The host's scene: the game's objects built in code with the real classes (blank art), the assets
// the code loads by name, and input as a player gives it. The example and the tests share it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// The UI camera's mask 1 &lt;&lt; 5 = 32 sees only this layer; panels, buttons and effects are
    /// put on it.
    /// </summary>
    public const int UILayer = 5;
    /// <summary>
    /// Chapter cameras use mask 1 &lt;&lt; 8 = 256, so they see rooms and not the UI.
    /// </summary>
    public const int ChapterLayer = 8;

    /// <summary>
    /// Each name is registered as a chapter prefab in Assets, and EscapeGameController gets a copy
    /// of this array.
    /// </summary>
    public static readonly string[] Chapters = { "Chapter01", "Chapter02", "Chapter03", "Chapter04", "Chapter05", "Chapter06", "Chapter07", "Chapter08", "Chapter09", "Chapter10", "Chapter11", "Chapter12" };

    /// <summary>
    /// Each is registered as "GamePrefabs/" + name; Roots later finds their live copies as name +
    /// "(Clone)".
    /// </summary>
    static readonly string[] Dialogs = { "MessageDialog", "MessageGiftDialog", "MovieDialog" };

    /// <summary>
    /// Parentless objects made outside Prefab; Roots searches them and Objects fills their null
    /// fields, and Build clears the list for a fresh scene.
    /// </summary>
    static List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// One show animation shared by every panel and dialog through Back.
    /// </summary>
    static PanelAnimation show;
    static Camera ui;
    /// <summary>
    /// Parent of every panel made by Panel, set while Gui builds the GUIGroup.
    /// </summary>
    static Transform guiRoot;
    static Debuger debug;
    /// <summary>
    /// True while Prefab builds, so Obj keeps prefab objects out of roots.
    /// </summary>
    static bool prefab;

    // A fresh scene: engine reset, assets registered, objects loaded (awake once all are built), and
    // two frames run (GameController.Start shows the title, the panels start).
    public static void ShowDebuger()
    {
        // Objects leaves the Debuger root inactive; activating it also activates the debug windows
        // built under it.
        debug.gameObject.SetActive(true);
    }

    public static void Build()
    {
        // Reset comes first so that a second Build, as tests may do, starts from an empty engine.
        Host.Reset();
        // tk2d's UI manager keeps the UI time each frame.
        tk2dUITime.Init();
        // Host calls this each frame, keeping tk2d's UI time current.
        Host.EachFrame = tk2dUITime.Update;
        roots.Clear();
        // Created before Assets and Objects, because Back hands it to every panel and dialog built
        // in both.
        show = ScriptableObject.CreateInstance<PanelAnimation>();
        show.Foreground = new PanelAnimationParameters();
        // Assets are registered before Objects are loaded, so code that loads by name during awake
        // finds them.
        Assets();
        Host.Load(Objects);
        // 2/30 of a second, two frames at 30 frames per second.
        Host.Run(2f / 30f);
    }

    static void Objects()
    {
        GameObject manager = Obj("GameManager", null);
        GameManager gm = manager.AddComponent<GameManager>();
        ui = gm.UICamera = Add<Camera>("UICamera", manager.transform, 0, 0, -500);
        // An orthographic half-height of 480 makes the view 960 world units tall.
        ui.orthographicSize = 480;
        ui.cullingMask = 1 << UILayer;
        // CameraOf picks the highest-depth camera that sees a layer, so depth 1 places this camera
        // ahead of any default-depth camera on UILayer.
        ui.depth = 1;
        ServiceManager service = gm.ServiceManager = Add<ServiceManager>("ServiceManager", manager.transform);
        SoundManager sound = gm.SoundManager = Add<SoundManager>("SoundManager", manager.transform);
        sound.BGMPlayer = Add<AudioSource>("BGM", sound.transform);
        sound.SEPlayer = Add<AudioSource>("SE", sound.transform);
        sound.LoopSEPlayer = Add<AudioSource>("LoopSE", sound.transform);
        List<AudioClip> clips = new List<AudioClip>();
        foreach (string name in Enum.GetNames(typeof(Sounds)))
        {
            // None gets no clip; the rest keep the order Enum.GetNames gives, which is the enum's
            // value order.
            if (name != "None")
            {
                clips.Add(Clip(name));
            }
        }
        sound.SEList = clips.ToArray();
        Gui();
        GameObject game = Obj("GameController", null);
        GameController controller = game.AddComponent<GameController>();
        controller.ShareImage = new Texture2D(1, 1);
        controller.intervalHealer = game.AddComponent<IntervalHealer>();
        controller.stageController = Add<StageController>("StageController", game.transform);
        EscapeGameController escape = Add<EscapeGameController>("EscapeGameController", null);
        escape.ChapterParent = Obj("ChapterParent", escape.transform).transform;
        // Cloned so the controller's array and the public Chapters are separate arrays.
        escape.Chapters = (string[])Chapters.Clone();
        SmallGames(escape);
        CameraView(escape);
        ItemController items = Add<ItemController>("ItemController", null);
        items.ItemAtlas = Add<tk2dSpriteCollectionData>("ItemAtlas", items.transform);
        MasterDates dates = Add<MasterDates>("MasterDates", null);
        dates.itemTable = ScriptableObject.CreateInstance<ItemTable>();
        // The one combinable item: FromA and FromB name the flashlight and the battery, and ToA
        // and ToB the same pair.
        dates.itemTable.Datas.Add(new ItemData { ID = "item_flashlight2", Localize = "item_flashlight2", FromA = "item_flashlight", FromB = "item_battery", ToA = "item_flashlight", ToB = "item_battery" });
        foreach (string id in new[] { "item_flashlight", "item_battery", "item_cat01", "item_cat02", "item_cat03", "item_bluelight", "item_redpaper", "item_piece" })
        {
            // Plain items whose ID doubles as their localization key.
            dates.itemTable.Datas.Add(new ItemData { ID = id, Localize = id });
        }
        dates.hintTable = ScriptableObject.CreateInstance<HintTable>();
        // Four hints: two for stage 0 priced 0 and 1, one for stage 1 priced 1, and one with stage
        // -1 priced 2.
        dates.hintTable.Datas.Add(new HintData { Key = "hint_s1_flashlight", Price = 0, Stage = 0 });
        dates.hintTable.Datas.Add(new HintData { Key = "hint_s1_door", Price = 1, Stage = 0 });
        dates.hintTable.Datas.Add(new HintData { Key = "hint_s2", Price = 1, Stage = 1 });
        dates.hintTable.Datas.Add(new HintData { Key = "hint_house", Price = 2, Stage = -1 });
        Add<PurchaseReceiver>("PurchaseReceiver", null).purchaseManager = Add<PurchaseManager>("PurchaseManager", null);
        Add<AchivementController>("AchivementController", null);
        Effects();
        Add<FacebookReceiver>("FacebookReceiver", null);
        Add<GooglePlusReceiver>("GooglePlusReceiver", null);
        Add<GameCenterReceiver>("GameCenterReceiver", null);
        Add<GCMReceiver>("GCMReceiver", null);
        Debuger debuger = Add<Debuger>("Debuger", null);
        debuger.Children.Add(service.gameObject);
        // Each window gets its own child object under Debuger and joins Debuger.Children along
        // with the service manager's object.
        foreach (Type window in new[] { typeof(FacebookDebeger), typeof(GooglePlusDebeger), typeof(GameCenterDebuger), typeof(GCMDebuger), typeof(InterfaceDebuger) })
        {
            debuger.Children.Add(Obj(window.Name, debuger.transform).AddComponent(window).gameObject);
        }
        // Passing true includes inactive objects; the single FacebookDebeger added above is index
        // 0.
        debuger.GetComponentsInChildren<FacebookDebeger>(true)[0].Panel = FacebookPanel();
        DebugPanels(debuger);
        // The developer's debug windows stay off unless asked for; ShopDebuger, which grants any
        // product (the full game too), is left out.
        (debug = debuger).gameObject.SetActive(false);
        // Filled last, once every root exists; fields already set above are not null and stay as
        // they are.
        foreach (GameObject root in roots)
        {
            Fill(root);
        }
    }

    static void Gui()
    {
        // Children made through Obj take their parent's layer, so setting it here puts the whole
        // GUI tree on UILayer.
        GUIGroup gui = Add<GUIGroup>("GUIGroup", null);
        gui.gameObject.layer = UILayer;
        Transform g = guiRoot = gui.transform;
        // At z -300 the fade sprite sits in front of every panel, whose z runs from -10 to -70.
        gui.FadeSprite = Sprite("Fade", g, null, 0, 0, -300);
        gui.FadeSprite.color = Color.black;
        gui.FadeTime = 1f;
        gui.TerrifyingRate = 10;

        // Not modal: the HUD has no full-screen collider, so taps outside its buttons reach what
        // lies below.
        HUDPanel hud = gui.HUD = Panel<HUDPanel>("HUD", 0, false);
        Transform t = hud.transform;
        hud.CoinIcon = Btn("Coin", t, -256, 430).transform;
        hud.CoinLabel = Text("CoinLabel", t, "x0", -256, 380);
        hud.GooglePlay = Btn("GooglePlay", t, -128, 430, "ShowAchivements");
        // Same position as GooglePlay; Pick takes the one nearest its camera, or "#N" chooses
        // between them.
        hud.GameCenter = Btn("GameCenter", t, -128, 430);
        hud.UntiyAdsX1 = Btn("UntiyAdsX1", t, 0, 430, "MovieAd");
        hud.UntiyAdsX2 = Btn("UntiyAdsX2", t, 128, 430, "MovieAd");
        Btn("Hint", t, 256, 430);
        // The Bag button's sprite is set to "btn_item", so Describe shows it as [Bag <btn_item>].
        hud.BagIcon = Btn("Bag", t, -265, -430).AddComponent<tk2dSprite>();
        hud.BagIcon.SetSprite("btn_item");
        Btn("Memo", t, -159, -430);
        hud.MapController = Obj("MapController", t);
        hud.MapIcon = Btn("Map", hud.MapController.transform, -53, -430).AddComponent<tk2dSprite>();
        Btn("Setting", t, 53, -430);
        Btn("GamePause", t, 159, -430);
        Btn("GameResult", t, 265, -430);

        StartupPanel start = gui.Startup = Panel<StartupPanel>("Startup", -10, true);
        t = start.transform;
        start.Alert = Obj("Alert", t);
        Text("Warning", start.Alert.transform, "This game is scary. Play with the sound on.", 0, 100);
        // The collider is widened to 640x960 so the whole alert screen acts as one button.
        Btn("Alert", start.Alert.transform, 0, 0, "CloseAlert").GetComponent<BoxCollider>().size = new Vector3(640, 960, 10);
        start.Opening = Obj("Opening", t);
        // The story text starts at y -700, well below the title content.
        start.Text = Text("Story", start.Opening.transform, "One night I woke up in a house I did not know...", 0, -700).gameObject;
        start.Content = Obj("Content", t);
        Transform c = start.Content.transform;
        Sprite("Title", c, "title", 0, 300);
        start.ContinueButton = Btn("GameStart", c, -80, 170);
        Btn("GameNew", c, 80, 170);
        Btn("Setting", c, -240, 90);
        Btn("Share", c, -80, 90);
        Btn("Review", c, 80, 90);
        start.GooglePlay = Btn("GooglePlay", c, 240, 90, "ShowAchivements");
        Btn("Edges", c, -240, 10);
        Btn("MoreGame", c, -80, 10);
        Btn("NewApps", c, 80, 10);
        start.Jusou2Button = Btn("jusou_link_2", c, 240, 10);
        Btn("nuko", c, -240, -70, "OpenUrl");
        Btn("treasure", c, -80, -70, "OpenUrl");
        // Same position as the title's GooglePlay button.
        start.GameCenter = Btn("GameCenter", c, 240, 90, "ShowAchivements");
        Promotions(c);

        SettingPanel set = gui.Setting = Panel<SettingPanel>("Setting", -30, true);
        t = set.transform;
        set.texture = new Texture2D(1, 1);
        // Each Off sprite sits at z -1, in front of its toggle button.
        set.OffSound = Sprite("OffSound", Btn("Sound", t, -240, 330).transform, "off", 0, 0, -1).gameObject;
        set.OffMusic = Sprite("OffMusic", Btn("Music", t, -80, 330).transform, "off", 0, 0, -1).gameObject;
        set.OffVibrate = Sprite("OffVibrate", Btn("Vibrate", t, 80, 330).transform, "off", 0, 0, -1).gameObject;
        // Not under a button and hidden from the start.
        set.OffMusic2 = Sprite("OffMusic2", t, "off", 160, 330, -1).gameObject;
        set.OffMusic2.SetActive(false);
        Btn("Close", t, 240, 330, "Hide");
        set.TitleButton = Btn("GoTitle", t, -240, 250);
        Btn("Share", t, -80, 250);
        Btn("Facebook", t, 80, 250);
        Btn("Twitter", t, 240, 250);
        Btn("Line", t, -240, -230);
        Btn("WhatsApp", t, -80, -230);

        t = (gui.Pause = Panel<PausePanel>("Pause", -30, true)).transform;
        Text("Label", t, "PAUSE", 0, 100);
        Btn("Resume", t, -80, 10, "Hide");
        ResultPanel result = gui.Result = Panel<ResultPanel>("Result", -30, true);
        t = result.transform;
        result.Score = Text("Score", t, "0", 0, 100);
        Btn("Retry", t, -240, 10);
        Btn("GoStartup", t, -80, 10);
        Btn("Ranking", t, 80, 10);
        Btn("MoreGame", t, 240, 10);

        HintPanel hint = gui.Hint = Panel<HintPanel>("Hint", -30, true);
        t = hint.transform;
        hint.HintParent = Obj("HintParent", t, 0, 170).transform;
        hint.DialogCamera = Add<Camera>("DialogCamera", t, 0, 0, -500);
        // A mask of 0 draws nothing, and CameraOf never picks this camera for any layer.
        hint.DialogCamera.cullingMask = 0;
        hint.NGUICamera = hint.DialogCamera.gameObject.AddComponent<UICamera>();
        hint.CoinLabel = Text("CoinLabel", t, "", -160, 250);
        hint.MovieButton = Btn("ShowMovie", t, -80, 330).AddComponent<tk2dSprite>();
        hint.MovieIcon = Sprite("MovieIcon", hint.MovieButton.transform, "movie", 0, 0, -1);
        hint.MovieLabel = Text("MovieLabel", t, "", 80, 330);
        Btn("ShowShop", t, -240, 330);
        Btn("Close", t, 240, 330, "Hide");
        // Built through Prefab, so the row is kept out of roots and its null fields are filled.
        hint.HintItemPrefab = Prefab(() =>
        {
            HintItem row = Add<HintItem>("HintItem", null);
            row.Title = Add<UILabel>("Title", row.transform);
            row.Price = Add<UILabel>("Price", row.transform, 200, 0);
            return row;
        });
        HintDetailPanel detail = hint.Detail = Panel<HintDetailPanel>("HintDetail", -40, true);
        // Panel placed it under guiRoot; here it moves under the hint panel, keeping the layer Obj
        // gave it.
        detail.transform.parent = t;
        detail.Title = Text("Title", detail.transform, "", 0, 250);
        detail.Content = Text("Content", detail.transform, "", 0, 100);
        Btn("Close", detail.transform, 80, -310, "Hide");

        gui.Shop = Panel<ShopPanel>("Shop", -60, true);
        gui.Shop.CoinLabel = Products(gui.Shop);
        gui.Shop2 = Panel<Shop2Panel>("Shop2", -60, true);
        gui.Shop2.CoinLabel = Products(gui.Shop2);
        Shop(gui);

        DetailPanel info = gui.Detail = Panel<DetailPanel>("Detail", -55, true);
        t = info.transform;
        info.Detail = Obj("Content", t).transform;
        info.Message = Text("Message", t, "", 0, -70);
        info.HideButton = Btn("Close", t, 240, -310, "Hide");
        info.UnlockButton = Btn("Unlock", t, -80, -230);
        // A child of the unlock button at z -1, so the message shows on top of it.
        info.UnlockMessage = Text("UnlockMessage", info.UnlockButton.transform, "", 0, 0, -1);
        ItemDetailPanel item = gui.ItemDetail = Panel<ItemDetailPanel>("ItemDetail", -40, true);
        item.Detail = Obj("Content", item.transform).transform;
        item.Title = Text("Title", item.transform, "", 0, 250);
        Btn("Close", item.transform, 240, -310, "Hide");
        GamePanel small = gui.Game = Panel<GamePanel>("Game", -40, true);
        t = small.transform;
        small.Detail = Obj("Content", t).transform;
        small.Message = Text("Message", t, "", 0, 330);
        small.UnlockButton = Btn("Unlock", t, -80, -230);
        small.UnlockMessage = Text("UnlockMessage", small.UnlockButton.transform, "", 0, 0, -1);
        Btn("Close", t, 240, -310, "Hide");

        TerrifyingPanel scare = gui.Terrifying = Panel<TerrifyingPanel>("Terrifying", -70, true);
        scare.MoveSpeed = 1.5f;
        // The shadow starts at x 700, right of every button, whose x runs from -265 to 265.
        scare.Shadow = Sprite("Shadow", scare.transform, "shadow", 700, 0).gameObject;

        TextPanel text = gui.Text = Panel<TextPanel>("Text", -20, false);
        // Active from the start, unlike every other panel that Panel leaves hidden.
        text.gameObject.SetActive(true);
        text.Title = Text("Title", text.transform, "", 0, -300);
        // At z 1 the sliced back sits behind the title at z 0.
        text.Back = Add<tk2dSlicedSprite>("Back", text.transform, 0, -300, 1);

        MemoPanel memo = gui.Memo = Panel<MemoPanel>("Memo", -30, true);
        t = memo.transform;
        memo.PenObject = Btn("Pen", t, -240, -310);
        // Pen and Eraser share one position; at most one is expected to be active at a time.
        memo.EraserObject = Btn("Eraser", t, -240, -310);
        Btn("Clear", t, -80, -310);
        Btn("Close", t, 240, -310, "Hide");
        memo.Memo = Add<MemoPaper>("Paper", t);
        memo.Memo.MemoCamera = ui;
        // The paper's bounds run from x -280 to 280 and y 380 down to -260.
        memo.Memo.LeftTop = Obj("LeftTop", t, -280, 380).transform;
        memo.Memo.RightBottom = Obj("RightBottom", t, 280, -260).transform;
        memo.Memo.LinePrefab = Prefab(() =>
        {
            GameObject line = Obj("Line", null);
            line.AddComponent<LineRenderer>();
            return line.AddComponent<LineRendererTest>();
        });

        MapPanel map = gui.Map = Panel<MapPanel>("Map", -30, true);
        map.Red = new Color(1f, 0f, 0f, 1f);
        map.Yellow = new Color(1f, 0.92f, 0.016f, 1f);
        string[] rooms = { "Genkan", "ChildrenRoom", "Living", "Bathroom", "Toilet" };
        map.Rooms = new tk2dBaseSprite[rooms.Length];
        for (int i = 0; i < rooms.Length; i++)
        {
            // Four per row, 160 apart from x -240, each row 80 lower; Toilet at i = 4 lands at
            // -240, 170, and Doors at -80, 170 comes next in that row.
            map.Rooms[i] = Btn(rooms[i], map.transform, -240 + 160 * (i % 4), 250 - 80 * (i / 4)).AddComponent<tk2dSprite>();
        }
        Btn("Doors", map.transform, -80, 170);
        Btn("Close", map.transform, 240, -310, "Hide");

        BagPanel bag = gui.Bag = Panel<BagPanel>("Bag", -30, true);
        t = bag.transform;
        bag.StartPoint = Obj("Items", t, -240, 250).transform;
        bag.DetailParent = Obj("Details", t, 0, -70).transform;
        // Items step 120 right and 80 down from StartPoint; details sit 220 apart.
        bag.Offset = new Vector3(120, 80, 0);
        bag.DetailOffset = new Vector3(220, 0, 0);
        Btn("Equip", t, -240, -230);
        Btn("Combine", t, -80, -230);
        Btn("Dismantle", t, 80, -230);
        Btn("Close", t, 240, -310, "Hide");
        // At z -5 the lock's full-screen collider lies in front of the bag's buttons and blocks
        // taps while active.
        bag.LockPanel = Obj("Lock", t, 0, 0, -5);
        bag.LockPanel.AddComponent<BoxCollider>().size = new Vector3(640, 960, 1);
        bag.ItemIconPrefab = Prefab(() =>
        {
            // Each icon is a game Button calling SelectItem, with a focus sprite in front at z -1.
            ItemButton b = Touch<ItemButton>("ItemIcon", null, 0, 0, "SelectItem");
            b.sprite = b.gameObject.AddComponent<tk2dSprite>();
            b.Focus = Sprite("Focus", b.transform, "focus", 0, 0, -1).gameObject;
            return b;
        });
        bag.ItemDetailPrefab = Prefab(() =>
        {
            ItemImage image = Add<ItemImage>("ItemImage", null);
            image.Image = image.gameObject.AddComponent<tk2dSprite>();
            image.Text = Text("Text", image.transform, "", 0, -80);
            return image;
        });

        // Made with Add, not Panel: no background, foreground or GUI camera, and hidden by hand.
        RankingPanel ranking = gui.Ranking = Add<RankingPanel>("Ranking", g);
        ranking.gameObject.SetActive(false);
        ranking.RankingItemParent = Obj("Items", ranking.transform).transform;
        ranking.RankingItemPrafab = Prefab(() =>
        {
            FacebookRankingItem row = Add<FacebookRankingItem>("RankingItem", null);
            row.No = Add<UILabel>("No", row.transform);
            row.Name = Add<UILabel>("Name", row.transform, 60, 0);
            row.Score = Add<UILabel>("Score", row.transform, 200, 0);
            row.Photo = Add<FacebookPhoto>("Photo", row.transform, -60, 0);
            return row;
        });
    }

    // A shop's coin label and its buy buttons, each carrying its product id as its Tag's name.
    static tk2dTextMesh Products(Panel shop)
    {
        string[] products = Enum.GetNames(typeof(PurchaseItems));
        for (int i = 0; i < products.Length; i++)
        {
            // Same grid as the map rooms; the sixth product (i = 5) sits at -80, 170.
            GameObject buy = Btn(products[i], shop.transform, -240 + 160 * (i % 4), 250 - 80 * (i / 4), "Buy");
            // The Tag is the button object itself, whose name is the product's enum name.
            buy.GetComponent<Button>().Tag = buy;
        }
        Btn("Close", shop.transform, -240, -310, "Hide");
        return Text("CoinLabel", shop.transform, "", 0, 330);
    }

    static void Effects()
    {
        // At z -200 effects show in front of the panels and behind the fade sprite.
        EffectController effects = Add<EffectController>("EffectController", null, 0, 0, -200);
        effects.gameObject.layer = UILayer;
        effects.HeartEffectPrefab = Prefab(() =>
        {
            HeartEffect heart = Add<HeartEffect>("HeartEffect", null);
            heart.gameObject.AddComponent<AudioSource>();
            heart.Heart = Clip("se_heart");
            return heart;
        });
        effects.CoinEffectPrefab = Prefab(() =>
        {
            CoinCountEffect coin = Add<CoinCountEffect>("CoinEffect", null);
            coin.Count = Text("Count", coin.transform, "", 0, 0);
            return coin;
        });
        // Hand effects destroy themselves after 2 seconds, touch effects after 0.5.
        effects.HandEffectPrefab = Prefab(() => Effect("hand", 2f));
        effects.TouchEffectPrefab = Prefab(() => Effect("touch", 0.5f));
    }

    static GameObject Effect(string sprite, float life)
    {
        // The effect's object name and sprite name are the same string.
        GameObject g = Sprite(sprite, null, sprite, 0, 0).gameObject;
        g.AddComponent<AutoDestroy>().LifeTime = life;
        return g;
    }

    // The assets the code loads by name; a test may register more (or replace them) after Build.
    static void Assets()
    {
        foreach (string name in Enum.GetNames(typeof(Musics)))
        {
            // One one-second clip for each music, registered under "GameMusics/2D/" + name.
            Resources.Register("GameMusics/2D/" + name, Clip(name));
        }
        foreach (string name in Dialogs)
        {
            // Each foreach iteration has its own name variable, so each dialog prefab sees its own
            // name.
            Resources.Register("GamePrefabs/" + name, Prefab(() =>
            {
                // Only MessageGiftDialog uses the subclass; the others are plain MessageDialog.
                MessageDialog dialog = name == "MessageGiftDialog" ? Add<MessageGiftDialog>(name, null) : Add<MessageDialog>(name, null);
                // Modal, so the dialog's full-screen collider keeps taps off the panels beneath
                // it.
                Back(dialog, true);
                dialog.Message = Text("Message", dialog.transform, "", 0, 0);
                if (name == "MovieDialog")
                {
                    // HUDPanel plays the ad when this dialog answers No.
                    dialog.No = Btn("Watch", dialog.transform, -80, -150, "OnButton");
                    // MovieDialog returns here with only two buttons and no OK.
                    dialog.Yes = Btn("NotNow", dialog.transform, 80, -150, "OnButton");
                    return dialog.gameObject;
                }
                dialog.Yes = Btn("Yes", dialog.transform, -80, -150, "OnButton");
                dialog.No = Btn("No", dialog.transform, 80, -150, "OnButton");
                dialog.OK = Btn("OK", dialog.transform, 240, -150, "OnButton");
                return dialog.gameObject;
            }));
        }
        Resources.Register("Tutorial", Prefab(() =>
        {
            Tutorial tutorial = Add<Tutorial>("Tutorial", null);
            tutorial.gameObject.layer = UILayer;
            // Two step texts, both at the tutorial's origin.
            tutorial.Steps = new[]
            {
                Text("Step1", tutorial.transform, "Tap things in the room to look at them.", 0, 0).gameObject,
                Text("Step2", tutorial.transform, "Stuck? Tap HINT.", 0, 0).gameObject
            };
            return tutorial.gameObject;
        }));
        for (int i = 0; i < Chapters.Length; i++)
        {
            // A copy per iteration: the for variable is one variable shared by every lambda, so
            // without next each builder run after the loop would see 12.
            int next = i;
            Chapter(Chapters[i], room =>
            {
                if (next == 0)
                {
                    // Chapter01 alone gets the flashlight pickup and a coin, both one-shot and
                    // hidden once done.
                    TouchEventItem pick = Item<TouchEventItem>(room, "Flashlight", -150, 0);
                    pick.IsOneShot = true;
                    pick.TouchSound = "se_tap";
                    pick.OnCompleteHidden = new[] { pick.gameObject };
                    Content<EscapeItem>(pick, "item_flashlight");
                    CoinTouchEventItem coin = Item<CoinTouchEventItem>(room, "Coin_3", 0, 200);
                    coin.IsOneShot = true;
                    coin.CompletedKey = "Chapter01Coin";
                    coin.OnCompleteHidden = new[] { coin.gameObject };
                }
                // Every chapter but the last, Chapter12, gets a door to the next one unless WayOn
                // answers true.
                if (next < Chapters.Length - 1 && !WayOn(next, room))
                {
                    Item<GotoNextEventItem>(room, "Door", 150, 0).CompletedSound = "se_door_open";
                }
                RoomGames(next, room);
                EditorParts(next, room);
            });
        }
    }

    // Registers a chapter prefab under name: a ChapterController with its audio and camera (the
    // camera sees ChapterLayer); build adds the event items (see Item), which become its Items.
    public static ChapterController Chapter(string name, Action<Transform> build)
    {
        ChapterController chapter = Prefab(() =>
        {
            ChapterController room = Add<ChapterController>(name, null);
            room.gameObject.layer = ChapterLayer;
            room.Audio = Add<AudioSource>("Audio", room.transform);
            room.Audio.loop = true;
            Camera camera = Add<Camera>("Camera", room.transform, 0, 0, -100);
            camera.orthographicSize = 480;
            camera.cullingMask = 1 << ChapterLayer;
            room.chapterCamera = camera.gameObject.AddComponent<ChapterCamera>();
            room.chapterCamera.GameCamera = camera;
            build(room.transform);
            // Collected after build ran, inactive objects included, so every event item the
            // builder added is listed.
            room.Items = room.GetComponentsInChildren<EventItem>(true);
            return room;
        });
        // The registered asset is the chapter's object; callers get its controller component.
        Resources.Register(name, chapter.gameObject);
        return chapter;
    }

    // An event item in a chapter: a 160x160 touch box with a sprite, auto-started, one touch,
    // saved under the chapter's name + its own.
    public static T Item<T>(Transform chapter, string name, float x, float y) where T : EventItem
    {
        GameObject g = Obj(name, chapter, x, y);
        // A 160x160 box, larger than a button's 100x60.
        g.AddComponent<BoxCollider>().size = new Vector3(160, 160, 10);
        g.AddComponent<tk2dSprite>().SetSprite(name);
        T item = g.AddComponent<T>();
        // The key joins the chapter's name and the item's: Flashlight in Chapter01 saves as
        // "Chapter01Flashlight".
        item.SaveKey = chapter.name + name;
        item.IsAutoStart = true;
        return item;
    }

    // The content an event item opens (information, item, small game): an inactive child that the
    // panel copies; an EscapeItem gets its ID and sprite from the name.
    public static T Content<T>(EventItem item, string name) where T : EscapeContent
    {
        GameObject g = Obj(name, item.transform);
        // Inactive, so the content is neither shown nor touchable inside the room.
        g.SetActive(false);
        T content = g.AddComponent<T>();
        EscapeItem thing = content as EscapeItem;
        if (thing != null)
        {
            thing.ID = name;
            thing.Sprite = g.AddComponent<tk2dSprite>();
        }
        item.Content = content;
        return content;
    }

    // Builds an asset (inactive in the engine, loaded by Instantiate); arrays, lists and strings
    // left null become empty, as the engine's serializer leaves them.
    public static T Prefab<T>(Func<T> build) where T : UnityEngine.Object
    {
        // The outer flag is saved and restored, in finally even when build throws, so a prefab
        // built inside another leaves prefab true until the outer one ends.
        bool was = prefab;
        prefab = true;
        T made = null;
        try
        {
            Host.Prefab(() =>
            {
                made = build();
                // made is either the GameObject or a component on it; the cast goes through object
                // because T is only known to be a UnityEngine.Object.
                GameObject g = made as GameObject ?? ((Component)(object)made).gameObject;
                // Prefab objects never enter roots, so each one is filled here.
                Fill(g);
                return g;
            });
        }
        finally
        {
            prefab = was;
        }
        return made;
    }

    static void Fill(GameObject root)
    {
        // Inactive children are included, so hidden panels and contents are filled too.
        foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
        {
            // Walks each class up to MonoBehaviour; DeclaredOnly visits each field once, private
            // fields of base classes included.
            for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    // Skips fields already set, fields marked NonSerialized, and non-public fields
                    // without SerializeField.
                    if (f.GetValue(mb) != null || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                    {
                        continue;
                    }
                    if (ft == typeof(string))
                    {
                        f.SetValue(mb, string.Empty);
                    }
                    else if (ft.IsArray && ft.GetArrayRank() == 1)
                    {
                        // Only one-dimensional arrays: a null string[] becomes new string[0],
                        // while a multi-dimensional array stays null.
                        f.SetValue(mb, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if ((ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) || (ft.IsClass && !ft.IsAbstract && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(ft) && !typeof(UnityEngine.Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null))
                    {
                        // A List<> or a [Serializable] plain class with a parameterless
                        // constructor gets a fresh instance; fields inside that new instance are
                        // not filled, and Unity object or delegate fields stay null.
                        f.SetValue(mb, Activator.CreateInstance(ft));
                    }
                }
            }
        }
    }

    static AudioClip Clip(string name)
    {
        AudioClip clip = new AudioClip();
        clip.name = name;
        // Every clip lasts one second.
        clip.length = 1f;
        return clip;
    }

    public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
        {
            // A child takes its parent's layer when made; a later change to the parent's layer
            // does not reach it.
            g.layer = parent.gameObject.layer;
            g.transform.parent = parent;
        }
        else if (!prefab)
        {
            // Only parentless objects made outside Prefab become roots.
            roots.Add(g);
        }
        // Set after parenting, so x, y and z are relative to the parent.
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    public static T Add<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0) where T : Component
    {
        return Obj(name, parent, x, y, z).AddComponent<T>();
    }

    static T Hidden<T>(string name, Transform parent) where T : Component
    {
        GameObject g = Obj(name, parent);
        // Made inactive before the component is added, so in Unity the component's Awake waits
        // until the object is activated.
        g.SetActive(false);
        return g.AddComponent<T>();
    }

    // A panel under the GUI group on the UI layer, hidden.
    static T Panel<T>(string name, float z, bool modal) where T : Panel
    {
        // z orders panels: the UI camera stands at z -500 looking along +z, so Shop at -60 is 440
        // away and wins Pick over Setting at -30, 470 away.
        GameObject g = Obj(name, guiRoot, 0, 0, z);
        g.SetActive(false);
        T panel = g.AddComponent<T>();
        panel.GUICamera = ui;
        Back(panel, modal);
        panel.Foreground = Add<tk2dSprite>("Foreground", g.transform);
        return panel;
    }

    // A modal panel's background has a full-screen collider behind its buttons, so taps do not
    // reach the panels below.
    static void Back(Panel panel, bool modal)
    {
        panel.gameObject.layer = UILayer;
        // 1 << 5 = 32, the UI layer alone.
        panel.LayerMask = 1 << UILayer;
        panel.ShowAnimation = show;
        // At z 5 the background lies behind the panel's children at z 0.
        panel.Background = Add<tk2dSprite>("Background", panel.transform, 0, 0, 5);
        if (modal)
        {
            panel.Background.gameObject.AddComponent<BoxCollider>().size = new Vector3(640, 960, 1);
        }
    }

    // A button: the game's Button (Method defaults to the object's name) with a 100x60 collider.
    public static GameObject Btn(string name, Transform parent, float x, float y, string method = null)
    {
        return Touch<Button>(name, parent, x, y, method).gameObject;
    }

    static T Touch<T>(string name, Transform parent, float x, float y, string method) where T : Button
    {
        GameObject g = Obj(name, parent, x, y);
        g.layer = UILayer;
        // 100x60 is the touch area Tap and Find work with.
        g.AddComponent<BoxCollider>().size = new Vector3(100, 60, 10);
        T button = g.AddComponent<T>();
        button.Method = method;
        return button;
    }

    public static tk2dTextMesh Text(string name, Transform parent, string text, float x, float y, float z = 0)
    {
        tk2dTextMesh mesh = Add<tk2dTextMesh>(name, parent, x, y, z);
        mesh.text = text;
        return mesh;
    }

    public static tk2dSprite Sprite(string name, Transform parent, string sprite, float x, float y, float z = 0)
    {
        tk2dSprite s = Add<tk2dSprite>(name, parent, x, y, z);
        s.SetSprite(sprite);
        return s;
    }

    // Every active object with an enabled collider whose name, or path ending, is given.
    public static List<GameObject> Find(string path)
    {
        // Searches active roots and open dialogs; inactive objects and disabled colliders are
        // skipped, and "Setting/Close" matches an object whose path ends in "/Setting/Close".
        List<GameObject> found = new List<GameObject>();
        foreach (Transform root in Roots())
        {
            foreach (BoxCollider box in root.GetComponentsInChildren<BoxCollider>())
            {
                if (box.enabled && (box.name == path || Path(box.transform).EndsWith("/" + path)))
                {
                    found.Add(box.gameObject);
                }
            }
        }
        return found;
    }

    // Taps the named object as a player would: its collider centre, seen through the camera of its
    // layer, is pressed and released on the screen. False if no such object is on screen.
    public static bool Tap(string path)
    {
        GameObject g = Pick(path);
        return g != null && Tap(g);
    }

    // The named object nearest its camera, or with "#N" after the name the Nth found of that name;
    // failing a name, the touchable object showing that text (itself or a child).
    static GameObject Pick(string path)
    {
        // "Close#2" becomes "Close" with n = 2.
        int n = Nth(ref path);
        List<GameObject> found = Find(path);
        // Searches again only when the name matched nothing, this time by what a touchable piece
        // shows or by text on the object or any child.
        foreach (Transform root in found.Count > 0 ? new List<Transform>() : Roots())
        {
            foreach (BoxCollider box in root.GetComponentsInChildren<BoxCollider>())
            {
                if (box.enabled && (Piece(box.transform) == path || Array.Exists(box.GetComponentsInChildren<Transform>(), t => TextOf(t) == path)))
                {
                    found.Add(box.gameObject);
                }
            }
        }
        if (n > 0)
        {
            // The Nth match in search order, or null if there are fewer than N.
            return n <= found.Count ? found[n - 1] : null;
        }
        GameObject best = null;
        float near = float.MaxValue;
        foreach (GameObject g in found)
        {
            Camera camera = CameraOf(g.layer);
            // The screen z is the distance in front of the camera; an object with no camera gets
            // float.MaxValue and is never picked, so with no camera at all best stays null.
            float z = camera == null ? float.MaxValue : camera.WorldToScreenPoint(Centre(g)).z;
            if (z < near)
            {
                best = g;
                near = z;
            }
        }
        return best;
    }

    // Takes a "#N" ending off name and answers N (0 when there is none).
    static int Nth(ref string name)
    {
        // The last "#" counts, so "a#b#2" gives "a#b" and 2; "Close#x" fails to parse and stays
        // whole with 0.
        int at = name.LastIndexOf('#');
        int n;
        if (at < 0 || !int.TryParse(name.Substring(at + 1), out n))
        {
            return 0;
        }
        name = name.Substring(0, at);
        return n;
    }

    static readonly string[] MouseButtons = { "left", "right", "middle" };

    // Presses at the first point, moves through the others and releases at the last, a frame each;
    // a point is X,Y on the screen or an object's name (its centre, as tap finds it). A first word
    // left, right or middle names the mouse button (left when none).
    public static bool Drag(string[] points)
    {
        // left 0, right 1, middle 2; without a button word IndexOf gives -1, no word is skipped
        // and the left button is used. An empty array throws on points[0].
        int button = Array.IndexOf(MouseButtons, points[0]);
        List<Vector2> at = new List<Vector2>();
        foreach (string point in points.Skip(button < 0 ? 0 : 1))
        {
            Vector2 xy;
            if (XY(point, out xy))
            {
                at.Add(xy);
                continue;
            }
            // A name is resolved as Tap does; every point is resolved before any input, so a false
            // reply means nothing was pressed.
            GameObject g = Pick(point);
            Camera camera = g == null ? null : CameraOf(g.layer);
            if (camera == null)
            {
                return false;
            }
            Vector3 p = camera.WorldToScreenPoint(Centre(g));
            at.Add(new Vector2(p.x, p.y));
        }
        // The chosen button is held for the whole drag, then set back to left (0).
        Host.MouseButton(Math.Max(button, 0));
        Drag(at.ToArray());
        Host.MouseButton(0);
        return true;
    }

    // X,Y as two numbers (a screen point, a tilt).
    static bool XY(string point, out Vector2 at)
    {
        string[] xy = point.Split(',');
        float x = 0, y = 0;
        // Both halves must parse with the invariant culture; "320,480" works, while "320" or "a,b"
        // fails.
        bool ok = xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
        at = new Vector2(x, y);
        return ok;
    }

    // The device tilts by X,Y (its acceleration) from the next frame on.
    public static bool Tilt(string point)
    {
        Vector2 xy;
        if (!XY(point, out xy))
        {
            return false;
        }
        // Only X and Y are given; Z is set to 0.
        Host.SetAcceleration(new Vector3(xy.x, xy.y, 0));
        Host.Step();
        return true;
    }

    // The mouse wheel turns by amount for one frame.
    public static void Wheel(float amount)
    {
        Host.Scroll(amount);
        Host.Step();
    }

    // Presses at the first screen point, moves through the others and releases at the last, a frame each.
    public static void Drag(params Vector2[] at)
    {
        // Each point is pressed and stepped in turn, and the release adds one more frame, so n
        // points take n + 1 frames.
        foreach (Vector2 p in at)
        {
            Host.Press(p);
            Host.Step();
        }
        Host.Release(at[at.Length - 1]);
        Host.Step();
    }

    public static bool Tap(GameObject target)
    {
        Camera camera = CameraOf(target.layer);
        // False when no enabled camera sees the object's layer or the object is inactive.
        if (camera == null || !target.activeInHierarchy)
        {
            return false;
        }
        Vector3 p = camera.WorldToScreenPoint(Centre(target));
        // Only the screen's x and y are used; the depth is dropped.
        Host.Tap(new Vector2(p.x, p.y));
        return true;
    }

    public static void Key(KeyCode key)
    {
        Host.Key(key);
        Host.Step();
    }

    public static void Wait(float seconds)
    {
        Host.Run(seconds);
    }

    public static bool Click(string label)
    {
        int n = Nth(ref label);
        // Without "#N" the first button with that label is clicked.
        return Host.ClickButton(label, Math.Max(n, 1));
    }

    // Types into the open on-screen keyboard, else into the OnGUI text field shown first (or Nth
    // with "#N" after the text).
    public static bool TypeText(string text)
    {
        int n = Nth(ref text);
        return Host.Type(text, Math.Max(n, 1));
    }

    static Vector3 Centre(GameObject g)
    {
        // The world centre is the position plus the collider's centre scaled by lossyScale;
        // rotation is not applied.
        return g.transform.position + Vector3.Scale(g.transform.lossyScale, g.GetComponent<BoxCollider>().center);
    }

    static Camera CameraOf(int layer)
    {
        Camera best = null;
        foreach (Transform root in Roots())
        {
            foreach (Camera c in root.GetComponentsInChildren<Camera>())
            {
                // Among enabled cameras whose mask has the layer bit, the highest depth wins; with
                // equal depth the first found is kept.
                if (c.enabled && (c.cullingMask & (1 << layer)) != 0 && (best == null || c.depth > best.depth))
                {
                    best = c;
                }
            }
        }
        return best;
    }

    static List<Transform> Roots()
    {
        List<Transform> list = new List<Transform>();
        foreach (GameObject root in roots)
        {
            // Destroyed and inactive roots are skipped.
            if (root != null && root.activeInHierarchy)
            {
                list.Add(root.transform);
            }
        }
        foreach (string name in Dialogs)
        {
            // Unity's GameObject.Find returns only active objects, and only one copy per dialog
            // name.
            GameObject dialog = GameObject.Find(name + "(Clone)");
            if (dialog != null)
            {
                list.Add(dialog.transform);
            }
        }
        return list;
    }

    static string Path(Transform t)
    {
        // Builds paths such as "/GUIGroup/Setting/Close", which is what Find's EndsWith compares
        // against.
        return t.parent == null ? "/" + t.name : Path(t.parent) + "/" + t.name;
    }

    // What is on screen: one line per open panel (its buttons [name <sprite>], texts "...", sprites
    // <name> and drawn lines), the chapter in play and the open small games with their touchable
    // objects, and OnGUI texts ([text] is a text field).
    public static string Describe()
    {
        List<string> lines = new List<string>();
        GUIGroup gui = Singleton<GUIGroup>.Instance;
        if (gui != null)
        {
            // Each direct child of the GUI group is a candidate panel line; Line skips Fade and
            // inactive ones.
            foreach (Transform t in gui.transform)
            {
                Line(t, lines);
            }
        }
        foreach (Transform t in Roots())
        {
            // Open dialog copies each get a line of their own.
            if (t.GetComponent<MessageDialog>() != null)
            {
                Line(t, lines);
            }
        }
        EscapeGameController game = EscapeGameController.Instance;
        if (game != null && game.CurrentChapter != null)
        {
            // For example "Chapter Chapter01: [Flashlight] [Coin_3] [Door]"; only active colliders
            // are listed.
            StringBuilder line = new StringBuilder("Chapter " + game.CurrentChapter.name.Replace("(Clone)", "") + (game.CurrentChapter.IsLock ? " (locked):" : ":"));
            foreach (BoxCollider box in game.CurrentChapter.GetComponentsInChildren<BoxCollider>())
            {
                line.Append(" [" + box.name + "]");
            }
            lines.Add(line.ToString());
        }
        foreach (Component small in game == null ? new Component[0] : new Component[] { game.LightGame, game.PuzzleGame, game.LockGame, game.PasswordGame, game.MatchGame })
        {
            // Each small game that is active gets a line with its touchable colliders.
            if (small.gameObject.activeInHierarchy)
            {
                lines.Add(small.name + ":" + string.Concat(Array.ConvertAll(small.GetComponentsInChildren<BoxCollider>(), box => " [" + box.name + "]")));
            }
        }
        EditorParts(lines);
        if (gui != null && gui.IsFadeing)
        {
            lines.Add("(fading)");
        }
        // OnGUI texts shown in the current frame, joined by " | ".
        if (GUI.Shown.Count > 0)
        {
            lines.Add("GUI: " + string.Join(" | ", GUI.Shown));
        }
        return string.Join("\n", lines);
    }

    static void Line(Transform panel, List<string> lines)
    {
        if (!panel.gameObject.activeInHierarchy || panel.name == "Fade")
        {
            return;
        }
        StringBuilder line = new StringBuilder();
        // at is taken before Walk, so the panel's own line goes ahead of any nested panel lines
        // Walk adds, Hint before HintDetail.
        int at = lines.Count;
        Walk(panel, line, lines);
        if (line.Length > 0)
        {
            // A panel that shows nothing produces no line.
            lines.Insert(at, panel.name.Replace("(Clone)", "") + ":" + line);
        }
    }

    static string TextOf(Transform t)
    {
        tk2dTextMesh mesh = t.GetComponent<tk2dTextMesh>();
        UILabel label = t.GetComponent<UILabel>();
        // A tk2d text mesh wins over a UILabel; with neither the text is empty.
        return mesh != null ? mesh.text : label != null ? label.text : "";
    }

    // What a touchable piece (an enabled collider that is no button) shows: its renderer's texture,
    // else its own or its first shown child's sprite; empty for anything else.
    static string Piece(Transform t)
    {
        BoxCollider box = t.GetComponent<BoxCollider>();
        // Buttons are not pieces; Walk shows them as [name].
        if (box == null || !box.enabled || t.GetComponent<ButtonBase>() != null)
        {
            return "";
        }
        Renderer renderer = t.GetComponent<Renderer>();
        Texture texture = renderer == null ? null : renderer.material.GetTexture("_MainTex");
        tk2dBaseSprite[] sprites = t.GetComponentsInChildren<tk2dBaseSprite>();
        // The renderer's main texture name comes first; otherwise the first sprite found, the
        // object's own before any active child's.
        return texture != null ? texture.name : sprites.Length > 0 ? sprites[0].spriteName : "";
    }

    static void Walk(Transform t, StringBuilder line, List<string> lines)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        string text = TextOf(t);
        tk2dBaseSprite sprite = t.GetComponent<tk2dBaseSprite>();
        string name = sprite == null ? "" : sprite.spriteName;
        string piece = Piece(t);
        if (piece.Length > 0)
        {
            // A piece is shown with its name, what it shows and its rounded screen point, and its
            // children are not walked.
            Vector3 p = CameraOf(t.gameObject.layer).WorldToScreenPoint(Centre(t.gameObject));
            line.Append(string.Format(CultureInfo.InvariantCulture, " [{0} <{1}> @{2:0},{3:0}]", t.name, piece, p.x, p.y));
            return;
        }
        if (t.GetComponent<ButtonBase>() != null)
        {
            // A sprite name is added only when it differs from the button's name: the Bag button
            // shows as [Bag <btn_item>], a button with no sprite as [Close].
            line.Append(" [" + t.name + (name.Length > 0 && name != t.name ? " <" + name + ">" : "") + "]");
        }
        else if (text.Length > 0)
        {
            // Line breaks become " / " so the whole panel stays on one line.
            line.Append(" \"" + text.Replace("\n", " / ") + "\"");
        }
        else if (name.Length > 0)
        {
            line.Append(" <" + name + ">");
        }
        else if (t.GetComponent<LineRenderer>() != null)
        {
            line.Append(" <line of " + t.GetComponent<LineRenderer>().positions.Count + " points>");
        }
        foreach (Transform child in t)
        {
            // A nested panel starts its own line through Line; any other child adds to the current
            // line.
            if (child.GetComponent<PanelBase>() != null)
            {
                Line(child, lines);
            }
            else
            {
                Walk(child, line, lines);
            }
        }
    }
}
