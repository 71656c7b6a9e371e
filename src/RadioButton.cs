/// <summary>
///     วิทยุปุ่ม
/// </summary>
public sealed class RadioButton : ButtonBase {
    /// <summary>
    ///     ไม่ว่าจะตรวจสอบ
    /// </summary>
    public bool Checked;

    /// <summary>
    ///     ค่าปุ่ม
    /// </summary>
    public string Value;

    /// <summary>
    ///     กลุ่มของปุ่มวิทยุ
    /// </summary>
    [System.NonSerialized] public RadioGroup Group;

    /// <summary>
    ///     เมื่อกดปุ่ม
    /// </summary>
    public override void OnPressed() {
        Group.Select(this);
    }

    /// <summary>
    ///     เมื่อปล่อยปุ่ม
    /// </summary>
    public override void OnRelease() {
    }

    /// <summary>
    ///     อัปเดตสถานะของปุ่ม
    /// </summary>
    public void UpdateState() {
        if (Checked) {
            SetButtonState(true);
        } else {
            SetButtonState(false);
        }
    }
}
