// The debug screens beside the Debuger's windows: FacebookDebeger's NGUI panel (SceneSocial) shown
// in the GUI, its rows clicked through its own NGUI camera; the GUI debug panel in the right margin, in
// front of the title (Startup's full-screen collider) and behind the panels shown over it.
using UnityEngine;

public static partial class Scene
{
    public const int DebugLayer = 10;

    static void DebugPanels(Debuger debuger)
    {
        FacebookDebugPanel fb = debuger.GetComponentsInChildren<FacebookDebeger>(true)[0].Panel;
        roots.Remove(fb.gameObject);
        fb.transform.parent = guiRoot;
        Camera camera = Add<Camera>("Camera", fb.transform, 0, 0, -500);
        camera.orthographicSize = 480;
        camera.cullingMask = 1 << DebugLayer;
        camera.depth = 2;
        camera.gameObject.AddComponent<UICamera>();
        fb.UsersGrid.transform.localPosition = fb.MessageGrid.transform.localPosition = new Vector3(0, 250, 0);
        fb.AppRequestItemPrefab.Button.transform.localPosition = new Vector3(150, 0, 0);
        foreach (Component item in new Component[] { fb.ItemPrefab, fb.AppRequestItemPrefab.Button })
        {
            item.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 40, 10);
        }
        foreach (Component part in new Component[] { fb, fb.ItemPrefab, fb.AppRequestItemPrefab })
        {
            foreach (Transform t in part.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.layer = DebugLayer;
            }
        }

        GUIDebugPanel panel = Panel<GUIDebugPanel>("GUIDebug", -12, false);
        panel.gameObject.SetActive(true);
        panel.Status = PanelBase.PanelStatus.Showed;
        Btn("ShowDebugPanel", panel.transform, 270, -150);
        Btn("AddDiamond", panel.Foreground.transform, 270, -80);
        Btn("Initialize", panel.Foreground.transform, 270, -220);
        panel.Foreground.gameObject.SetActive(false);
    }
}
