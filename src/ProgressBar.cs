/*
 * Shows progress by scaling the Bar transform's x axis to Current divided by Total, either at once
 * or through an iTween value tween that calls a callback when done. The setters clamp both values,
 * and the scale changes only when UpdateProgress is called.
 */
using System;
using UnityEngine;

/// <summary>
///     เนื้อหา ProgressBar
/// </summary>
public class ProgressBar : MonoBehaviour {
    /// <summary>
    ///     ค่าปัจจุบันพื้นฐาน
    /// </summary>
    [SerializeField] private float current;

    /// <summary>
    ///     ความเร็วการวาดภาพ
    /// </summary>
    public float Speed = 0.5f;

    /// <summary>
    ///     ความจุทั้งหมดพื้น
    /// </summary>
    [SerializeField] private float total = 100;

    /// <summary>
    ///     ความจุทั้งหมดรวม
    /// </summary>
    public float Total {
        get {
            return total;
        }
        set {
            // The lower bound of 1 keeps the division in UpdateProgress away from zero.
            total = Mathf.Clamp(value, 1, int.MaxValue);
        }
    }

    /// <summary>
    ///     ค่าปัจจุบัน
    /// </summary>
    public float Current {
        get {
            return current;
        }
        set {
            current = Mathf.Clamp(value, 0, total);
        }
    }

    /// <summary>
    ///     อัปเดตความคืบหน้า
    /// </summary>
    public void UpdateProgress() {
        // Example: current 30 and total 120 give an x scale of 0.25.
        Bar.localScale = new Vector3(current / total, 1, 1);
    }

    /// <summary>
    ///     อัปเดตความคืบหน้าแบบภาพเคลื่อนไหว
    /// </summary>
    public void UpdateProgress(Action callback) {
        // Tweens from the bar's present scale using speed rather than a fixed time, so larger
        // changes take longer. iTween hands the callback to OnOperationComplete through
        // oncompleteparams.
        iTween.ValueTo(
            gameObject,
            iTween.Hash(
                "from", Bar.localScale,
                "to", new Vector3(current / total, 1, 1),
                "speed", Speed,
                "easetype", iTween.EaseType.linear,
                "onupdate", "OnScaleUpdate",
                "oncomplete", "OnOperationComplete",
                "oncompleteparams", callback
                )
                );
    }

    /// <summary>
    ///     อัพเดทขนาด
    /// </summary>
    private void OnScaleUpdate(Vector3 scale) {
        Bar.localScale = scale;
    }

    /// <summary>
    ///     ดำเนินการเสร็จสิ้น
    /// </summary>
    private void OnOperationComplete(Action callback) {
        if (callback != null) {
            callback();
        }
    }

    /// <summary>
    ///     แถบของ ProgressBar
    /// </summary>
    public Transform Bar;
}
