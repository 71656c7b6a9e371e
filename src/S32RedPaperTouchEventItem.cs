/*
 * Completion is deferred into a 1.5 s animation. A hand fades in, the paper moves to EndPoint,
 * then the hand and the paper in the hand fade out. EndPoint is hidden, and only then does
 * base.Complete run.
 */
using UnityEngine;
using System.Collections;

public class S32RedPaperTouchEventItem : TouchEventItem
{
    public MeshRenderer Hand;
    public MeshRenderer HandPaper;
    public Transform EndPoint;
    public GameObject Paper;
    public GameObject ColliderObject;

    public override void Complete()
    {
        // The collider is disabled first, so the paper cannot be touched again and trigger a
        // second animation while this one plays.
        ColliderObject.SetActive(false);
        StartCoroutine(EffectCoroutine());
    }

    IEnumerator EffectCoroutine()
    {
        Hand.SetColor(new Color(1f, 1f, 1f, 0f));
        Hand.gameObject.SetActive(true);
        Hand.ColorTo(new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), 0.5f);
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(Paper, iTween.Hash("position", EndPoint.transform.position, "easetype", iTween.EaseType.linear, "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        HandPaper.ColorTo(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), 0.5f);
        Hand.ColorTo(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), 0.5f);
        yield return new WaitForSeconds(0.5f);
        EndPoint.gameObject.SetActive(false);
        // Any base completion behaviour therefore happens only after the whole animation.
        base.Complete();
    }
}
