using System.Collections;
using UnityEngine;

// The full-game purchase prompt: the way on opens only with the paid unlock.
public class GameUnlockEscapeInformation : EscapeInformation
{
    public static bool IsGameAllUnlock
    {
        get
        {
            return PlayerPrefs.GetInt("IsGameAllUnlock", 0) == 1;
        }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        if (IsGameAllUnlock)
        {
            // The detail panel is still inactive here, so the coroutine runs on the services object.
            GameManager.Service.StartCoroutine(Pass());
        }
    }

    // Purchase button; PurchaseManager completes the way on when the store grants "unlock".
    public void Purchase()
    {
        if (IsGameAllUnlock)
        {
            StartCoroutine(Pass());
        }
        else
        {
            Native.RequestPurchase(PurchaseItems.unlock.ToString());
        }
    }

    IEnumerator Pass()
    {
        // The panel finishes showing this frame; close it on the next.
        yield return null;
        if (UnlockGameS2GotoNextEventItem.Instance != null)
        {
            UnlockGameS2GotoNextEventItem.Instance.Complete();
        }
        Singleton<GUIGroup>.Instance.Detail.Hide();
    }
}
