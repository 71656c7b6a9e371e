/*
 * Fades the colour of a sprite, a text or both from FromColor to ToColor over the set time with
 * iTween when the component starts, then removes itself.
 */
using UnityEngine;

/// <summary>
/// １回アニメーションして消えるコンポーネント
/// </summary>
public class tk2dColorAnimator : MonoBehaviour
{
    public tk2dBaseSprite Sprite;
    public tk2dTextMesh Text;
    public float time;
    public Color FromColor;
    public Color ToColor;
    public iTween.EaseType easetype= iTween.EaseType.linear;

    void Start()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from",this.FromColor,"to",this.ToColor , "time", time, "easetype", easetype, "onupdate", "OnUpdateColor","oncomplete","OnColorUpdated"));
    }

    public void OnUpdateColor(Color color)
    {
        if (this.Sprite != null)
        {
            Sprite.color = color;
        }

        if (this.Text != null)
        {
            Text.color = color;
        }
    }
    public void OnColorUpdated()
    {
        // Removes only this component. The sprite and text keep ToColor, and the GameObject stays.
        GameObject.Destroy(this);
    }
}
