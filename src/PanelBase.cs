/*
 * Turns touch and left-mouse input into press, release, click and scroll callbacks for a panel's
 * controls, and handles the Escape key. Each frame while Status is Showed and no fade is running,
 * Update merges a single touch and the mouse into one phase and position, then raycasts from
 * GUICamera against LayerMask. It pairs the Control hit on press with the object under the pointer
 * on release. PressedPosition and ScrollDistance separate a drag from a tap. Sub-panels pushed
 * onto a panel block its Escape handling until they are disabled and remove themselves; Start
 * creates that stack, so it must run before Push or Update.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
///     ฉากฐานหน่วย
/// </summary>
public class PanelBase : MonoBehaviour {
    /// <summary>
    ///     ภาพการแสดงฉากสถานะ
    /// </summary>
    public enum PanelStatus {
        /// <summary>
        ///     ยังคงอยู่
        /// </summary>
        Stay,

        /// <summary>
        ///     การดำเนินการภาพกำลังแสดง
        /// </summary>
        Showing,

        /// <summary>
        ///     ดำเนินการภาพแสดงผล
        /// </summary>
        Showed,

        /// <summary>
        ///     กำลังซ่อน
        /// </summary>
        Hideing,

        /// <summary>
        ///     ซ่อน
        /// </summary>
        Hided
    }

    /// <summary>
    ///     เลเยอร์ที่ใช้ตรวจจับการสัมผัส
    /// </summary>
    public LayerMask LayerMask;

    /// <summary>
    ///     ปุ่ม Escape ถูกกดอยู่หรือไม่
    /// </summary>
    private bool IsEscapePressed;

    /// <summary>
    ///     วัตถุที่เริ่มการสัมผัสหรือคลิก
    /// </summary>
    private Transform mTouchStartObject;

    /// <summary>
    ///     ตำแหน่งสัมผัสกดหรือตำแหน่งที่คลิกเมาส์
    /// </summary>
    private Vector2 PressedPosition;

    /// <summary>
    ///     ไม่ว่าจะกดหรือไม่
    /// </summary>
    private bool IsTouchPressed;

    /// <summary>
    ///     คลิกเมาส์
    /// </summary>
    private bool IsMousePressed;

    /// <summary>
    ///     เลื่อนได้หรือไม่
    /// </summary>
    public bool Scrollable;

    /// <summary>
    ///     การแก้ไขระยะทางการเลื่อน
    /// </summary>
    public float ScrollDistance;

    /// <summary>
    ///     กล้อง GUI
    /// </summary>
    public Camera GUICamera;

    /// <summary>
    ///     แผง รอง แผง
    /// </summary>
    private Stack<PanelBase> SubPanels;

    /// <summary>
    ///     ผู้ครอบครองของฉากนี้
    /// </summary>
    private PanelBase Owner;

    /// <summary>
    ///     ภาพการแสดงฉากสถานะ
    /// </summary>
    public PanelStatus Status;

    /// <summary>
    ///     Start
    /// </summary>
    protected virtual void Start() {
        SubPanels = new Stack<PanelBase>();
        // Falls back to the display's UI camera only when none is assigned in the inspector.
        if (GUICamera == null) {
            GUICamera = GameManager.Display.UICamera;
        }
    }

    /// <summary>
    ///     Update
    /// </summary>
    protected virtual void Update() {
        // Input is ignored during show and hide transitions and after hiding, so controls cannot
        // be pressed mid-transition.
        if (Status != PanelStatus.Showed) {
            return;
        }
        if (Singleton<GUIGroup>.Instance.IsFadeing) {
            return;
        }
        // รัฐสัมผัสหน้าจอ
        var touchPhase = TouchPhase.Stationary;
        var touchPosition = Vector2.zero;
        // Exactly one touch counts. With two or more fingers, touch is treated as not pressed, and
        // the phase stays Stationary unless the mouse acts.
        if (Input.touchCount == 1) {
            touchPhase = Input.GetTouch(0).phase;
            touchPosition = Input.GetTouch(0).position;
            IsTouchPressed = true;
        } else {
            IsTouchPressed = false;
        }
        // Mouse state is read after touch, so a mouse press, release or hold this frame overrides
        // the touch phase and position.
        if (Input.GetMouseButtonDown(0)) {
            touchPhase = TouchPhase.Began;
            touchPosition = Input.mousePosition;
            IsMousePressed = true;
        } else if (Input.GetMouseButtonUp(0)) {
            touchPhase = TouchPhase.Ended;
            touchPosition = Input.mousePosition;
            IsMousePressed = false;
        } else if (Input.GetMouseButton(0)) {
            touchPhase = TouchPhase.Moved;
            touchPosition = Input.mousePosition;
        } else {
            IsMousePressed = false;
        }
        // Stationary frames skip this block; only Began and Ended reach the raycast.
        if (touchPhase == TouchPhase.Ended || touchPhase == TouchPhase.Began) {
            // เลื่อนได้หรือไม่
            if (Scrollable) {
                // PressedPosition is recorded only for scrollable panels, and the Moved branch
                // below also runs only for them.
                if (touchPhase == TouchPhase.Began) {
                    PressedPosition = touchPosition;
                    OnPressed(touchPosition);
                } else if (touchPhase == TouchPhase.Ended && Vector2.Distance(PressedPosition, touchPosition) > ScrollDistance) {
                    // OnScrollFinish runs before the raycast. Example: ScrollDistance 20, press at
                    // (100,100), release at (100,130): the distance is 30, which exceeds 20, so
                    // the scroll finishes.
                    OnScrollFinish(PressedPosition, touchPosition);
                }
            }
            // ยิงรังสี
            RaycastHit hit;
            var ray = GUICamera.ScreenPointToRay(touchPosition);
            if (Physics.Raycast(ray, out hit, float.MaxValue, LayerMask)) {
                if (touchPhase == TouchPhase.Began) {
                    // Only objects under this panel's transform can start a press, so hits on
                    // other panels' controls are ignored. The Control must also report itself
                    // enabled for this panel.
                    if (hit.transform.IsChildOf(transform)) {
                        var control = hit.transform.GetComponent<Control>();
                        if (control != null && control.IsEnable(gameObject)) {
                            mTouchStartObject = hit.transform;
                            control.OnPressed();
                        }
                    }
                } else if (touchPhase == TouchPhase.Ended && mTouchStartObject != null) {
                    // The release goes to the object pressed at the start, even if the pointer
                    // ends elsewhere. A click needs the same transform to be hit at both press and
                    // release.
                    try {
                        var control = mTouchStartObject.GetComponent<Control>();
                        if (control != null && control.IsEnable(gameObject)) {
                            control.OnRelease();
                        }
                        if (mTouchStartObject == hit.transform) {
                            var button = mTouchStartObject.GetComponent<ButtonBase>();
                            if (button != null && button.IsEnable(gameObject)) {
                                button.OnClick(gameObject);
                            }
                        }
                    } finally {
                        // Cleared in finally so that a callback that throws cannot leave a stale
                        // pressed object for the next touch.
                        mTouchStartObject = null;
                    }
                }
            } else // หากไม่โดนปุ่ม ให้ปล่อยปุ่มที่กดไว้
            if (touchPhase == TouchPhase.Ended && mTouchStartObject != null) {
                // A release that hits no collider still releases the pressed control, here without
                // the IsEnable check, so the control does not stay pressed.
                try {
                    var control = mTouchStartObject.GetComponent<Control>();
                    if (control != null) {
                        control.OnRelease();
                    }
                } finally {
                    mTouchStartObject = null;
                }
            }
        }// กำลังลากนิ้วหรือเมาส์
        else if (Scrollable && touchPhase == TouchPhase.Moved) {
            // Dragging counts only while a single touch or the left mouse button is down.
            if ((IsTouchPressed || IsMousePressed)) {
                // ถ้ามันสัมผัสไม่เริ่มต้นหรือการย้ายสัมผัสเป็นพอ
                if (mTouchStartObject == null || Vector2.Distance(PressedPosition, touchPosition) > ScrollDistance) {
                    // ปล่อยปุ่มที่เริ่มสัมผัสไว้
                    if (mTouchStartObject != null) {
                        // Once a drag passes ScrollDistance, the pressed control is released and
                        // forgotten, so lifting the pointer later produces no click.
                        try {
                            var control = mTouchStartObject.GetComponent<Control>();
                            if (control != null) {
                                control.OnRelease();
                            }
                        } finally {
                            mTouchStartObject = null;
                        }
                    }
                    // Measured from the original press point, not the previous frame. Example:
                    // ScrollDistance 20 and press at (100,100): at (100,115) the distance is 15,
                    // so a held control blocks scrolling; at (100,125) the distance is 25, so the
                    // control is released and scrolling starts.
                    OnScrolling(PressedPosition, touchPosition);
                }
            }
        }
        // ปุ่มย้อนกลับ
        if (Input.GetKey(KeyCode.Escape)) {
            // IsEscapePressed stays true while the key is held, so one press calls OnEscape at
            // most once. An open sub-panel suppresses it.
            if (!IsEscapePressed) {
                IsEscapePressed = true;
                if (Status == PanelStatus.Showed && SubPanels.Count == 0) {
                    OnEscape();
                }
            }
        } else {
            IsEscapePressed = false;
        }
    }

    /// <summary>
    ///     แผงเพิ่มรองใหม่
    /// </summary>
    public void Push(PanelBase panel) {
        // Owner lets the sub-panel remove itself from this stack in its own OnDisable.
        panel.Owner = this;
        SubPanels.Push(panel);
    }

    /// <summary>
    ///     ปิดใช้งาน
    /// </summary>
    private void OnDisable() {
        if (Owner != null) {
            // A stack enumerates top to bottom and the Stack constructor pushes in order, so
            // Reverse keeps the original order. Example: top-to-bottom C, B, A minus B gives C, A;
            // reversed that is A, C, pushed back with C on top.
            Owner.SubPanels = new Stack<PanelBase>(Owner.SubPanels.Where(p => p != this).Reverse());
            Owner = null;
        }
    }

    /// <summary>
    ///     กดรับการตอบสนอง
    /// </summary>
    protected virtual void OnPressed(Vector2 position) {
    }

    /// <summary>
    ///     เมื่อได้รับการตอบสนองเปิด
    /// </summary>
    protected virtual void OnReleased(Vector2 position) {
    }

    /// <summary>
    ///     กด Escape หรือปุ่มย้อนกลับของ Android
    /// </summary>
    protected virtual void OnEscape() {
    }

    /// <summary>
    ///     เลื่อนการตอบสนอง
    /// </summary>
    protected virtual void OnScrolling(Vector2 oldPosition, Vector2 position) {
    }

    /// <summary>
    ///     สิ้นสุดการเลื่อน
    /// </summary>
    protected virtual void OnScrollFinish(Vector2 oldPosition, Vector2 position) {
    }
}
