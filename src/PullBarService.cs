/*
 * Fetches the pull bar's page layout from a server and turns it into Element lists grouped by page
 * number. RequestApps starts RequestAppsCoroutine on GameManager.Service. The coroutine posts an
 * encrypted PullBarPostData and hands the parsed result to the callback. PullBarPostData fills in
 * the request fields the server receives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// プルバーモジュールのサーバー
/// </summary>
public class PullBarService {

    /// <summary>
    /// アプリページリクエスト
    /// </summary>
    /// <param name="callback"></param>
    public void RequestApps(Action<Dictionary<int, List<Element>>> callback) {
        // Returns at once, and the callback runs later when the coroutine has the response; for
        // some responses it never runs.
        GameManager.Service.StartCoroutine(RequestAppsCoroutine(callback));
    }

    /// <summary>
    /// Requests the apps coroutine.
    /// </summary>
    /// <returns>The apps coroutine.</returns>
    /// <param name="callback">Callback.</param>
    IEnumerator RequestAppsCoroutine(Action<Dictionary<int, List<Element>>> callback) {
        var form = new WWWForm();
        PullBarPostData data = new PullBarPostData();
        // The post data is turned into JSON, encrypted and then URI-escaped, and is sent as the
        // single "data" form field.
        form.AddField("data", System.Uri.EscapeUriString(JsonMapper.ToJson(data).Encrypt()));
        var request = new WWW("https://services.example/index.php", form);
        yield return request;
        // A failed request, or a response starting with "*", means no data and calls back with
        // null. One starting with "#" ends the coroutine without calling back at all. Anything
        // else is treated as encrypted JSON.
        if(request.isDone && callback != null) {
            if(!string.IsNullOrEmpty(request.error) || request.text.StartsWith("*")) {
                callback(null);
            } else if(request.text.StartsWith("#")) {
                yield break;
            } else {
                var result = request.text.Decrypt();
                var pages = new Dictionary<int, List<Element>>();

                var json = JsonMapper.ToObject(result);
                // The decrypted JSON is read as an array of element objects. A type name not in
                // ElementTypes makes Enum.Parse throw, and a non-numeric page, position or size
                // makes the Convert calls throw, so the callback is never reached.
                for(var i = 0; i < json.Count; i++) {
                    var Data = json[i];
                    var element = new Element();
                    element.bundleid = Convert.ToString(Data["bundleid"]);
                    element.page = Convert.ToInt32(Data["page"].ToString());
                    element.type = (ElementTypes)Enum.Parse(typeof(ElementTypes), Convert.ToString(Data["type"]));
                    element.x = Convert.ToSingle(Data["x"].ToString());
                    element.y = Convert.ToSingle(Data["y"].ToString());
                    element.z = Convert.ToSingle(Data["z"].ToString());
                    element.link = Convert.ToString(Data["link"]);
                    element.icon = Convert.ToString(Data["icon"]);
                    element.label = Convert.ToString(Data["label"]);
                    element.appstore = Convert.ToString(Data["appstore"]);
                    element.googleplay = Convert.ToString(Data["googleplay"]);
                    element.texture = Convert.ToString(Data["texture"]);
                    element.poster = Convert.ToString(Data["poster"]);
                    element.width = Convert.ToInt32(Data["width"].ToString());
                    element.height = Convert.ToInt32(Data["height"].ToString());
                    // Elements are grouped by page number in arrival order; keys may skip numbers
                    // and are not sorted here.
                    if(!pages.ContainsKey(element.page)) {
                        pages.Add(element.page, new List<Element>());
                    }
                    pages[element.page].Add(element);
                }
                callback(pages);
            }
        }
    }


    /// <summary>
    /// ページデータ
    /// </summary>
    public class Page {
        public List<Element> Elements;
    }

    /// <summary>
    /// ページ内の要素データ
    /// </summary>
    public class Element {
        public string bundleid;
        public int page;
        public ElementTypes type;
        public float x;
        public float y;
        public float z;
        public string link;
        public string icon;
        public string label;
        public string appstore;
        public string googleplay;
        public string poster;
        public string texture;
        public int width;
        public int height;
    }

    public enum ElementTypes {
        AppButton,
        LinkButton,
        Image,
    }
}

/// <summary>
/// プルバーへのポストデータ
/// </summary>
public class PullBarPostData : PostData {
    public string RequestDate;
    public string Store;
    public string Language;
    public string Version;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public PullBarPostData() {
        // The request time uses local device time in a fixed year-to-second format.
        RequestDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
        Language = Application.systemLanguage.ToString();
        // Service is inherited from PostData; the store and version values are fixed for every
        // request.
        Service = "pullbar";
        Version = "2";
        Store = "googleplay";
    }
}
