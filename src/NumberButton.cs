/*
 * One digit of a number lock. Start restores the digit saved under saveKey and keeps the inspector
 * value if nothing is saved. OnTouch steps it from 0 to 9 and wraps 9 to 0, saves it and notifies
 * Info.
 */
using UnityEngine;

public class NumberButton : Button {

    public int Number;
    public tk2dTextMesh NumberValue;
    public S4Kinko Info;
    public string saveKey;

    public override void Start()
    {
        Number = PlayerPrefs.GetInt(saveKey, Number);
        NumberValue.text = Number.ToString();
    }

	void OnTouch () 
    {
        Number++;
        if (Number > 9)
        {
            Number = 0;
        }
        PlayerPrefs.SetInt(saveKey, Number);
        NumberValue.text = Number.ToString();
        Info.OnValueChanged();
    }
}
