using UnityEngine;

// A click sends Method (default: this object's name) to Target (default: the panel that was
// touched) with GetParameter's value: the button itself unless Parameter names a string.
public class Button : ButtonBase
{
    public GameObject Target;

    public string Method;

    public string Parameter;

    public GameObject Tag;

    public virtual void Start()
    {
        this.SetButtonState(false);
    }

    public override void OnClick(GameObject sender)
    {
        base.OnClick(sender);
        GameObject target = this.Target != null ? this.Target : sender;
        string method = string.IsNullOrEmpty(this.Method) ? this.name : this.Method;
        target.SendMessage(method, this.GetParameter(this.Parameter));
    }

    protected virtual object GetParameter(string parameter)
    {
        if (string.IsNullOrEmpty(parameter))
        {
            return this;
        }
        return parameter;
    }
}
