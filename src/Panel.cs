/*
 * Plays a panel's show and hide transitions by starting iTween color, move, scale and rotation
 * tweens on its Background and Foreground sprites, using the settings in ShowAnimation and
 * HideAnimation. Show and Hide set Status to Showing or Hideing, run a hook and start the tweens.
 * The one tween with the largest delay plus time carries the completion callback, which sets
 * Status to Showed, or deactivates the panel and sets Hided. Showing locks the
 * EscapeGameController's current chapter, and a completed hide unlocks it. Color tweens report
 * back to handlers named in strings through iTween's onupdate, so those handler names must not
 * change.
 */
using System.Collections;
using UnityEngine;

/// <summary>
///     ฉากยูนิต
/// </summary>
public class Panel : PanelBase {
    /// <summary>
    ///     ภาพเคลื่อนไหวตอนแสดง
    /// </summary>
    public PanelAnimation ShowAnimation;

    /// <summary>
    ///     ภาพเคลื่อนไหวตอนซ่อน
    /// </summary>
    public PanelAnimation HideAnimation;

    /// <summary>
    ///     ภาพพื้นหลังของฉาก
    /// </summary>
    public tk2dBaseSprite Background;

    /// <summary>
    ///     ภาพพื้นเบื้องหน้าของฉาก
    /// </summary>
    public tk2dBaseSprite Foreground;

    /// <summary>
    ///     กด Escape หรือปุ่มย้อนกลับของ Android
    /// </summary>
    protected override void OnEscape() {
        // PanelBase.Update calls this only while the panel is Showed and has no sub-panels, so
        // Escape hides only the topmost visible panel.
        Hide();
    }

    /// <summary>
    ///     การดำเนินการภาพกำลังแสดง
    /// </summary>
    protected virtual void OnPanelShowing() {
        // Runs before any tween starts. The chapter lock is skipped when there is no controller
        // instance or no current chapter, and OnPanelHided applies the same checks before it
        // unlocks.
        Singleton<GUIGroup>.Instance.Text.Stop();
        if (EscapeGameController.Instance != null && EscapeGameController.Instance.CurrentChapter != null) {
            EscapeGameController.Instance.CurrentChapter.Lock();
        }
    }

    /// <summary>
    ///     ดำเนินการภาพแสดงผลที่แสดง
    /// </summary>
    protected virtual void OnPanelShowed() {
    }

    /// <summary>
    ///     กำลังซ่อน
    /// </summary>
    protected virtual void OnPanelHideing() {
    }

    /// <summary>
    ///     ซ่อนแล้ว
    /// </summary>
    protected virtual void OnPanelHided() {
        // Called from OnBackComplete after the panel's object has been deactivated, so the chapter
        // stays locked until a hide has fully finished.
        if (EscapeGameController.Instance != null && EscapeGameController.Instance.CurrentChapter != null) {
            EscapeGameController.Instance.CurrentChapter.UnLock();
        }
    }

    /// <summary>
    ///     แสดงฉาก
    /// </summary>
    public virtual void Show() {
        // Activation comes first so the panel and its children are active while the tweens play.
        // Status stays Showing until OnForeComplete runs.
        gameObject.SetActive(true);
        Status = PanelStatus.Showing;
        // The hook runs before StartShow, so a subclass sees Showing and the chapter is already
        // locked when the first tween value is applied.
        OnPanelShowing();
        StartShow();
    }

    /// <summary>
    ///     ซ่อนฉาก
    /// </summary>
    public virtual void Hide() {
        // Hiding a panel that is already inactive does nothing: Status, hooks and tweens are left
        // alone, and OnPanelHided, with its chapter unlock, does not run for it.
        if (!gameObject.activeInHierarchy) {
            return;
        }
        // Deactivation happens later, in OnBackComplete, when the longest tween ends, or
        // immediately when no hide tween runs.
        Status = PanelStatus.Hideing;
        OnPanelHideing();
        // StartHide may call OnBackComplete synchronously, so the panel can already be inactive
        // and Hided when Hide returns.
        StartHide();
    }

    /// <summary>
    ///     เริ่มแสดงแบบสองขั้นตอน
    /// </summary>
    protected virtual void StartShow() {
        // A null ShowAnimation counts as both parts missing. Either part may also be null on its
        // own.
        var foreAnim = ShowAnimation == null ? null : ShowAnimation.Foreground;
        var backAnim = ShowAnimation == null ? null : ShowAnimation.Background;
        // With nothing to animate, the panel becomes Showed at once, still inside Show.
        if (backAnim == null && foreAnim == null) {
            OnForeComplete();
            return;
        }
        // The four slots are foreground color, move, scale and rotation. Background tweens never
        // carry the completion callback when showing.
        var backdelays = new float[4];
        if (backAnim != null) {
            if (backAnim.EnableColor) {
                var param = new Hashtable();
                param["from"] = backAnim.ColorFrom;
                // The start color is applied right away so the sprite shows ColorFrom during
                // ColorDelay instead of its previous color. Later values arrive through
                // OnShowBackColorUpdate, which iTween calls by name on this panel's object.
                OnShowBackColorUpdate(backAnim.ColorFrom);
                param["to"] = backAnim.ColorTo;
                param["time"] = backAnim.ColorTime;
                param["delay"] = backAnim.ColorDelay;
                param["easeType"] = backAnim.ColorEaseType;
                param["onupdate"] = "OnShowBackColorUpdate";
                param["onupdatetarget"] = gameObject;
                param["ignoretimescale"] = backAnim.ColorIgnoreTimeScale;
                // The tween runs on the background's own object while updates go to the panel.
                // Because background tweens have no oncomplete here, showing can finish before
                // they do.
                iTween.ValueTo(Background.gameObject, param);
            }
            if (backAnim.EnableMove) {
                var param = new Hashtable();
                // Position and scale are set to their start values before the tween, for the same
                // reason as the start color. Positions are local, matching islocal below.
                Background.transform.localPosition = backAnim.MoveFrom;
                param["position"] = backAnim.MoveTo;
                param["islocal"] = true;
                param["time"] = backAnim.MoveTime;
                param["delay"] = backAnim.MoveDelay;
                param["easeType"] = backAnim.MoveEaseType;
                param["ignoretimescale"] = backAnim.MoveIgnoreTimeScale;
                iTween.MoveTo(Background.gameObject, param);
            }
            if (backAnim.EnableScale) {
                var param = new Hashtable();
                Background.transform.localScale = backAnim.ScaleFrom;
                param["scale"] = backAnim.ScaleTo;
                param["time"] = backAnim.ScaleTime;
                param["delay"] = backAnim.ScaleDelay;
                param["easeType"] = backAnim.ScaleEaseType;
                param["ignoretimescale"] = backAnim.ScaleIgnoreTimeScale;
                iTween.ScaleTo(Background.gameObject, param);
            }
        }
        // Only foreground tweens decide when showing completes. Without a foreground setup, the
        // panel is marked Showed at once even if background tweens are still running.
        if (foreAnim != null) {
            // A disabled channel runs no tween, so it can't be the one that completes.
            backdelays[0] = foreAnim.EnableColor ? foreAnim.ColorTime + foreAnim.ColorDelay : -1;
            backdelays[1] = foreAnim.EnableMove ? foreAnim.MoveTime + foreAnim.MoveDelay : -1;
            backdelays[2] = foreAnim.EnableScale ? foreAnim.ScaleTime + foreAnim.ScaleDelay : -1;
            backdelays[3] = foreAnim.EnableRotation ? foreAnim.RotationTime + foreAnim.RotationDelay : -1;
            // Only the maximum index is used. Example: color 0.5 + 0.2 = 0.7, move 1.0 + 0 = 1.0,
            // scale disabled = -1, rotation 0.3 + 0.5 = 0.8. That gives index 1, so the move tween
            // carries OnForeComplete. On a tie, the earlier slot wins.
            var index = GetMaxMinIndex(backdelays);
            // With every foreground channel disabled, all slots are -1 and no tween would carry
            // the callback, so completion is reported here. Background tweens already started keep
            // running.
            if (!foreAnim.EnableColor && !foreAnim.EnableMove && !foreAnim.EnableScale && !foreAnim.EnableRotation) {
                OnForeComplete();
                return;
            }
            if (foreAnim.EnableColor) {
                var param = new Hashtable();
                OnShowForeColorUpdate(foreAnim.ColorFrom);
                param["from"] = foreAnim.ColorFrom;
                param["to"] = foreAnim.ColorTo;
                param["time"] = foreAnim.ColorTime;
                param["delay"] = foreAnim.ColorDelay;
                param["easeType"] = foreAnim.ColorEaseType;
                param["onupdate"] = "OnShowForeColorUpdate";
                param["onupdatetarget"] = gameObject;
                param["ignoretimescale"] = foreAnim.ColorIgnoreTimeScale;
                // Exactly one enabled channel matches index[0], so OnForeComplete fires once, when
                // the longest foreground tween ends.
                if (index[0] == 0) {
                    param["oncomplete"] = "OnForeComplete";
                    param["oncompletetarget"] = gameObject;
                }
                iTween.ValueTo(Foreground.gameObject, param);
            }
            if (foreAnim.EnableMove) {
                var param = new Hashtable();
                Foreground.transform.localPosition = foreAnim.MoveFrom;
                param["position"] = foreAnim.MoveTo;
                param["islocal"] = true;
                param["time"] = foreAnim.MoveTime;
                param["delay"] = foreAnim.MoveDelay;
                param["easeType"] = foreAnim.MoveEaseType;
                param["ignoretimescale"] = foreAnim.MoveIgnoreTimeScale;
                if (index[0] == 1) {
                    param["oncomplete"] = "OnForeComplete";
                    param["oncompletetarget"] = gameObject;
                }
                iTween.MoveTo(Foreground.gameObject, param);
            }
            if (foreAnim.EnableScale) {
                var param = new Hashtable();
                Foreground.transform.localScale = foreAnim.ScaleFrom;
                param["scale"] = foreAnim.ScaleTo;
                param["time"] = foreAnim.ScaleTime;
                param["delay"] = foreAnim.ScaleDelay;
                param["easeType"] = foreAnim.ScaleEaseType;
                param["ignoretimescale"] = foreAnim.ScaleIgnoreTimeScale;
                if (index[0] == 2) {
                    param["oncomplete"] = "OnForeComplete";
                    param["oncompletetarget"] = gameObject;
                }
                iTween.ScaleTo(Foreground.gameObject, param);
            }
            if (foreAnim.EnableRotation) {
                var param = new Hashtable();
                // Unlike color, move and scale, no start rotation is set: RotateBy turns from
                // whatever rotation the foreground already has.
                param["amount"] = foreAnim.RotationAmount;
                param["time"] = foreAnim.RotationTime;
                param["delay"] = foreAnim.RotationDelay;
                param["easeType"] = foreAnim.RotationEaseType;
                param["ignoretimescale"] = foreAnim.RotationIgnoreTimeScale;
                if (index[0] == 3) {
                    param["oncomplete"] = "OnForeComplete";
                    param["oncompletetarget"] = gameObject;
                }
                iTween.RotateBy(Foreground.gameObject, param);
            }
        } else {
            // ShowAnimation exists with only a Background part, so no tween would signal the end.
            // The panel becomes Showed at once.
            OnForeComplete();
        }
    }

    /// <summary>
    ///     เริ่มซ่อนฉากแบบสองขั้นตอน
    /// </summary>
    protected virtual void StartHide() {
        var foreAnim = HideAnimation == null ? null : HideAnimation.Foreground;
        var backAnim = HideAnimation == null ? null : HideAnimation.Background;
        // With no hide setup, the panel is deactivated and marked Hided immediately, still inside
        // Hide.
        if (backAnim == null && foreAnim == null) {
            OnBackComplete();
            return;
        }
        // A channel that runs no tween (disabled, or the background's rotation, which is never
        // animated) stays at -1, so it can't be the one that completes.
        var backdelays = new float[] {-1, -1, -1, -1, -1, -1, -1, -1};
        // Unlike showing, background tweens can end the hide. Slots 0 to 2 hold background color,
        // move and scale; slots 4 to 7 hold foreground color, move, scale and rotation.
        if (backAnim != null) {
            backdelays[0] = backAnim.EnableColor ? backAnim.ColorDelay + backAnim.ColorTime : -1;
            backdelays[1] = backAnim.EnableMove ? backAnim.MoveDelay + backAnim.MoveTime : -1;
            backdelays[2] = backAnim.EnableScale ? backAnim.ScaleDelay + backAnim.ScaleTime : -1;
            backdelays[3] = -1;
        }
        if (foreAnim != null) {
            backdelays[4] = foreAnim.EnableColor ? foreAnim.ColorDelay + foreAnim.ColorTime : -1;
            backdelays[5] = foreAnim.EnableMove ? foreAnim.MoveDelay + foreAnim.MoveTime : -1;
            backdelays[6] = foreAnim.EnableScale ? foreAnim.ScaleDelay + foreAnim.ScaleTime : -1;
            backdelays[7] = foreAnim.EnableRotation ? foreAnim.RotationDelay + foreAnim.RotationTime : -1;
        }
        // Example: background color 0.4 + 0.1 = 0.5, foreground move 0.6 + 0.2 = 0.8, all others
        // -1. That gives index 5, so the foreground move tween calls OnBackComplete.
        var index = GetMaxMinIndex(backdelays);
        // The maximum is negative only when every slot is -1, meaning no enabled channel on either
        // side. Nothing would call OnBackComplete, so it is called here.
        if (backdelays[index[0]] < 0) {
            OnBackComplete();
            return;
        }
        if (backAnim != null) {
            if (backAnim.EnableColor) {
                var param = new Hashtable();
                param["from"] = backAnim.ColorFrom;
                // The start color is applied before the delay, as in StartShow.
                OnHideBackColorUpdate(backAnim.ColorFrom);
                param["to"] = backAnim.ColorTo;
                param["time"] = backAnim.ColorTime;
                param["delay"] = backAnim.ColorDelay;
                param["easeType"] = backAnim.ColorEaseType;
                param["onupdate"] = "OnHideBackColorUpdate";
                param["onupdatetarget"] = gameObject;
                param["ignoretimescale"] = backAnim.ColorIgnoreTimeScale;
                // Each tween compares index[0] with its own slot, so only the tween with the
                // largest delay plus time deactivates the panel.
                if (index[0] == 0) {
                    param["oncomplete"] = "OnBackComplete";
                    param["oncompletetarget"] = gameObject;
                }
                iTween.ValueTo(Background.gameObject, param);
            }
            if (backAnim.EnableMove) {
                var param = new Hashtable();
                Background.transform.localPosition = backAnim.MoveFrom;
                param["position"] = backAnim.MoveTo;
                param["islocal"] = true;
                param["time"] = backAnim.MoveTime;
                param["delay"] = backAnim.MoveDelay;
                param["easeType"] = backAnim.MoveEaseType;
                param["ignoretimescale"] = backAnim.MoveIgnoreTimeScale;
                if (index[0] == 1) {
                    param["oncomplete"] = "OnBackComplete";
                    param["oncompletetarget"] = gameObject;
                }
                iTween.MoveTo(Background.gameObject, param);
            }
            if (backAnim.EnableScale) {
                var param = new Hashtable();
                Background.transform.localScale = backAnim.ScaleFrom;
                param["scale"] = backAnim.ScaleTo;
                param["time"] = backAnim.ScaleTime;
                param["delay"] = backAnim.ScaleDelay;
                param["easeType"] = backAnim.ScaleEaseType;
                param["ignoretimescale"] = backAnim.ScaleIgnoreTimeScale;
                if (index[0] == 2) {
                    param["oncomplete"] = "OnBackComplete";
                    param["oncompletetarget"] = gameObject;
                }
                iTween.ScaleTo(Background.gameObject, param);
            }
        }
        if (foreAnim != null) {
            if (foreAnim.EnableColor) {
                var param = new Hashtable();
                param["from"] = foreAnim.ColorFrom;
                OnHideForeColorUpdate(foreAnim.ColorFrom);
                param["to"] = foreAnim.ColorTo;
                param["time"] = foreAnim.ColorTime;
                param["delay"] = foreAnim.ColorDelay;
                param["easeType"] = foreAnim.ColorEaseType;
                param["onupdate"] = "OnHideForeColorUpdate";
                param["onupdatetarget"] = gameObject;
                param["ignoretimescale"] = foreAnim.ColorIgnoreTimeScale;
                // Foreground slots are offset by 4, so their indices never collide with the
                // background's.
                if (index[0] == 4) {
                    param["oncomplete"] = "OnBackComplete";
                    param["oncompletetarget"] = gameObject;
                }
                iTween.ValueTo(Foreground.gameObject, param);
            }
            if (foreAnim.EnableMove) {
                var param = new Hashtable();
                Foreground.transform.localPosition = foreAnim.MoveFrom;
                param["position"] = foreAnim.MoveTo;
                param["islocal"] = true;
                param["time"] = foreAnim.MoveTime;
                param["delay"] = foreAnim.MoveDelay;
                param["easeType"] = foreAnim.MoveEaseType;
                param["ignoretimescale"] = foreAnim.MoveIgnoreTimeScale;
                if (index[0] == 5) {
                    param["oncomplete"] = "OnBackComplete";
                    param["oncompletetarget"] = gameObject;
                }
                iTween.MoveTo(Foreground.gameObject, param);
            }
            if (foreAnim.EnableScale) {
                var param = new Hashtable();
                Foreground.transform.localScale = foreAnim.ScaleFrom;
                param["scale"] = foreAnim.ScaleTo;
                param["time"] = foreAnim.ScaleTime;
                param["delay"] = foreAnim.ScaleDelay;
                param["easeType"] = foreAnim.ScaleEaseType;
                param["ignoretimescale"] = foreAnim.ScaleIgnoreTimeScale;
                if (index[0] == 6) {
                    param["oncomplete"] = "OnBackComplete";
                    param["oncompletetarget"] = gameObject;
                }
                iTween.ScaleTo(Foreground.gameObject, param);
            }
            if (foreAnim.EnableRotation) {
                var param = new Hashtable();
                param["amount"] = foreAnim.RotationAmount;
                param["time"] = foreAnim.RotationTime;
                param["delay"] = foreAnim.RotationDelay;
                param["easeType"] = foreAnim.RotationEaseType;
                param["ignoretimescale"] = foreAnim.RotationIgnoreTimeScale;
                if (index[0] == 7) {
                    param["oncomplete"] = "OnBackComplete";
                    param["oncompletetarget"] = gameObject;
                }
                iTween.RotateBy(Foreground.gameObject, param);
            }
        }
    }

    /// <summary>
    ///     ภาพพื้นหลังสีในระหว่างการแสดง
    /// </summary>
    protected virtual void OnShowBackColorUpdate(Color color) {
        // The background takes the full tweened color, red, green, blue and alpha, unlike the
        // foreground handlers, which take only alpha.
        Background.color = color;
    }

    /// <summary>
    ///     ภาพด้านหน้าสีระหว่างที่แสดง
    /// </summary>
    protected virtual void OnShowForeColorUpdate(Color color) {
        // Only the alpha of the tweened color is used, and the foreground keeps its own red, green
        // and blue, so ColorFrom and ColorTo act only as a fade.
        Foreground.color = new Color(Foreground.color.r, Foreground.color.g, Foreground.color.b, color.a);
        // Reads ShowAnimation.Foreground, so this handler belongs to show tweens; the hide handler
        // reads HideAnimation. Children are searched including inactive ones, and each keeps its
        // own tint while taking the new alpha.
        if (ShowAnimation.Foreground.ColorRecursively) {
            var allSprite = Foreground.GetComponentsInChildren<tk2dSprite>(true);
            foreach (var sprite in allSprite) {
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, color.a);
            }
            var allTextMesh = Foreground.GetComponentsInChildren<tk2dTextMesh>(true);
            foreach (var textMesh in allTextMesh) {
                textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, color.a);
                // Text meshes have a second color, which gets the same alpha so both colors fade
                // together.
                textMesh.color2 = new Color(textMesh.color2.r, textMesh.color2.g, textMesh.color2.b, color.a);
            }
            var allSlicedSprite = Foreground.GetComponentsInChildren<tk2dSlicedSprite>(true);
            foreach (var slicedSprite in allSlicedSprite) {
                slicedSprite.color = new Color(slicedSprite.color.r, slicedSprite.color.g, slicedSprite.color.b, color.a);
            }
        }
    }

    /// <summary>
    ///     สีพื้นหลังในกระบวนการซ่อน
    /// </summary>
    protected virtual void OnHideBackColorUpdate(Color color) {
        // Same behavior as OnShowBackColorUpdate, but a separate virtual method, so subclasses can
        // override show and hide independently.
        Background.color = color;
    }

    /// <summary>
    ///     สีพื้นเบื้องหน้าในขณะที่ซ่อน
    /// </summary>
    protected virtual void OnHideForeColorUpdate(Color color) {
        // Mirrors OnShowForeColorUpdate but reads the recursion flag from HideAnimation, so the
        // two directions can differ.
        Foreground.color = new Color(Foreground.color.r, Foreground.color.g, Foreground.color.b, color.a);
        if (HideAnimation.Foreground.ColorRecursively) {
            var allSprite = Foreground.GetComponentsInChildren<tk2dSprite>(true);
            foreach (var sprite in allSprite) {
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, color.a);
            }
            var allTextMesh = Foreground.GetComponentsInChildren<tk2dTextMesh>(true);
            foreach (var textMesh in allTextMesh) {
                textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, color.a);
                textMesh.color2 = new Color(textMesh.color2.r, textMesh.color2.g, textMesh.color2.b, color.a);
            }
            var allSlicedSprite = Foreground.GetComponentsInChildren<tk2dSlicedSprite>(true);
            foreach (var slicedSprite in allSlicedSprite) {
                slicedSprite.color = new Color(slicedSprite.color.r, slicedSprite.color.g, slicedSprite.color.b, color.a);
            }
        }
    }

    /// <summary>
    ///     แสดงการดำเนินการเสร็จเต็ม
    /// </summary>
    public void OnForeComplete() {
        // Target of the show completion callback, and also called directly when there is nothing
        // to animate. It only updates Status and runs the hook; it does not change activation.
        Status = PanelStatus.Showed;
        OnPanelShowed();
    }

    /// <summary>
    ///     การซ่อนเสร็จสิ้น
    /// </summary>
    public virtual void OnBackComplete() {
        // Deactivation comes first, which runs PanelBase.OnDisable and removes this panel from its
        // owner's sub-panel stack before Status changes and the chapter is unlocked.
        gameObject.SetActive(false);
        Status = PanelStatus.Hided;
        OnPanelHided();
    }

    /// <summary>
    ///     รับค่าดัชนีค่าสูงสุด ค่าต่ำสุด ของล่าช้าอะเรย์ ( backdelays )
    /// </summary>
    private int[] GetMaxMinIndex(float[] backdelays) {
        // Scans once and keeps the first index on ties, because the comparisons are strict.
        // Example: {-1, 0.7, 0.7, -1} gives max index 1 and min index 0. The array must have at
        // least one element.
        var max = backdelays[0];
        var min = backdelays[0];
        var maxIndex = 0;
        var minIndex = 0;
        for (var index = 1; index < backdelays.Length; index++) {
            if (backdelays[index] > max) {
                max = backdelays[index];
                maxIndex = index;
            }
            if (backdelays[index] < min) {
                min = backdelays[index];
                minIndex = index;
            }
        }
        return new[] {maxIndex, minIndex};
    }
}
