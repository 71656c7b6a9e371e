// The small games: the EscapeGameController's own ones (each seen by a camera of its own, on a layer
// of its own, away from the rooms; the HUD's debug buttons start the prototypes) and builders for
// the small games a room opens in the game or detail panel.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scene
{
    public const int GameLayer = 9;

    static void SmallGames(EscapeGameController escape)
    {
        Camera camera;
        LightGameController light = escape.LightGame = View<LightGameController>("LightGame", escape, 0, out camera);
        Lights(light, 3, 3, "LightGame").GameCamera = camera;
        PuzzleController puzzle = escape.PuzzleGame = View<PuzzleController>("PuzzleGame", escape, 1, out camera);
        Tiles(puzzle, 15, "PuzzleGame").GameCamera = camera;
        escape.SearchGame = Hidden<SearchController>("SearchGame", escape.transform);
        LockController lockGame = escape.LockGame = View<LockController>("LockGame", escape, 2, out camera);
        lockGame.GameCamera = camera;
        lockGame.LockItemPrefab = Prefab(() => LockItem(lockGame.gameObject.layer));
        PasswordController password = escape.PasswordGame = View<PasswordController>("PasswordGame", escape, 3, out camera);
        password.PasswordItemPrefab = Prefab(() =>
        {
            GameObject item = Sprite("PasswordItem", null, "password", 0, 0).gameObject;
            item.layer = password.gameObject.layer;
            return item.AddComponent<PasswordItem>().gameObject;
        });
        MatchController match = escape.MatchGame = View<MatchController>("MatchGame", escape, 4, out camera);
        match.GameCamera = camera;
        match.MatchItemPrefab = Prefab(() => MatchItem(match.gameObject.layer));
        Transform hud = guiRoot.GetComponent<GUIGroup>().HUD.transform;
        string[] shows = { "ShowLockController", "ShowPasswordController", "ShowMatchController" };
        for (int i = 0; i < shows.Length; i++)
        {
            Btn(shows[i], hud, -160 + 160 * i, -350);
        }
    }

    // A hidden game under a view 2000 units apart per index, with a camera on its own layer.
    static T View<T>(string name, EscapeGameController escape, int index, out Camera camera) where T : Component
    {
        camera = ViewCamera(name, escape, index);
        return Hidden<T>(name, camera.transform.parent);
    }

    static Camera ViewCamera(string name, EscapeGameController escape, int index)
    {
        GameObject view = Obj(name + "View", escape.transform, 2000 * (index + 1), 0);
        view.layer = GameLayer + index;
        Camera camera = Add<Camera>("Camera", view.transform, 0, 0, -100);
        camera.orthographicSize = 480;
        camera.cullingMask = 1 << view.layer;
        return camera;
    }

    // Key (dragged), Target, and a bar moving to and fro whose Door stops it.
    static GameObject LockItem(int layer)
    {
        GameObject item = Obj("LockItem", null);
        Box(Sprite("Key", item.transform, "key", 0, -250), 60, 60, 20).gameObject.AddComponent<LockKey>();
        Box(Sprite("Target", item.transform, "target", 0, 250), 80, 80);
        LockObstacle bar = Add<LockObstacle>("Bar", item.transform);
        bar.Sprite = Box(Sprite("Obstacle", bar.transform, "obstacle", -100, 0), 200, 40);
        Box(Sprite("Door", bar.Sprite.transform, "door", 150, 0), 60, 60);
        bar.MoveMotions = new[] { new MoveMotion { Force = new Vector3(200, 0, 0), Time = 2f }, new MoveMotion { Force = new Vector3(-200, 0, 0), Time = 2f } };
        item.SetLayer(layer, true);
        return item;
    }

    static MatchItem MatchItem(int layer)
    {
        MatchItem item = Add<MatchItem>("MatchItem", null);
        item.Answers = new List<GameObject>();
        foreach (string name in new[] { "Answer1", "Wrong", "Answer2" })
        {
            GameObject g = Box(Sprite(name, item.transform, name.ToLower(), -150 + 150 * item.transform.childCount, 0), 100, 100).gameObject;
            if (name != "Wrong")
            {
                item.Answers.Add(g);
            }
        }
        item.gameObject.SetLayer(layer, true);
        return item;
    }

    static T Box<T>(T c, float w, float h, float depth = 10) where T : Component
    {
        c.gameObject.AddComponent<BoxCollider>().size = new Vector3(w, h, depth);
        return c;
    }

    // A board of x by y lights (all off at start) with a door that opens on a paper (GetItem) to
    // its inner information.
    static LightGameController Lights(LightGameController game, int x, int y, string key)
    {
        Transform t = game.transform;
        int layer = game.gameObject.layer;
        game.GridX = x;
        game.GridY = y;
        game.GridSize = new Vector2(120, 120);
        game.SaveKey = key;
        game.LightParent = Obj("Lights", t).transform;
        game.LightPrefab = Prefab(() =>
        {
            LightItem item = Add<LightItem>("Light", null);
            item.gameObject.AddComponent<BoxCollider>();
            item.On = Sprite("On", item.transform, "light_on", 0, 0);
            item.Off = Sprite("Off", item.transform, "light_off", 0, 0);
            item.gameObject.SetLayer(layer, true);
            return item;
        });
        Doors(game, out game.Close, out game.Open, out game.InnerInfo);
        return game;
    }

    // A 4x4 sliding puzzle: tile n wants cell n; ana is the gap.
    static T Tiles<T>(T game, int ana, string key) where T : PuzzleController
    {
        int layer = game.gameObject.layer;
        game.GridX = game.GridY = 4;
        game.GridSize = new Vector2(80, 80);
        game.Space = 10;
        game.Ana = ana;
        game.SaveKey = key;
        game.Answer = new int[16];
        game.Textures = new Texture[16];
        for (int i = 0; i < 16; i++)
        {
            game.Answer[i] = i;
            game.Textures[i] = new Texture2D(80, 80);
            game.Textures[i].name = "piece" + i;
        }
        game.PuzzleItemParent = Obj("Tiles", game.transform).transform;
        game.PuzzleItemPrefab = Prefab(() =>
        {
            PuzzleItem tile = Add<PuzzleItem>("Tile", null);
            tile.gameObject.AddComponent<BoxCollider>();
            tile.Sprite = tile.gameObject.AddComponent<MeshRenderer>();
            tile.gameObject.layer = layer;
            return tile;
        });
        return game;
    }

    static void Doors(EscapeContent game, out GameObject close, out GameObject open, out EscapeInformation inner)
    {
        close = Sprite("Close", game.transform, "door_close", 0, 250).gameObject;
        open = Sprite("Open", game.transform, "door_open", 0, 250).gameObject;
        open.SetActive(false);
        Btn("Paper", open.transform, 0, 0, "GetItem").GetComponent<Button>().Target = game.gameObject;
        GameObject info = Obj("InnerInfo", game.transform);
        info.SetActive(false);
        Sprite("Note", info.transform, "paper_note", 0, 0);
        inner = info.AddComponent<EscapeInformation>();
    }

    // A small game opened by item in the game panel, on the UI layer, unlockable for 10 coins.
    static T Game<T>(EventItem item, string name) where T : EscapeSmallGame
    {
        T game = Content<T>(item, name);
        game.gameObject.layer = UILayer;
        game.CoinToUnlock = 10;
        return game;
    }

    // A switchboard in room opening an x by y light board; a mother scare waits for the paper.
    public static LightGameController LightBoard(Transform room, string name, int x, int y)
    {
        TouchEventItem board = Item<TouchEventItem>(room, name, 0, -200);
        LightGameController game = Lights(Game<LightGameController>(board, "LightGame"), x, y, board.SaveKey + "Light");
        game.Mother = Add<S52MotherTimeEventItem>("Mother", room);
        game.Mother.SaveKey = room.name + "Mother";
        game.Mother.Time = 1f;
        game.Mother.Face = Sprite("Face", game.Mother.transform, "mother", 0, 0, -50).gameObject.AddComponent<MeshFilter>();
        game.Mother.Face.gameObject.SetActive(false);
        return game;
    }

    // A picture in room opening a sliding puzzle (gap 15); the picture completes when it is solved.
    public static PuzzleController Slider(Transform room, string name)
    {
        TouchEventItem picture = Item<TouchEventItem>(room, name, 0, -200);
        picture.IsNeedContentComplete = true;
        PuzzleController game = Tiles(Game<PuzzleController>(picture, "Puzzle"), 15, picture.SaveKey + "Puzzle");
        game.Owner = picture;
        return game;
    }

    // A shoe box in room: its doors (tap OpenRight, then Close) bare the Puzzle that opens the
    // four-piece puzzle (gap 3, where item_piece goes).
    public static S2Need4Puzzle ShoesBox(Transform room, string name)
    {
        S2ShoesBoxTouchEventItem box = Item<S2ShoesBoxTouchEventItem>(room, name, 0, -200);
        box.CanOpenLeft = true;
        box.Close = Box(Sprite("Close", box.transform, "box_close", 0, 0, -1), 160, 160).gameObject;
        box.OpenLeft = Box(Sprite("OpenLeft", box.transform, "box_left", -80, 0, -1), 80, 160).gameObject;
        box.OpenRight = Box(Sprite("OpenRight", box.transform, "box_right", 80, 0, -1), 80, 160).gameObject;
        box.PuzzleCollider = Box(Sprite("Puzzle", box.transform, "box_puzzle", 40, 0, -2), 80, 160).gameObject;
        S2Need4Puzzle game = Tiles(Game<S2Need4Puzzle>(box, "Need4"), 3, box.SaveKey + "Need4");
        game.Sprite4 = Sprite("Piece4", game.transform, "piece3", 105, 135, -1).gameObject.AddComponent<MeshFilter>();
        Doors(game, out game.Close, out game.Open, out game.InnerInfo);
        return game;
    }

    // A safe in room whose number buttons (starting at digits) must show answer, and the password
    // box it opens.
    public static S4Kinko Safe(Transform room, string answer, params int[] digits)
    {
        S4Kinko safe = Content<S4Kinko>(Item<TouchEventItem>(room, "Safe", -150, 0), "Kinko");
        Transform t = safe.transform;
        safe.gameObject.layer = UILayer;
        safe.Answer = answer;
        safe.Numbers = new NumberButton[digits.Length];
        for (int i = 0; i < digits.Length; i++)
        {
            NumberButton n = safe.Numbers[i] = Touch<NumberButton>("Number" + (i + 1), t, 120 * i - 60 * (digits.Length - 1), 0, "OnTouch");
            n.Target = n.gameObject;
            n.Number = digits[i];
            n.Info = safe;
            n.saveKey = "S4KinkoNumber" + i;
            n.NumberValue = Text("Value", n.transform, "", 0, 0, -1);
        }
        S4PassowrdBoxTouchEventItem box = Item<S4PassowrdBoxTouchEventItem>(room, "PasswordBox", 150, 0);
        box.GetComponent<BoxCollider>().enabled = false;
        box.Open = Box(Sprite("Open", box.transform, "box_open", 0, 0, -1), 160, 160).gameObject;
        box.Open.SetActive(false);
        box.OnCompleteHidden = new[] { box.Open };
        return safe;
    }

    // The rooms' small games, before Chapter02's paid gate: Chapter01's switchboard (its paper tells
    // the safe's code) and picture; Chapter02's shoe box and safe, whose password box holds the
    // piece the shoe box's puzzle wants.
    static void RoomGames(int chapter, Transform room)
    {
        if (chapter == 0)
        {
            Text("Code", LightBoard(room, "Switchboard", 3, 3).InnerInfo.transform, "3 1 4", 0, -100);
            Slider(room, "Picture").Owner.transform.localPosition = new Vector3(-200, 220, 0);
        }
        else if (chapter == 1)
        {
            ShoesBox(room, "ShoesBox");
            Safe(room, "314", 0, 0, 0);
            Transform box = room.Find("PasswordBox");
            box.localPosition = new Vector3(150, 220, 0);
            Content<EscapeItem>(box.GetComponent<EventItem>(), "item_piece");
        }
    }

    // Drags from one object to another (collider centres, through the first one's camera).
    public static void Drag(GameObject from, GameObject to)
    {
        Camera camera = CameraOf(from.layer);
        Vector3 a = camera.WorldToScreenPoint(Centre(from));
        Vector3 b = camera.WorldToScreenPoint(Centre(to));
        Drag(new Vector2(a.x, a.y), new Vector2(b.x, b.y));
    }
}
