/*
 * Opens a stored address and shows an icon downloaded from another address. Once the download
 * succeeds, its sprite and collider are resized to the icon's pixel size.
 */
using System;
using System.Collections;
using UnityEngine;

public class LinkButton : Button
{
    public string Url;

    public MeshRenderer Sprite;

    public GameObject Loading;

    public string TextureUrl;

    /// <summary>
    /// Opens the address without the empty check or page-view tracking that Open performs.
    /// </summary>
    public void OnClick()
    {
        Application.OpenURL(this.Url);
    }

    public void Open()
    {
        if (!string.IsNullOrEmpty(this.Url))
        {
            Application.OpenURL(this.Url);
            Native.TrackPageView(Url);
        }
    }

    public void SetTexture(string url, int version)
    {
        base.StartCoroutine(this.RequestAppsCoroutine(url, version, null));
    }

    public void SetTexture(string url, System.Action callback)
    {
        base.StartCoroutine(this.RequestAppsCoroutine(url, 0, callback));
    }

    private IEnumerator RequestAppsCoroutine(string url, int version, System.Action callback)
    {
        TextureUrl = url;

        WWW w = new WWW(url);

        yield return w;

        // On an error nothing changes and the callback never runs.
        if (string.IsNullOrEmpty(w.error) && w.isDone)
        {
            this.Loading.SetActive(false);
            Texture2D texture = w.texture;
            this.Sprite.material.SetTexture("_MainTex", texture);

            Transform trans = this.Sprite.transform;
            // A 128x64 icon gives a scale of (128, 64, 1) and the same collider size; the cast
            // needs a BoxCollider on this object.
            Vector3 size = new Vector3(texture.width, texture.height, 1);
            ((BoxCollider)this.GetComponent<Collider>()).size = size;
            trans.localScale = size;

            if (null != callback)
            {
                callback();
            }
        }
    }
}
