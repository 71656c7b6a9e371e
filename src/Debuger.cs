using System.Collections.Generic;
using UnityEngine;

// The OnGUI debug host: one button per child opens its window; each open child draws it in its
// OnGUICallback(Debuger), with the child's index in Children as the window id.
public class Debuger : MonoBehaviour
{
    public Rect PanelRect = new Rect(200f, 10f, 500f, 400f);

    public List<GameObject> Children = new List<GameObject>();

    private List<int> opened = new List<int>();

    void OnGUI()
    {
        for (int i = 0; i < this.Children.Count; i++)
        {
            if (GUI.Button(new Rect(10f, 10f + 40f * i, 160f, 30f), this.Children[i].name) && !this.opened.Contains(i))
            {
                this.opened.Add(i);
            }
        }
        foreach (int i in this.opened.ToArray())
        {
            this.Children[i].SendMessage("OnGUICallback", this);
        }
    }

    public Rect Window(GameObject child, Rect rect, GUI.WindowFunction func, string title)
    {
        return GUI.Window(this.Children.IndexOf(child), rect, func, title);
    }

    public void CloseWindows(int id)
    {
        this.opened.Remove(id);
    }
}
