/*
 * Each change rebuilds the code from the digit buttons and compares it with Answer. The first
 * match stores the S4PasswordBox flag, which makes later calls return at once, even after a
 * restart. It then plays the unlock sound and shows Open on each unfinished password box in the
 * current chapter, inactive ones included.
 */
using UnityEngine;

// The chapter-4 safe: its NumberButtons must show Answer to open the password box.
public class S4Kinko : EscapeInformation
{
    public NumberButton[] Numbers;

    public string Answer;

    public void OnValueChanged()
    {
        if (PlayerPrefs.GetInt("S4PasswordBox", 0) == 1)
        {
            return;
        }
        string code = string.Empty;
        foreach (NumberButton number in Numbers)
        {
            // Digits join in array order, so buttons showing 1, 2 and 3 give "123".
            code += number.Number;
        }
        if (code != Answer)
        {
            return;
        }
        PlayerPrefs.SetInt("S4PasswordBox", 1);
        PlayerPrefs.Save();
        GameManager.Sound.PlaySE(Sounds.se_keyopen);
        foreach (S4PassowrdBoxTouchEventItem box in EscapeGameController.Instance.CurrentChapter.GetComponentsInChildren<S4PassowrdBoxTouchEventItem>(true))
        {
            if (!box.IsCompleted)
            {
                box.Open.SetActive(true);
            }
        }
    }
}
