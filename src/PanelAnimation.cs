using System;
using UnityEngine;

/// <summary>
///     ฉากยูนิตภาพเคลื่อนไหว
/// </summary>
public class PanelAnimation : ScriptableObject {
    /// <summary>
    ///     ภาพเคลื่อนไหวพื้นหลัง
    /// </summary>
    public PanelAnimationParameters Background;

    /// <summary>
    ///     การเคลื่อนไหวภาพด้านหน้า
    /// </summary>
    public PanelAnimationParameters Foreground;
}

/// <summary>
///     ฉากภาพเคลื่อนไหวภาพหน่วย
/// </summary>
[Serializable]
public class PanelAnimationParameters {
    /// <summary>
    ///     เปิดใช้งานการเปลี่ยนสี
    /// </summary>
    public bool EnableColor;
    /// <summary>
    ///     สีเริ่มต้น
    /// </summary>
    public Color ColorFrom = new Color(1, 1, 1, 1);
    /// <summary>
    ///     สีสิ้นสุด
    /// </summary>
    public Color ColorTo = new Color(1, 1, 1, 1);
    /// <summary>
    ///     สีเปลี่ยนเวลา
    /// </summary>
    public float ColorTime;
    /// <summary>
    ///     ประเภทสีเปลี่ยน
    /// </summary>
    public iTween.EaseType ColorEaseType = iTween.EaseType.linear;
    /// <summary>
    ///     สีเปลี่ยนเวลาชะลอช่วงเวลา
    /// </summary>
    public float ColorDelay;
    /// <summary>
    ///     ไม่สนใจมาตราส่วนเวลาในการเปลี่ยนสี
    /// </summary>
    public bool ColorIgnoreTimeScale;
    /// <summary>
    ///     ปรับสีแบบวนซ้ำหรือไม่
    /// </summary>
    public bool ColorRecursively;
    /// <summary>
    ///     เปิดใช้งานการเคลื่อนไหว
    /// </summary>
    public bool EnableMove;
    /// <summary>
    ///     การเคลื่อนไหวเริ่มต้น
    /// </summary>
    public Vector3 MoveFrom;
    /// <summary>
    ///     สิ้นสุดในการเคลื่อนไหว
    /// </summary>
    public Vector3 MoveTo;
    /// <summary>
    ///     การเคลื่อนไหวในช่วงเวลา
    /// </summary>
    public float MoveTime;
    /// <summary>
    ///     การเคลื่อนไหวที่ล่าช้าหลาย
    /// </summary>
    public float MoveDelay;
    /// <summary>
    ///     ประเภทการวนในการเคลื่อนไหว
    /// </summary>
    public iTween.EaseType MoveEaseType = iTween.EaseType.linear;
    /// <summary>
    ///     ไม่สนใจมาตราส่วนเวลาในการเคลื่อนไหว
    /// </summary>
    public bool MoveIgnoreTimeScale;
    /// <summary>
    ///     เปิดใช้งานการปรับขนาด
    /// </summary>
    public bool EnableScale;
    /// <summary>
    ///     ขนาดเริ่มต้น
    /// </summary>
    public Vector3 ScaleFrom;
    /// <summary>
    ///     ขนาดสิ้นสุด
    /// </summary>
    public Vector3 ScaleTo;
    /// <summary>
    ///     เวลาในการปรับขนาด
    /// </summary>
    public float ScaleTime;
    /// <summary>
    ///     การปรับขนาดที่ล่าช้า
    /// </summary>
    public float ScaleDelay;
    /// <summary>
    ///     ประเภทการวนในการปรับขนาด
    /// </summary>
    public iTween.EaseType ScaleEaseType = iTween.EaseType.linear;
    /// <summary>
    ///     ไม่สนใจมาตราส่วนเวลาในการปรับขนาด
    /// </summary>
    public bool ScaleIgnoreTimeScale;
    /// <summary>
    ///     เปิดใช้งานการหมุน
    /// </summary>
    public bool EnableRotation;
    /// <summary>
    ///     ปริมาณการหมุน
    /// </summary>
    public Vector3 RotationAmount;
    /// <summary>
    ///     การหมุนในช่วงเวลา
    /// </summary>
    public float RotationTime;
    /// <summary>
    ///     การหมุนที่ล่าช้า
    /// </summary>
    public float RotationDelay;
    /// <summary>
    ///     ประเภทการวนหมุน
    /// </summary>
    public iTween.EaseType RotationEaseType = iTween.EaseType.linear;
    /// <summary>
    ///     ไม่สนใจมาตราส่วนเวลาในการหมุน
    /// </summary>
    public bool RotationIgnoreTimeScale;
}
