// The debug screens beside the Debuger's windows: FacebookDebeger's NGUI panel (friends and app
// requests grids, seen by their own NGUI camera) and the GUI debug panel in the right margin.
using UnityEngine;

public static partial class Scene
{
    public const int DebugLayer = 10;

    static void DebugPanels(Debuger debuger)
    {
        GameObject root = Obj("FacebookDebug", guiRoot);
        root.layer = DebugLayer;
        Camera camera = Add<Camera>("Camera", root.transform, 0, 0, -500);
        camera.orthographicSize = 480;
        camera.cullingMask = 1 << DebugLayer;
        camera.depth = 2;
        camera.gameObject.AddComponent<UICamera>();
        FacebookDebugPanel fb = debuger.GetComponentsInChildren<FacebookDebeger>()[0].Panel = root.AddComponent<FacebookDebugPanel>();
        fb.UserName = Add<UILabel>("UserName", root.transform, -200, 400);
        fb.UID = Add<UILabel>("UID", root.transform, 0, 400);
        fb.IsAppUser = Add<UILabel>("IsAppUser", root.transform, 150, 400);
        fb.Score = Add<UILabel>("Score", root.transform, 250, 400);
        fb.Photo = Add<FacebookPhoto>("Photo", root.transform, -280, 400);
        fb.Profiles = Obj("Profiles", root.transform);
        fb.UsersGrid = Add<UIGrid>("UsersGrid", fb.Profiles.transform, 0, 250);
        fb.AppRequests = Obj("AppRequests", root.transform);
        fb.MessageGrid = Add<UIGrid>("MessageGrid", fb.AppRequests.transform, 0, 250);
        fb.ItemPrefab = Prefab(() =>
        {
            FacebookRankingItem row = NguiItem("RankingItem", "ShowProfile").AddComponent<FacebookRankingItem>();
            row.gameObject.AddComponent<UIPanel>();
            row.No = Add<UILabel>("No", row.transform, -180, 0);
            row.Name = Add<UILabel>("Name", row.transform, -100, 0);
            row.Score = Add<UILabel>("Score", row.transform, 150, 0);
            row.Photo = Add<FacebookPhoto>("Photo", row.transform, -150, 0);
            return row;
        });
        fb.AppRequestItemPrefab = Prefab(() =>
        {
            FacebookAppRequestsItem row = Add<FacebookAppRequestsItem>("AppRequestItem", null);
            row.gameObject.layer = DebugLayer;
            row.gameObject.AddComponent<UIPanel>();
            row.No = Add<UILabel>("No", row.transform, -180, 0);
            row.Message = Add<UILabel>("Message", row.transform, -100, 0);
            row.Button = NguiItem("Delete", "DeleteAppRequest").GetComponent<UIButtonMessage>();
            row.Button.transform.parent = row.transform;
            row.Button.transform.localPosition = new Vector3(150, 0, 0);
            return row;
        });

        GUIDebugPanel panel = Panel<GUIDebugPanel>("GUIDebug", -100, false);
        panel.gameObject.SetActive(true);
        panel.Status = PanelBase.PanelStatus.Showed;
        Btn("ShowDebugPanel", panel.transform, 270, -150);
        Btn("AddDiamond", panel.Foreground.transform, 270, -80);
        Btn("Initialize", panel.Foreground.transform, 270, -220);
        panel.Foreground.gameObject.SetActive(false);
    }

    // An NGUI clickable on the debug layer: a 100x40 box whose click sends method to its target.
    static GameObject NguiItem(string name, string method)
    {
        GameObject g = Obj(name, null);
        g.layer = DebugLayer;
        g.AddComponent<BoxCollider>().size = new Vector3(100, 40, 10);
        g.AddComponent<UIButtonMessage>().functionName = method;
        return g;
    }
}
