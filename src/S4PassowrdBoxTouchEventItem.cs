/*
 * On Start, shows the Open object when PlayerPrefs holds 1 under "S4PasswordBox" and the item is
 * not yet completed.
 */
using UnityEngine;

public class S4PassowrdBoxTouchEventItem : TouchEventItem
{
    public GameObject Open;

    private void Start()
    {
        // An absent key reads as the default 0, so the box stays closed.
        if (PlayerPrefs.GetInt("S4PasswordBox", 0) == 1 && !IsCompleted)
        {
            Open.SetActive(true);
        }
    }
}
