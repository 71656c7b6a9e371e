// The shop's part of the scene: hint rows clicked through the hint panel's NGUI camera, the store's
// price under each buy button, and the full-game gate on the way out of Chapter02.
using UnityEngine;

public static partial class Scene
{
    public const int NGUILayer = 9;

    static void Shop(GUIGroup gui)
    {
        gui.Hint.DialogCamera.cullingMask = 1 << NGUILayer;
        gui.Hint.DialogCamera.orthographicSize = 480;
        GameObject row = gui.Hint.HintItemPrefab.gameObject;
        row.layer = NGUILayer;
        row.AddComponent<BoxCollider>().size = new Vector3(400, 80, 10);
        foreach (Panel shop in new Panel[] { gui.Shop, gui.Shop2 })
        {
            foreach (Button buy in shop.GetComponentsInChildren<Button>(true))
            {
                if (buy.Method == "Buy")
                {
                    CoinItem price = Add<CoinItem>("Price", buy.transform, 0, -40);
                    price.Label = price.gameObject.AddComponent<tk2dTextMesh>();
                    price.Coin = buy.gameObject;
                }
            }
        }
    }

    // Chapter02's door shows the full-game offer; the way on (not touchable itself) opens only
    // with the paid unlock. True if the room's way on was built here.
    static bool WayOn(int chapter, Transform room)
    {
        if (chapter != 1)
        {
            return false;
        }
        UnlockGameS2GotoNextEventItem way = Add<UnlockGameS2GotoNextEventItem>("WayOn", room);
        way.SaveKey = room.name + "WayOn";
        way.CompletedSound = "se_door_open";
        TouchEventItem door = Item<TouchEventItem>(room, "Door", 150, 0);
        door.IsNeedContentComplete = true;
        GameUnlockEscapeInformation offer = Content<GameUnlockEscapeInformation>(door, "UnlockGame");
        offer.LocalizeKey = "msg_unlock_game";
        way.Information = offer;
        Button buy = Btn("Purchase", offer.transform, 0, -150).GetComponent<Button>();
        buy.Target = offer.gameObject;
        return true;
    }
}
