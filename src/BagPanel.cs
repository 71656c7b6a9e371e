/*
 * Shows the held items as a grid of icon buttons, keeps a selection of at most two, and mirrors
 * that selection as large detail images under DetailParent. Selecting, combining and dismantling
 * all rebuild state through ResetItems and SelectItem, and SelectItem redraws the details through
 * UpdateDetail, so Items, Selected and DetailItems stay in step. LockPanel is raised while a
 * combine runs and lowered when it ends or fails. Hiding the panel opens the terrifying panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BagPanel : UpdateMeshColorPanel
{
	public Transform StartPoint;
	public Transform DetailParent;
	public ItemButton ItemIconPrefab;
	public ItemImage ItemDetailPrefab;

	public Vector3 Offset;
	public Vector3 DetailOffset;

	public List<ItemButton> Items;
	public List<ItemButton> Selected;
	public List<ItemImage> DetailItems;

	public GameObject LockPanel;

	public void Equip()
	{
		if (Selected.Count == 1)
		{
			ItemController.Instance.Equip(Selected[0].Name);
			Hide();
		}
	}
	
	protected override void OnPanelShowing ()
	{
		// A lock left on by an earlier combine is cleared whenever the panel opens.
		LockPanel.SetActive(false);
	
		base.OnPanelShowing ();
		ResetItems();
	}

	public void ResetItems()
	{
		StartPoint.Clear();
		Selected.Clear();
		DetailParent.Clear();
		Items.Clear();

		for (int i = 0; i < ItemController.Instance.Items.Count; i++)
		{
			var item = GameManager.Instantiate(ItemIconPrefab);
			item.Name = ItemController.Instance.Items[i];
			item.sprite.SetSprite(ItemController.Instance.Items[i] + "_m");
			item.transform.parent = StartPoint;
			// Five icons per row: index 7 gives column 7 % 5 = 2 and row 7 / 5 = 1, so it sits at
			// (2 * Offset.x, -Offset.y).
			item.transform.localPosition = new Vector3(i % 5 * Offset.x, i / 5 * -Offset.y, 0);
			Items.Add(item);

			// The equipped item starts selected. SelectItem toggles, and the list was just
			// cleared, so it always turns on.
			if (!string.IsNullOrEmpty(ItemController.Instance.CurrentItem))
			{
				if (item.Name == ItemController.Instance.CurrentItem)
				{
					SelectItem(item);
				}
			}
		}
	}

	public void Combine()
	{
		// Input is locked first, and each failure branch unlocks it again.
		LockPanel.SetActive(true);

		if (Selected.Count == 2)
		{
			var result = ItemController.Instance.Combine(Selected[0].Name, Selected[1].Name);
			if (!string.IsNullOrEmpty(result))
			{
				// An equipped item used up in the combine is unequipped.
				if (!ItemController.Instance.Contains(ItemController.Instance.CurrentItem))
				{
					ItemController.Instance.UseItem();
				}
				StartCoroutine(CombineCoroutine(result));
                GameManager.Sound.PlaySE(Sounds.se_itemmix);
			}
			else
            {
                GameManager.Sound.PlaySE(Sounds.se_itemerror);
				LockPanel.SetActive(false);
			}
		}
		else
        {
            GameManager.Sound.PlaySE(Sounds.se_itemerror);
			LockPanel.SetActive(false);
		}
	}

	IEnumerator CombineCoroutine(string newItem)
	{
		float usetime = 0.5f;
		
		// The two detail images slide toward x 0 while fading out, so they appear to merge.
		iTween.MoveTo(DetailItems[0].gameObject, iTween.Hash("x", 0, "time", usetime, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(DetailItems[1].gameObject, iTween.Hash("x", 0, "time", usetime, "easetype", iTween.EaseType.linear));
		DetailItems[0].Image.ColorTo(new Color(1, 1, 1, 0), usetime);
		DetailItems[0].Text.ColorTo(new Color(1, 1, 1, 0), usetime);
		DetailItems[1].Image.ColorTo(new Color(1, 1, 1, 0), usetime);
		DetailItems[1].Text.ColorTo(new Color(1, 1, 1, 0), usetime);

		// The new image begins fading in halfway through the merge, so it overlaps the old pair.
		yield return new WaitForSeconds(usetime / 2);

		var detail = GameManager.Instantiate(ItemDetailPrefab);
		var sp = detail.Image;
		detail.Text.text = Localize.Format(newItem);
		sp.color = new Color(1, 1, 1, 0);
		detail.Text.color = new Color(1, 1, 1, 0);
		detail.transform.parent = DetailParent;
		detail.transform.localPosition = Vector3.zero;
		sp.SetSprite(newItem);
		detail.Text.ColorTo(new Color(1, 1, 1, 1), usetime / 2);
		sp.ColorTo(new Color(1, 1, 1, 1), usetime / 2);

		yield return new WaitForSeconds(0.1f);
	
		yield return new WaitForSeconds(0.1f);
		// Rebuilding the grid also clears the detail images, including the new one. Selecting the
		// new item then redraws it through UpdateDetail, and nothing is selected if it is not in
		// the list.
		ResetItems();
		foreach (var item in Items)
		{
			if (item.Name == newItem)
			{
				SelectItem(item);
				break;
			}
		}

		LockPanel.SetActive(false);
	}

	public void Dismantle()
	{
		if (Selected.Count == 1)
		{
			var result = ItemController.Instance.Dismantle(Selected[0].Name);
			if (result.Length > 0)
			{
				// If the dismantled item was equipped, it is unequipped and the HUD bag icon is
				// reset.
				if (Selected[0].Name == ItemController.Instance.CurrentItem)
				{
					ItemController.Instance.CurrentItem = null;
					GUIGroup.Instance.HUD.BagIcon.SetSprite("btn_item");
					ItemController.Instance.Save(true);
				}
				ResetItems();
				// Parts are selected in grid order. With three parts, SelectItem's reset leaves
				// only the third selected.
				foreach (var item in Items)
				{
					foreach (string s in result)
					{
						if (item.Name == s)
						{
							SelectItem(item);
						}
					}
				}
                GameManager.Sound.PlaySE(Sounds.se_itemmix);
			}
			else
            {
                GameManager.Sound.PlaySE(Sounds.se_itemerror);
            }
		}
		else
        {
            GameManager.Sound.PlaySE(Sounds.se_itemerror);
        }
	}

	public void SelectItem(ItemButton item)
	{
		// With two already selected, picking a new item clears the whole selection first, so at
		// most two stay selected.
		if (!item.Selected && Selected.Count > 1)
		{
			foreach (var button in Items)
			{
				button.Selected = false;
			}

			Selected.Clear();
		}

		item.Selected = !item.Selected;

		if (item.Selected)
			Selected.Add(item);
		else
		{
            // Any deselect unequips, even if the deselected item was not the equipped one.
            ItemController.Instance.CurrentItem = null;
            GUIGroup.Instance.HUD.BagIcon.SetSprite("btn_item");
            ItemController.Instance.Save(true);
			Selected.Remove(item);
        }
		UpdateDetail();
	}

	public void UpdateDetail()
	{
		DetailParent.Clear();
		DetailItems.Clear();

		foreach (var item in Selected)
		{
			var detail = GameManager.Instantiate(ItemDetailPrefab);
			var sp = detail.Image;
			detail.Text.text = Localize.Format(item.Name);
			detail.transform.parent = DetailParent;
			sp.SetSprite(item.Name);
			DetailItems.Add(detail);

			for (int i = 0; i < DetailItems.Count; i++)
			{
				// One image is centered at 0, and two sit at -110 and 110. All images are
				// repositioned after each add, so the last pass sets the final layout.
				DetailItems[i].transform.localPosition = new Vector3((DetailItems.Count == 1 ? 0 : -110) + i * 220, 0, 0);
			}
		}
	}

	protected override void OnPanelHided ()
	{
		base.OnPanelHided ();
		GUIGroup.Instance.ShowTerrifyingPanel();
	}
}
