/*
 * Checks the item bag's layout, selection, equip, combine and dismantle rules, and that the item
 * list survives a restart. Pick taps a bag slot by its index in GUIGroup.Instance.Bag.Items.
 * Selected joins the Name of each selected entry with spaces, so a selection compares as one
 * string.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
    static void Pick(int i)
    {
        Assert.True(Scene.Tap(GUIGroup.Instance.Bag.Items[i].gameObject));
    }

    static string Selected()
    {
        return string.Join(" ", GUIGroup.Instance.Bag.Selected.Select(b => b.Name));
    }

    [Fact]
    public void BagSelectsEquipsCombinesAndDismantles()
    {
        PlayerPrefs.SetString("ItemControllerItems", "[\"item_flashlight\",\"item_battery\",\"item_cat01\",\"item_cat02\",\"item_cat03\",\"item_redpaper\"]");
        Launch();
        Play();
        Tap("Bag");
        // Slot 4 sits at x 480 on the first row. Slot 5 starts the next row at x 0, y -80.
        Assert.Equal(new Vector3(480, 0, 0), GUIGroup.Instance.Bag.Items[4].transform.localPosition);
        Assert.Equal(new Vector3(0, -80, 0), GUIGroup.Instance.Bag.Items[5].transform.localPosition);
        Pick(0);
        Pick(1);
        Pick(2);
        // Picking slots 0, 1 and 2 in turn leaves only the last pick selected.
        Assert.Equal("item_cat01", Selected());
        Tap("Combine");
        // Combining with this selection fails and plays se_itemerror. Dismantling after the next
        // pick fails the same way.
        Assert.Equal("se_itemerror", AudioSource.Played.Last());
        Pick(0);
        Tap("Combine");
        Assert.Equal("se_itemerror", AudioSource.Played.Last());
        Tap("Dismantle");
        Assert.Equal("se_itemerror", AudioSource.Played.Last());
        Pick(2);
        Tap("Equip");
        Assert.Null(Line("Bag"));
        // Equipping closes the bag and puts the equipped item's icon on the HUD's Bag button.
        Assert.Contains("[Bag <item_flashlight_u>]", Line("HUD"));
        Tap("Bag");
        Assert.Equal("item_flashlight", Selected());
        Pick(1);
        Tap("Combine");
        // Flashlight and battery combine with se_itemmix. The HUD falls back to btn_item because
        // the equipped flashlight was used up.
        Assert.Equal("se_itemmix", AudioSource.Played.Last());
        Assert.Contains("[Bag <btn_item>]", Line("HUD"));
        Scene.Wait(1f);
        Assert.Equal("item_flashlight2", Selected());
        // Both parts leave the list and item_flashlight2 is appended at the end.
        Assert.Equal(new[] { "item_cat01", "item_cat02", "item_cat03", "item_redpaper", "item_flashlight2" }, ItemController.Instance.Items);
        Tap("Equip");
        Tap("Bag");
        Tap("Dismantle");
        Assert.Equal("se_itemmix", AudioSource.Played.Last());
        // Dismantling returns both parts, selected together, and clears the saved current item to
        // an empty string.
        Assert.Equal("item_flashlight item_battery", Selected());
        Assert.Contains("[Bag <btn_item>]", Line("HUD"));
        Assert.Equal("", PlayerPrefs.GetString("ItemControllerCurrentItem"));
        Pick(0);
        Tap("Equip");
        Tap("Bag");
        Pick(0);
        Assert.Contains("[Bag <btn_item>]", Line("HUD"));
        Restart();
        Play();
        Assert.Contains("[Bag <btn_item>]", Line("HUD"));
        // After a restart the saved list keeps its order, with the dismantled parts last.
        Assert.Equal(new[] { "item_cat01", "item_cat02", "item_cat03", "item_redpaper", "item_flashlight", "item_battery" }, ItemController.Instance.Items);
    }
}
