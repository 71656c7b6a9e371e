/*
 * This is a light switch tied to the BlueLight item. Before BlueLight starts, it toggles normally.
 * After it starts but before it completes, touches only show a hint. Once it is complete,
 * switching on uses a blue colour at intensity 5 and also shows Xue. The on or off state is saved
 * under SaveKey, and each switch-on calls Complete.
 */
using UnityEngine;

public class S32LightOnOffTouchEventItem : LightOnOffTouchEventItem {
    public EventItem BlueLight;
    public GameObject Xue;

    void Awake() {
        Xue.SetActive(false);
        IsOn = this.GetData<bool>(SaveKey + "IsOn", IsOn);
        // If BlueLight has started but not completed, the collider and light object stay as set in
        // the scene, and Xue stays hidden.
        if(BlueLight.IsStart) {
            if(BlueLight.IsCompleted) {
                LightCollider.SetActive(!IsOn);
                LightObject.SetActive(IsOn);
                Xue.SetActive(IsOn);
            }
        } else {
            LightCollider.SetActive(!IsOn);
            LightObject.SetActive(IsOn);
        }
    }

    #region implemented abstract members of TouchEventItem
    public override void OnTouch(GameObject gameObject) {
        GameManager.Sound.PlaySE(TouchSound);
        if(BlueLight.IsStart) {
            if(BlueLight.IsCompleted) {
                // These are assigned on every touch after completion, including touches that
                // switch the light off, so OnIntensity is 5 from then on.
                OnIntensity = 5f;
                lightController.SetColor(new Color(0.1764706f, 0.1764706f, 1f));
            } else {
                Singleton<GUIGroup>.Instance.Text.Show(Strings.text_s3light);
                return;
            }
        }
        if (IsOn) {
            IsOn = false;
            lightController.SetIntensity (OffIntensity);
            LightCollider.SetActive(true);
        } else {
            IsOn = true;
            lightController.SetIntensity (OnIntensity);
            LightCollider.SetActive(false);
        }
        // Xue follows the switch only after BlueLight completes; before that it stays hidden.
        if(BlueLight.IsCompleted) {
            Xue.SetActive(IsOn);
        }
        LightObject.SetActive(IsOn);
        SetData(SaveKey + "IsOn", IsOn);
        SaveData ();
        OnChange (IsOn);
    }

    public virtual void OnChange (bool ison)
    {
        if(ison) {
            Complete();
        }
    }

    #endregion
}
