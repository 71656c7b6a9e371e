/*
 * Debug window listing every PurchaseItems name as a button. Clicking one hands that name straight
 * to PurchaseReceiver.OnPurchaseCompleted, and this class makes no store request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopDebuger : MonoBehaviour
{
    public string[] products;
    private Debuger d;
    private Rect rect;

    void Awake()
    {
        // Product names come from the enum's names, so the button list follows the enum without
        // edits here.
        products = Enum.GetNames(typeof(PurchaseItems));
    }

    void OnGUICallback(Debuger d)
    {
        if (this.d == null)
        {
            rect = d.PanelRect;
        }
        this.d = d;
        rect = d.Window(gameObject, rect, DrawWindow, "Shop Debuger");
    }

    public void DrawWindow(int windowID)
    {
        Vector3 buttonSize = new Vector3(120f, 30f);
        float left = 10f;

        if (GUI.Button(new Rect(2f, 2f, 30f, 30f), "X"))
        {
            d.CloseWindows(d.Children.IndexOf(gameObject));
        }

        for (int i = 0; i < products.Length; i++)
        {
            // Two-column grid like the other debug windows, so i = 3 sits at x 250, y 150. Each
            // label appends PurchaseManager's item0 value.
            if (GUI.Button(new Rect(left + 240 * (i % 2), 100 + 50 * (i / 2), buttonSize.x + 70f, buttonSize.y), products[i] + " " + Singleton<PurchaseManager>.Instance.item0))
            {
                Singleton<PurchaseReceiver>.Instance.OnPurchaseCompleted(products[i]);
            }
        }

        GUI.DragWindow(new Rect(0f, 0f, 10000f, 2000f));
    }

    /// <summary>
    /// The remaining handlers only write their arguments to the log.
    /// </summary>
    public void OnRequestIndexChanged(int index)
    {
        Debug.Log(index);
    }

    public void MultiRequestProgress(float progress)
    {
        Debug.Log(progress);
    }

    public void AllRequestCompleted<T>(List<T> result)
    {
        Debug.Log(result);
        foreach (T bundle in result)
        {
            Debug.Log(bundle);
        }
    }
}
