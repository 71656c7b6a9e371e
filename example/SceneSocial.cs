// The scene's social part: the NGUI Facebook debug panel that FacebookDebeger's buttons drive, with
// its friend-ranking and app-request rows.
using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// Builds the panel's hierarchy in code: the profile labels, photo and user grid go under
    /// Profiles, and the message grid goes under AppRequests. Each row type is handed over as a
    /// prefab factory, not as an instance.
    /// </summary>
    static FacebookDebugPanel FacebookPanel()
    {
        FacebookDebugPanel panel = Add<FacebookDebugPanel>("FacebookDebugPanel", null);
        Transform t = (panel.Profiles = Obj("Profiles", panel.transform)).transform;
        panel.UserName = Add<UILabel>("UserName", t);
        panel.UID = Add<UILabel>("UID", t);
        panel.IsAppUser = Add<UILabel>("IsAppUser", t);
        panel.Score = Add<UILabel>("Score", t);
        panel.Photo = Add<FacebookPhoto>("Photo", t);
        panel.UsersGrid = Add<UIGrid>("Users", t);
        panel.AppRequests = Obj("AppRequests", panel.transform);
        panel.MessageGrid = Add<UIGrid>("Messages", panel.AppRequests.transform);
        // Each friend row carries its own UIPanel, and a UIButtonMessage on the row itself that
        // sends ShowProfile.
        panel.ItemPrefab = Prefab(() =>
        {
            FacebookRankingItem row = Add<FacebookRankingItem>("FriendItem", null);
            row.gameObject.AddComponent<UIPanel>();
            row.gameObject.AddComponent<UIButtonMessage>().functionName = "ShowProfile";
            row.No = Add<UILabel>("No", row.transform);
            row.Name = Add<UILabel>("Name", row.transform);
            row.Score = Add<UILabel>("Score", row.transform);
            row.Photo = Add<FacebookPhoto>("Photo", row.transform);
            return row;
        });
        // Here the message comes from a separate Delete child that sends DeleteAppRequest, not
        // from the row itself.
        panel.AppRequestItemPrefab = Prefab(() =>
        {
            FacebookAppRequestsItem row = Add<FacebookAppRequestsItem>("AppRequestItem", null);
            row.gameObject.AddComponent<UIPanel>();
            row.No = Add<UILabel>("No", row.transform);
            row.Message = Add<UILabel>("Message", row.transform);
            row.Button = Add<UIButtonMessage>("Delete", row.transform);
            row.Button.functionName = "DeleteAppRequest";
            return row;
        });
        return panel;
    }
}
