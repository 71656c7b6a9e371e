/*
 * Button with a Focus highlight tied to Selected, whose setter stores the flag and toggles Focus
 * when Focus is set. Awake forces it off, so a serialized true is discarded before Start
 * re-applies the stored value.
 */
using UnityEngine;

public class ItemButton : Button
{
    public tk2dBaseSprite sprite;
    public string Name;
    public GameObject Focus;

    [SerializeField]
    private bool selected = false;
    public bool Selected
    {
        get { return selected; }
        set
        {
            selected = value;
            if (Focus != null)
            {
                Focus.SetActive(value);
            }
        }
    }

    void Awake()
    {
        Selected = false;
    }

    void Start()
    {
        Selected = selected;
    }
}
