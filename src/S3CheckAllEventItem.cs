/*
 * This watches a set of event items. Once all are complete, it counts time toward NeedTime while
 * no bag or detail panel is open. When the time is reached, it locks the chapter, hides the HUD,
 * fades a ghost in and out with sounds and a text over 12 s, then completes and fades to the next
 * chapter.
 */
using UnityEngine;
using System.Collections;

public class S3CheckAllEventItem : EventItem {
    public EventItem[] EventItems;
    public float NeedTime;
    public float time;
    public MeshRenderer Ghost;
    public override void Complete ()
    {
        base.Complete ();
        Singleton<GUIGroup>.Instance.Fade(delegate {
            EscapeGameController.Instance.NextChapter();
        }, delegate {
        });
	}

	void LateUpdate() {
		if (!IsCompleting) {
			bool all = true;
			foreach (EventItem e in EventItems) {
				// An empty EventItems array leaves all true, so the timer starts at once.
				all &= e.IsCompleted;
			}

            if (all)
            {
                // While a panel is open, the timer only pauses and is not reset; for example, with
                // NeedTime 3 and 2 s counted before the bag opens, only 1 s is needed after it
                // closes.
                if(!Singleton<GUIGroup>.Instance.Bag.gameObject.activeInHierarchy &&
                    !Singleton<GUIGroup>.Instance.Detail.gameObject.activeInHierarchy &&
                    !Singleton<GUIGroup>.Instance.ItemDetail.gameObject.activeInHierarchy)
                {
                    time += Time.deltaTime;
                    if (NeedTime <= time)
                    {
                        // Setting IsCompleting makes the guard above skip all later frames, so the
                        // coroutine starts only once.
                        IsCompleting = true;
                        Chapter.IsLock = true;
                        StartCoroutine(CompleteCoroutine());
                    }
                }
			}


		}
	}

	IEnumerator CompleteCoroutine() {
        Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(false);
        Ghost.SetColor(new Color(0f, 0f, 0f, 0f));
        Ghost.gameObject.SetActive(true);
        Ghost.ColorTo(new Color(0f, 0f, 0f, 0f), new Color(0f, 0f, 0f, 1f), 1f);
        GameManager.Sound.PlaySE(Sounds.se_kioku2);
		yield return new WaitForSeconds (4f);
        Ghost.ColorTo(new Color(0f, 0f, 0f, 1f), new Color(0f, 0f, 0f, 0f), 1f);
        yield return new WaitForSeconds (2f);
        GameManager.Sound.PlaySE(Sounds.se_dash);
        yield return new WaitForSeconds(3f);
        Singleton<GUIGroup>.Instance.Text.Show(Strings.text_s3_ashioto);
        yield return new WaitForSeconds (3f);
        Complete ();
	}
}
