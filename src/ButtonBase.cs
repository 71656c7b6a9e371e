using UnityEngine;

public class ButtonBase : Control
{
    // The sprite that shows the state; a null Style leaves the look unchanged.
    public tk2dBaseSprite Style;

    public string NormalSprite;

    public string PressedSprite;

    public override void OnPressed()
    {
        base.OnPressed();
        this.SetButtonState(true);
    }

    public override void OnRelease()
    {
        base.OnRelease();
        this.SetButtonState(false);
    }

    public virtual void OnClick(GameObject sender)
    {
        GameManager.Sound.PlaySE(Sounds.se_btn);
    }

    // Shows the pressed (or checked) look: the pressed sprite if named, else a darker tint.
    public void SetButtonState(bool pressed)
    {
        if (this.Style == null)
        {
            return;
        }
        string sprite = pressed ? this.PressedSprite : this.NormalSprite;
        if (!string.IsNullOrEmpty(sprite))
        {
            this.Style.SetSprite(sprite);
        }
        else
        {
            float v = pressed ? 0.6f : 1f;
            this.Style.color = new Color(v, v, v, this.Style.color.a);
        }
    }
}
