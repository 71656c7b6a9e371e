/*
 * Shows a newly obtained item in a blurred panel. The item is recorded with ItemController, titled
 * by its localized ID, and displayed as a clone placed under Detail. Hiding the panel notifies the
 * clone, empties Detail and asks GUIGroup to show its terrifying panel.
 */
using UnityEngine;

public class ItemDetailPanel : BlurEffectPanel
{
    public Transform Detail;
    /// <summary>
    /// Only Show or ShowCoin set this, so the panel must be opened through one of them before it
    /// hides.
    /// </summary>
    private EscapeItem it;
    public tk2dTextMesh Title;
    public void Show(EscapeItem info)
    {
        GameManager.Sound.PlaySE(Sounds.se_itemget);
        ItemController.Instance.AddItem(info.ID);
        this.Title.text = Localize.Format(info.ID);
        this.Detail.Clear();
        it = GameManager.Instantiate<EscapeItem>(info);
        it.Parent = this;
        it.Sprite.SetSprite(ItemController.Instance.ItemAtlas, info.ID);
        it.transform.parent = Detail;
        it.transform.localPosition = Vector3.zero;
        it.gameObject.SetActive(true);
        it.transform.localScale = Vector3.one;
        // Moves the clone onto the panel's layer so it is drawn together with the panel.
        it.gameObject.SetLayer(gameObject.layer);
        base.Show();
    }
    /// <summary>
    /// Follows the same steps as Show.
    /// </summary>
    public void ShowCoin(EscapeItem info)
    {
        GameManager.Sound.PlaySE(Sounds.se_itemget);
        ItemController.Instance.AddItem(info.ID);
        this.Title.text = Localize.Format(info.ID);
        this.Detail.Clear();
        it = GameManager.Instantiate<EscapeItem>(info);
        it.Parent = this;
        it.Sprite.SetSprite(ItemController.Instance.ItemAtlas, info.ID);
        it.transform.parent = Detail;
        it.transform.localPosition = Vector3.zero;
        it.gameObject.SetActive(true);
        it.transform.localScale = Vector3.one;
        it.gameObject.SetLayer(gameObject.layer);
        base.Show();
    }
    protected override void OnPanelHided()
    {
        base.OnPanelHided();
        it.OnClosed();
        this.Detail.Clear();
        Singleton<GUIGroup>.Instance.ShowTerrifyingPanel();
    }
}
