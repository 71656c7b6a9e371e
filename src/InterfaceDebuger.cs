/*
 * Debug window that calls a private server. The first callback fetches interface descriptions.
 * DrawWindow then lets the user pick an interface and one of its functions from drop-down lists,
 * edit parameter values in a form and submit them, and it shows the response text in place of the
 * form. listOpen, functionOpen and result decide which panel is drawn. The selections and typed
 * values live in the fetched model objects across frames.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InterfaceDebuger : MonoBehaviour
{
    private Debuger d;
    /// <summary>
    /// Stays null until the debug info response arrives, and until then only the close button and
    /// labels are drawn.
    /// </summary>
    private Interfaces apis;
    private InterfaceInfo api;
    private FunctionInfo function;
    private Rect rect;
    private Texture2D test;
    private bool listOpen;
    private bool functionOpen;

    public GUIStyle Style;
    public GUIStyle ResultStyle;
    public Rect ScrollRect = new Rect(100f, 40f, 320f, 220f);
    public Rect functionScrollRect = new Rect(100f, 70f, 320f, 220f);
    public Rect FormRect = new Rect(10f, 120f, 430f, 220f);
    public Vector2 ListButtonSize = new Vector2(200f, 20f);
    public Rect FormLabelRect = new Rect(10f, 40f, 70f, 25f);
    public Rect FormTextRect = new Rect(90f, 0f, 300f, 25f);
    public float FormSpace = 10f;
    public float ItemSpace = 25f;

    private Vector2 scrollPosition = Vector2.zero;
    private Vector2 functionScrollPosition = Vector2.zero;
    private Vector2 formScrollPosition = Vector2.zero;
    private Vector2 scrollViewVector = Vector2.zero;
    private string result = string.Empty;

    public float LineHeight = 23f;

    void OnGUICallback(Debuger d)
    {
        if (this.d == null)
        {
            rect = d.PanelRect;
            Communications.PrivateServer.Request<Interfaces>("DebugInterface", "GetDebugInfo", (Interfaces interfaces) =>
            {
                Debug.Log(interfaces.List.Count);
                apis = interfaces;
                // Selects the first interface and its first function, so the response needs at
                // least one interface whose Functions list is non-empty.
                api = apis.List[0];
                function = apis.List[0].Functions[0];
            });
        }
        this.d = d;
        rect = d.Window(gameObject, rect, DrawWindow, "Interface Debuger");
    }

    public void DrawWindow(int windowID)
    {
        float left = 10f;

        if (test != null)
        {
            GUI.DrawTexture(new Rect(0f, 0f, 50f, 50f), test);
        }

        if (GUI.Button(new Rect(2f, 2f, 30f, 30f), "X"))
        {
            d.CloseWindows(d.Children.IndexOf(gameObject));
        }

        GUI.Label(new Rect(left, 40f, 80f, 30f), "Interface");
        GUI.Label(new Rect(left, 70f, 80f, 30f), "Functions");
        // The third label reads PostDatas while the form is shown and switches to Responce once a
        // response is stored.
        GUI.Label(new Rect(left, 100f, 80f, 30f), string.IsNullOrEmpty(result) ? "PostDatas" : "Responce");

        if (apis != null)
        {
            if (GUI.Button(new Rect(ScrollRect.x, ScrollRect.y, ScrollRect.width, 25f), api.Name))
            {
                listOpen = !listOpen;
            }

            if (listOpen)
            {
                // Content height grows with the list. For example, 12 interfaces at 20 px give 240
                // px against a 220 px view, so the list scrolls.
                float listHeight = apis.List.Count * ListButtonSize.y;
                Rect listRect = new Rect(ScrollRect.x, ScrollRect.y + 25f, ScrollRect.width, ScrollRect.height);
                GUI.Box(listRect, string.Empty);
                scrollPosition = GUI.BeginScrollView(listRect, scrollPosition, new Rect(0f, 0f, ScrollRect.width - 17f, listHeight));
                for (int i = 0; i < apis.List.Count; i++)
                {
                    InterfaceInfo info = apis.List[i];
                    if (GUI.Button(new Rect(2f, i * ListButtonSize.y, ScrollRect.width - 20f, ListButtonSize.y), info.Name, Style))
                    {
                        // Picking an interface also resets the function to that interface's first
                        // one and clears result, so the form reappears.
                        api = info;
                        function = info.Functions[0];
                        result = string.Empty;
                        listOpen = false;
                    }
                }
                GUI.EndScrollView();
            }

            // The function button is hidden while the interface list, which covers this area, is
            // open.
            if (api != null && !listOpen)
            {
                if (GUI.Button(new Rect(functionScrollRect.x, functionScrollRect.y, functionScrollRect.width, 25f), function.Name))
                {
                    functionOpen = !functionOpen;
                }

                if (functionOpen)
                {
                    float listHeight = api.Functions.Count * ListButtonSize.y;
                    Rect listRect = new Rect(functionScrollRect.x, functionScrollRect.y + 25f, functionScrollRect.width, functionScrollRect.height);
                    GUI.Box(listRect, string.Empty);
                    functionScrollPosition = GUI.BeginScrollView(listRect, functionScrollPosition, new Rect(0f, 0f, ScrollRect.width - 17f, listHeight));
                    for (int i = 0; i < api.Functions.Count; i++)
                    {
                        FunctionInfo info = api.Functions[i];
                        if (GUI.Button(new Rect(2f, i * ListButtonSize.y, ScrollRect.width - 20f, ListButtonSize.y), info.Name, Style))
                        {
                            function = info;
                            result = string.Empty;
                            functionOpen = false;
                        }
                    }
                    GUI.EndScrollView();
                }
            }

            // The form appears only when both lists are closed and no response is held.
            if (function != null && !listOpen && !functionOpen && string.IsNullOrEmpty(result))
            {
                // Each row takes FormSpace plus the label height, so three parameters give 3 × 35
                // = 105 px of content.
                float formHeight = function.Params.Count * (FormSpace + FormLabelRect.height);
                GUI.Box(FormRect, string.Empty);
                formScrollPosition = GUI.BeginScrollView(FormRect, formScrollPosition, new Rect(0f, 0f, FormRect.width - 17f, formHeight));
                for (int i = 0; i < function.Params.Count; i++)
                {
                    // Row i's label sits at i × 35 + 5 and its text field at i × 35 + 2, so row 2
                    // gives 75 and 72.
                    Rect labelRect = new Rect(FormLabelRect.x, i * FormLabelRect.height + 5f + i * FormSpace, FormLabelRect.width, FormLabelRect.height);
                    Rect textRect = new Rect(FormTextRect.x, i * FormTextRect.height + 2f + i * FormSpace, FormTextRect.width, FormTextRect.height);
                    GUI.Label(labelRect, function.Params[i].Name + ":");
                    // TextField returns the edited text. Writing it back into the Param keeps it
                    // across repaints and makes it what Submit sends.
                    function.Params[i].Value = GUI.TextField(textRect, function.Params[i].Value);
                }
                GUI.EndScrollView();
            }
            else if (!listOpen && !functionOpen && !string.IsNullOrEmpty(result))
            {
                Rect resultRect = new Rect(FormRect);
                // Height is pieces × 23 + 23, so a 4-piece split gives 115 px. Splitting on each
                // newline character means a CR LF pair yields an extra empty piece.
                resultRect.height = result.Split(Environment.NewLine.ToCharArray()).Length * LineHeight + LineHeight;
                resultRect.x = 0f;
                resultRect.y = 0f;
                GUI.Box(FormRect, string.Empty);
                resultRect.width -= 17f;
                scrollViewVector = GUI.BeginScrollView(FormRect, scrollViewVector, resultRect);
                GUI.TextArea(resultRect, result, ResultStyle);
                GUI.EndScrollView();
            }

            if (GUI.Button(new Rect(330f, 350f, 105f, 30f), "Submit") && function != null)
            {
                Dictionary<string, string> postDatas = null;
                // With no parameters, postDatas stays null, the loop body never runs, and null is
                // passed to Request.
                if (function.Params.Count > 0)
                {
                    postDatas = new Dictionary<string, string>();
                }
                for (int i = 0; i < function.Params.Count; i++)
                {
                    postDatas.Add(function.Params[i].Name, function.Params[i].Value);
                }
                Communications.PrivateServer.Request(api.Name, function.Name, postDatas, (string response) =>
                {
                    // Storing the response swaps the form for the response view on later repaints.
                    result = response;
                });
            }
        }

        GUI.DragWindow(new Rect(0f, 0f, 10000f, 2000f));
    }

    /// <summary>
    /// Nested models mirror the debug info response: interfaces own functions, and functions own
    /// named parameters with editable values.
    /// </summary>
    public class Interfaces : BaseModel
    {
        public List<InterfaceInfo> List;
    }

    public class InterfaceInfo
    {
        public string Name;
        public List<FunctionInfo> Functions;
    }

    public class FunctionInfo
    {
        public string Name;
        public List<Param> Params;
    }

    public class Param
    {
        public string Name;
        public string Value;
        public string Description;
    }
}
