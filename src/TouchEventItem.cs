/*
 * A touch counts as a tap only when press and release both fall on this object without a drag.
 * CheckTouch records the hit on press and drops it once the pointer moves more than 30 pixels from
 * the press point while held. On release it calls OnTouch. OnTouch counts taps made with the
 * required item and completes the item at TouchCount.
 */
using System;
using UnityEngine;

public class TouchEventItem : EventItem
{
    public override EventTypes Type
    {
        get
        {
            return EventTypes.Touch;
        }
    }

    public string NeedItem;

    public int TouchCount;

    public TouchPunchScaleEffect Effect;

    public string TouchSound;

    public int CurrentCount;

    public string TouchText;

    public string CompleteText;

    private Vector3 touchPosition;

    private GameObject touchObject;

    public void CheckTouch()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Chapter.chapterCamera.GameCamera.ScreenPointToRay(Input.mousePosition);
            touchPosition = Input.mousePosition;
            RaycastHit hitInfo;
            // Uses the game camera's culling mask as the layer mask. IsChildOf is also true for
            // this transform itself, so its own collider counts.
            if (Physics.Raycast(ray, out hitInfo, float.MaxValue, Chapter.chapterCamera.GameCamera.cullingMask) && hitInfo.collider.gameObject.transform.IsChildOf(base.transform))
            {
                touchObject = hitInfo.collider.gameObject;
            }
        }

        if (Input.GetMouseButton(0) && Vector3.Distance(Input.mousePosition, touchPosition) > 30f)
        {
            touchObject = null;
        }

        if (Input.GetMouseButtonUp(0) && touchObject != null)
        {
            OnTouch(touchObject);

            touchObject = null;
        }
    }

    public override void Initialize()
    {
        base.Initialize();

        CurrentCount = 0;
    }

    public virtual void OnTouch(GameObject gameObject)
    {
        // With TouchCount 3, the third matching tap completes the item. Taps with the wrong item
        // are not counted but still play TouchSound and show TouchText.
        if (string.IsNullOrEmpty(NeedItem) || NeedItem == ItemController.Instance.CurrentItem)
        {
            CurrentCount++;

            if (CurrentCount >= TouchCount)
            {
                if (!string.IsNullOrEmpty(NeedItem))
                {
                    // Clearing NeedItem means UseItem is called once and later taps need no item.
                    NeedItem = null;

                    ItemController.Instance.UseItem();
                }

                Complete();
            }
        }

        if (!IsCompleted)
        {
            GameManager.Sound.PlaySE(TouchSound);

            if (Effect != null)
            {
                Effect.Excute();
            }
        }

        if (!IsCompleted)
        {
            Singleton<GUIGroup>.Instance.Text.Show(TouchText);
        }
        else
        {
            Singleton<GUIGroup>.Instance.Text.Show(CompleteText);
        }
    }
}
