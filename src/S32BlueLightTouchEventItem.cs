/*
 * When started, this turns the light off, enables the touch collider and hides the light object.
 * On completion it plays the light-set sound only the first time, guarded by a global PlayerPrefs
 * key that is not prefixed by SaveKey.
 */
using UnityEngine;

public class S32BlueLightTouchEventItem : TouchEventItem {
    public LightController light;
    public GameObject LightCollider;
    public GameObject LightObject;
    #region implemented abstract members of EventItem

    public override void EventStart() {
        base.EventStart ();
        light.SetIntensity (0f);
        LightCollider.SetActive(true);
        LightObject.SetActive(false);
    }

    public override void Complete ()
    {
        base.Complete ();
        if(PlayerPrefs.GetInt("Isbluelight", 0) == 0) {
            PlayerPrefs.SetInt("Isbluelight", 1);
            GameManager.Sound.PlaySE(Sounds.se_lightset);
        }
    }

    #endregion
}
