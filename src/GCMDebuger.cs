/*
 * A debug window for requesting a GCM registration id through Native. It is drawn like the other
 * Debuger windows, keeping the Rect returned by Window for the next call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GCMDebuger : MonoBehaviour
{
    public string[] products;
    Debuger d;
    Rect rect;

    void Awake()
    {
        // Collects the names of the PurchaseItems enum members.
        products = Enum.GetNames(typeof(PurchaseItems));
    }

    private void OnGUICallback(Debuger d)
    {
        if (this.d == null)
        {
            this.rect = d.PanelRect;
        }

        this.d = d;
        this.rect = d.Window(this.gameObject, this.rect, this.DrawWindow, "GCM Debuger");
    }

    public void DrawWindow(int windowID)
    {
        var buttonSize = new Vector3(120, 30);
        var left = 10;

        if (GUI.Button(new Rect(2, 2, 30, 30), "X"))
        {
            d.CloseWindows(d.Children.IndexOf(this.gameObject));
        }

        if (GUI.Button(new Rect(left, 50, buttonSize.x, buttonSize.y), " RequestRegistrationId"))
        {
            Native.RequestRegistrationId();
        }

        if (GUI.Button(new Rect(left + 150, 50, buttonSize.x, buttonSize.y), "UnRegistrationId"))
        {
        }

        GUI.DragWindow(new Rect(0, 0, 10000, 2000));
    }

    /// <summary>
    /// The index and progress callbacks only log the value they receive.
    /// </summary>
    public void OnRequestIndexChanged(int index)
    {
        Debug.Log(index);
    }

    public void MultiRequestProgress(float progress)
    {
        Debug.Log(progress);
    }
    /// <summary>
    /// Logs the list itself, then each element on its own line.
    /// </summary>
    public void AllRequestCompleted<T>(List<T> result)
    {
        Debug.Log(result);

        foreach(var bundle in result)
        {
            Debug.Log(bundle);
        }
    }
}
