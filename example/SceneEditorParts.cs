// The components that only the editor places (no game code adds them): in Chapter01, a text box
// inside the notebook's detail (TextBox, opened by a tap) and a marble that the device's tilt pulls
// (GravityChecker); in Chapter02, a wide picture panned inside the window's detail (InnerRoom);
// beside the small games' views, a camera of its own that the mouse moves, pans and zooms
// (CameraController). Each room item stands where no panel's button is pressed over it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static partial class Scene
{
    static void EditorParts(int chapter, Transform room)
    {
        if (chapter == 0)
        {
            EscapeInformation note = Content<EscapeInformation>(Item<TouchEventItem>(room, "Notebook", -200, -220), "Note");
            TextBoxOpener opener = Touch<TextBoxOpener>("TextBox", note.transform, 0, 0, "Open");
            opener.GetComponent<BoxCollider>().size = new Vector3(400, 80, 10);
            opener.Target = opener.gameObject;
            TextBox box = opener.gameObject.AddComponent<TextBox>();
            GameObject text = Text("Text", opener.transform, "", 0, 0, -1).gameObject;
            text.SetActive(false);
            SetField(box, "m_Text", text.AddComponent<Label>());
            SetField(box, "m_Placeholder", Text("Placeholder", opener.transform, "Tap to write", 0, 0, -1).gameObject.AddComponent<Label>());

            GravityChecker dish = Sprite("Dish", room, "dish", 200, -220).gameObject.AddComponent<GravityChecker>();
            dish.Point = Sprite("Marble", dish.transform, "marble", 0, 0, -1).gameObject;
            dish.SensitivityX = dish.SensitivityY = 8f;
        }
        else if (chapter == 1)
        {
            // Range holds the picture's world x within -200..200 and its y at 0 (the detail's centre).
            EscapeInformation view = Content<EscapeInformation>(Item<TouchEventItem>(room, "Window", -200, -220), "View");
            Sprite("Wide", view.transform, "room_wide", 0, 0).gameObject.AddComponent<InnerRoom>().Range = new Rect(-200, 0, 200, 0);
        }
    }

    static void CameraView(EscapeGameController escape)
    {
        Camera camera = ViewCamera("Camera", escape, 5);
        camera.gameObject.AddComponent<CameraController>().target = Sprite("Target", camera.transform.parent, "target", 0, 0).transform;
    }

    // A private field that the editor's inspector sets.
    static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    // Where the editor's parts stand now, in world units (a camera's size is its half height).
    static void EditorParts(List<string> lines)
    {
        foreach (Transform root in Roots())
        {
            foreach (InnerRoom wide in root.GetComponentsInChildren<InnerRoom>())
            {
                lines.Add("InnerRoom: " + wide.name + " at " + At(wide.transform.position));
            }
            foreach (GravityChecker dish in root.GetComponentsInChildren<GravityChecker>())
            {
                lines.Add("GravityChecker: " + dish.Point.name + " at " + At(dish.Point.transform.localPosition));
            }
            foreach (CameraController view in root.GetComponentsInChildren<CameraController>())
            {
                lines.Add(string.Format(CultureInfo.InvariantCulture, "CameraController: {0} at {1} size {2:0.#}, {3} at {4}", view.name, At(view.transform.position), view.GetComponent<Camera>().orthographicSize, view.target.name, At(view.target.position)));
            }
        }
    }

    static string At(Vector3 p)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0:0.#},{1:0.#}", p.x, p.y);
    }
}

// The editor's wiring of a TextBox: a tap opens its keyboard, and the text it hands back is logged.
public class TextBoxOpener : Button
{
    protected override object GetParameter(string parameter)
    {
        return new Action<string>(text => Debug.Log("TextBox: " + text));
    }
}
