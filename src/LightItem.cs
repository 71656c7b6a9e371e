/*
 * Switches between an on sprite and an off sprite. Awake forces the off state, and Initialize then
 * sets the real state.
 */
using UnityEngine;

public class LightItem : MonoBehaviour
{
    public tk2dBaseSprite On;

    public tk2dBaseSprite Off;

    public bool _isOn;

    public int X;

    public int Y;

    public bool IsOn
    {
        get
        {
            return this._isOn;
        }
        set
        {
            // Exactly one of the two sprite objects is active at any time.
            this._isOn = value;

            this.On.gameObject.SetActive(value);

            this.Off.gameObject.SetActive(!value);
        }
    }

    private void Awake()
    {
        this.IsOn = false;
    }

    public void Initialize(bool on)
    {
        this.IsOn = on;
    }
}
