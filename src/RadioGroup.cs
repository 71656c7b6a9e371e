using System;
using System.Reflection;
using UnityEngine;

/// <summary>
///     กลุ่ม Groups ปุ่มวิทยุ
/// </summary>
public sealed class RadioGroup : MonoBehaviour {
    /// <summary>
    ///     กลุ่มปุ่ม
    /// </summary>
    public RadioButton[] Radios;

    /// <summary>
    ///     เป้า GameObject
    /// </summary>
    public GameObject Target;

    /// <summary>
    ///     วิธีการที่จะเรียก
    /// </summary>
    public string Method;

    /// <summary>
    ///     ต้นฉบับ GameObject
    /// </summary>
    public GameObject Source;

    /// <summary>
    ///     เนื้อหา GameObject การตั้งค่าส่วนประกอบเริ่มต้น
    /// </summary>
    public string Component;

    /// <summary>
    ///     การตั้งค่าสมาชิกเริ่มต้น
    /// </summary>
    public string Member;

    /// <summary>
    ///     เริ่มต้น
    /// </summary>
    private bool mIsInitialized;

    /// <summary>
    ///     Use this for initialization
    /// </summary>
    private void Start() {
        Initialize();
    }

    /// <summary>
    ///     ดำเนินการถอด GameObject
    /// </summary>
    private void OnDisable() {
        mIsInitialized = false;
    }

    /// <summary>
    ///     เริ่มต้น
    /// </summary>
    private void Initialize() {
        if (!mIsInitialized) {
            mIsInitialized = true;
            foreach (RadioButton button in Radios) {
                button.Group = this;
            }
            if (Source != null) {
                var component = Source.GetComponent(Component);
                if (component != null) {
                    var field = component.GetType().GetField(Member);
                    if (field != null) {
                        var val = Convert.ToString(field.GetValue(component));
                        foreach (RadioButton button in Radios) {
                            button.Checked = button.Value != null && button.Value.Equals(val);
                            button.UpdateState();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    ///     ได้รับการเลือก
    /// </summary>
    public void Select(RadioButton button) {
        foreach (RadioButton realBtn in Radios) {
            realBtn.Checked = realBtn.Equals(button);
            if (realBtn.Checked && Target != null && !string.IsNullOrEmpty(Method)) {
                Target.SendMessage(Method, realBtn.Value, SendMessageOptions.DontRequireReceiver);
            }
            realBtn.UpdateState();
        }
    }
}
