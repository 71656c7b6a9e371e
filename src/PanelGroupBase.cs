using UnityEngine;

/// <summary>
///     ฐานกลุ่มฉากยูนิต
/// </summary>
public abstract class PanelGroupBase : MonoBehaviour {
    /// <summary>
    ///     มองเห็นได้หรือไม่
    /// </summary>
    public bool Visible {
        get {
            return gameObject.activeInHierarchy;
        }
    }
}
