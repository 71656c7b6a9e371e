/*
 * Memo drawing panel with pen and eraser modes. The memo paper is enabled only while the panel is
 * fully shown, and each opening starts in pen mode.
 */
using UnityEngine;

public class MemoPanel : Panel
{
    public GameObject PenObject;
    public GameObject EraserObject;
    public MemoPaper Memo;

    protected override void OnPanelShowing()
    {
        base.OnPanelShowing();
        PenObject.SetActive(true);
        EraserObject.SetActive(false);
        Memo.IsEraserMode = false;
        Memo.gameObject.SetActive(false);
    }

    protected override void OnPanelShowed()
    {
        Memo.gameObject.SetActive(true);
    }

    protected override void OnPanelHideing()
    {
        Memo.gameObject.SetActive(false);
    }

    protected override void OnPanelHided()
    {
        base.OnPanelHided();
        Singleton<GUIGroup>.Instance.ShowTerrifyingPanel();
    }

    /// <summary>
    /// Switches to eraser mode only when pen mode is active, using PenObject's visibility as the
    /// current mode.
    /// </summary>
    public void Pen()
    {
        if (PenObject.activeInHierarchy)
        {
            PenObject.SetActive(false);
            EraserObject.SetActive(true);
            Memo.IsEraserMode = true;
        }
    }

    /// <summary>
    /// The reverse of Pen: it returns to pen mode only while eraser mode is active.
    /// </summary>
    public void Eraser()
    {
        if (!PenObject.activeInHierarchy)
        {
            PenObject.SetActive(true);
            EraserObject.SetActive(false);
            Memo.IsEraserMode = false;
        }
    }

    public void Clear()
    {
        Memo.Clear();
    }
}
