using UnityEngine;

// A touchable widget. PanelBase raycasts the touch and reports press and release to it.
public class Control : MonoBehaviour
{
    public bool IsPressed;

    public virtual void OnPressed()
    {
        this.IsPressed = true;
    }

    public virtual void OnRelease()
    {
        this.IsPressed = false;
    }

    // Only the nearest panel above the control may drive it, and only while it is enabled.
    public virtual bool IsEnable(GameObject panel)
    {
        if (!this.enabled || !this.gameObject.activeInHierarchy)
        {
            return false;
        }
        for (Transform t = this.transform; t != null; t = t.parent)
        {
            PanelBase owner = t.GetComponent<PanelBase>();
            if (owner != null)
            {
                return owner.gameObject == panel;
            }
        }
        return false;
    }
}
