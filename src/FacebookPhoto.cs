/*
 * Downloads a Facebook user's square profile picture by UID from the Graph API and puts it on this
 * object's renderer as its main texture. Refresh starts the download only when a UID is set and
 * the object is active in the hierarchy, because a coroutine cannot start on an inactive object.
 * If the UID changes during the download, the old result is dropped.
 */
using System.Collections;
using UnityEngine;

public class FacebookPhoto : MonoBehaviour
{
    public string UID;
    public Texture2D Texture;

    public void Refresh()
    {
        if (!string.IsNullOrEmpty(this.UID) && this.gameObject.activeInHierarchy)
        {
            this.StartCoroutine(this.LoadCoroutine(this.UID));
        }
    }

    private IEnumerator LoadCoroutine(string uid)
    {
        WWW request = new WWW("https://graph.facebook.com/" + uid + "/picture?type=square");
        yield return request;

        // A newer UID may have been set while this one loaded.
        if (string.IsNullOrEmpty(request.error) && request.isDone && uid == this.UID)
        {
            this.Texture = request.texture;
            Renderer photo = this.GetComponent<Renderer>();
            if (photo != null)
            {
                photo.material.SetTexture("_MainTex", this.Texture);
            }
        }
    }
}
