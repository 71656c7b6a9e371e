/*
 * Draws one white, centered, 20-point label across the full screen width at y 20 with IMGUI. Awake
 * sets up the shared style once.
 */
using UnityEngine;

public class Demo : MonoBehaviour {

    public GUIStyle Style;
    public string Label = "Demo for gardeTro";

    void Awake()
    {
        Style.normal.textColor = Color.white;
        Style.active.textColor = Color.white;
        Style.hover.textColor = Color.white;
        Style.richText = false;
        Style.alignment = TextAnchor.MiddleCenter;
        Style.fontSize = 20;
    }

    void OnGUI()
    {
        GUI.Label(new Rect(0f, 20f, Screen.width, 20f), Label, Style);
    }
}
