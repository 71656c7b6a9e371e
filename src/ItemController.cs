/*
 * Keeps the player's coins, hearts, bag contents and equipped item, and saves them through the
 * RuntimeData store. Awake publishes the singleton and loads at once. Each method that changes the
 * bag saves right away. Equipping or using an item also updates the HUD bag icon. Combine and
 * Dismantle look up recipes in MasterDates.Items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemController : RuntimeData
{
    public static ItemController Instance;

    public EncryptedInt Coin;

    public EncryptedInt Heart;

    public tk2dSpriteCollectionData ItemAtlas;

    public string CurrentItem;

    public List<string> Items;

    public override void Initialize()
    {

    }

    private void Awake()
    {
        ItemController.Instance = this;

        this.Load();
    }

    public override void Save(bool commit = true)
    {
        this.SetData("ItemControllerCurrentItem", this.CurrentItem);

        this.SetData("ItemControllerItems", this.Items);

        this.SetData("CEncrypted", this.Coin.EncryptedValue);

        this.SetData("HeartEncrypted", this.Heart.EncryptedValue);

        this.SaveData();
    }

    public override void Load()
    {
        this.CurrentItem = this.GetData<string>("ItemControllerCurrentItem", string.Empty);

        this.Items = this.GetData<List<string>>("ItemControllerItems", new List<string>());

        // Coins and hearts are stored only in their encrypted form and rebuilt from the stored
        // strings.
        this.Coin = new EncryptedInt(this.GetData<string>("CEncrypted", "b"));

        this.Heart = new EncryptedInt(this.GetData<string>("HeartEncrypted", "b"));

        // The equipped item's icon sprite is named by its id plus "_u".
        if (!string.IsNullOrEmpty(this.CurrentItem))
        {
            Singleton<GUIGroup>.Instance.HUD.BagIcon.SetSprite(this.CurrentItem + "_u");
        }
    }

    public int HeartCount
    {
        get
        {
            return Heart.Value;
        }
        set
        {
            Heart.Value = value;
            // Listeners get the new heart value with the "HeartCount" change notification.
            OnPropertyChanged("HeartCount", value);
        }
    }

    public void Equip(string id)
    {
        this.CurrentItem = id;

        Singleton<GUIGroup>.Instance.HUD.BagIcon.SetSprite(id + "_u");

        this.Save(true);
    }

    public void UseItem()
    {
        // List.Remove drops only the first copy of the equipped id. An empty id leaves the bag as
        // it was.
        this.Items.Remove(this.CurrentItem);

        this.CurrentItem = string.Empty;

        Singleton<GUIGroup>.Instance.HUD.BagIcon.SetSprite("btn_item");

        this.Save();
    }

    public string Combine(string id1, string id2)
    {
        string itemID = string.Empty;

        // A recipe matches whichever order the two ids come in. The loop does not stop at a match,
        // so the last matching recipe decides the result.
        foreach (ItemData data in MasterDates.Items)
        {
            if (data.FromA == id1 || data.FromA == id2)
            {
                if (data.FromB == id1 || data.FromB == id2)
                {
                    itemID = data.ID;
                }
            }
        }

        // With no matching recipe, an empty string is returned and the bag is not changed. The
        // data is still saved.
        if (!string.IsNullOrEmpty(itemID))
        {
            this.Items.Add(itemID);

            this.Items.Remove(id1);

            this.Items.Remove(id2);
        }

        this.Save();

        return itemID;
    }

    public string[] Dismantle(string id)
    {
        List<string> results = new List<string>();

        foreach (ItemData data in MasterDates.Items)
        {
            // Only the first recipe whose ID matches is used. The item is removed only if it
            // yields at least one part. With no parts, the returned array is empty.
            if (data.ID == id)
            {
                if (!string.IsNullOrEmpty(data.ToA))
                {
                    results.Add(data.ToA);

                    this.Items.Add(data.ToA);
                }

                if (!string.IsNullOrEmpty(data.ToB))
                {
                    results.Add(data.ToB);

                    this.Items.Add(data.ToB);
                }

                if (results.Count > 0)
                {
                    this.Items.Remove(id);
                }

                break;
            }
        }

        this.Save();

        return results.ToArray();
    }

    public void AddItem(string item)
    {
        this.Items.Add(item);

        this.Save();
    }

    public bool Contains(string item)
    {
        return this.Items.Contains(item);
    }
}
