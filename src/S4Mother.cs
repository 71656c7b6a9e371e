/*
 * Runs a timed fade sequence: the mother image fades in, the paper fades in, then the mother fades
 * out and the item completes. When the item is already completed, only the paper is shown, fully
 * opaque, which restores the end state of the scene.
 */
using System.Collections;
using UnityEngine;

public class S4Mother : TimeEventItem
{
    public MeshRenderer Mother;

    public MeshRenderer Paper;

    public override void Excute()
    {
        StartCoroutine(ExcuteCoroutine());
    }

    /// <summary>
    /// On first run, the timeline is 1 s fade in, 2 s wait, paper fade, 2 s wait, 1 s mother fade
    /// out, 1 s wait. Complete runs at 5 s, and the paper stays visible.
    /// </summary>
    private IEnumerator ExcuteCoroutine()
    {
        if (!IsCompleted)
        {
            GameManager.Sound.PlaySE(Sounds.se_kioku2);
            Mother.SetColor(new Color(1, 1, 1, 0));
            Mother.gameObject.SetActive(true);
            Mother.SetColor(new Color(1, 1, 1, 0));
            Mother.ColorTo(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), 1);
            yield return new WaitForSeconds(2);
            Paper.SetColor(new Color(1, 1, 1, 0));
            Paper.gameObject.SetActive(true);
            Paper.SetColor(new Color(1, 1, 1, 0));
            Paper.ColorTo(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), 1);
            yield return new WaitForSeconds(2);
            Mother.ColorTo(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 1);
            yield return new WaitForSeconds(1);
            Complete();
        }
        else
        {
            Paper.gameObject.SetActive(true);
            Paper.SetColor(new Color(1, 1, 1, 1));
        }
    }
}
