// Stand-in for the inventory pieces of NGUI's examples (InvDatabase, InvBaseItem, InvGameItem,
// InvEquipment, UIItemSlot) that EquipItems, EquipRandomItem and UIEquipmentSlot use.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item template.
/// </summary>
[Serializable]
public class InvBaseItem {
    public enum Slot {
        None,
        Weapon,
        Shield,
        Body,
        Shoulders,
        Bracers,
        Boots,
        Trinket,
    }

    // Id inside its database; the full id is (databaseID << 16) | id16.
    public int id16;
    public string name;
    public Slot slot = Slot.None;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;
}

/// <summary>
/// One item made from a template, with its own quality and level.
/// </summary>
[Serializable]
public class InvGameItem {
    public enum Quality {
        Broken,
        Cursed,
        Damaged,
        Worn,
        Sturdy,
        Polished,
        Improved,
        Crafted,
        Superior,
        Enchanted,
        Epic,
        Legendary,
    }

    public Quality quality = Quality.Sturdy;
    public int itemLevel = 1;

    private int mBaseItemID;
    private InvBaseItem mBaseItem;

    public InvGameItem(int id, InvBaseItem baseItem) {
        mBaseItemID = id;
        mBaseItem = baseItem;
    }

    public int baseItemID { get { return mBaseItemID; } }

    public InvBaseItem baseItem { get { return mBaseItem; } }
}

/// <summary>
/// A database of item templates; every enabled one is in the static list.
/// </summary>
public class InvDatabase : MonoBehaviour {
    private static List<InvDatabase> mList = new List<InvDatabase>();

    public int databaseID = 0;
    public List<InvBaseItem> items = new List<InvBaseItem>();

    public static List<InvDatabase> list {
        get {
            mList.RemoveAll(db => db == null);
            return mList;
        }
    }

    void OnEnable() {
        mList.Add(this);
    }

    void OnDisable() {
        mList.Remove(this);
    }

    /// <summary>
    /// The template of a full id: the upper 16 bits pick the database, the lower 16 the item.
    /// </summary>
    public static InvBaseItem FindByID(int id32) {
        int dbID = id32 >> 16;
        int itemID = id32 & 0xFFFF;
        foreach (InvDatabase db in list) {
            if (db.databaseID != dbID) continue;
            foreach (InvBaseItem item in db.items) {
                if (item.id16 == itemID) return item;
            }
        }
        return null;
    }
}

/// <summary>
/// What a character wears: at most one item per slot.
/// </summary>
public class InvEquipment : MonoBehaviour {
    private Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

    /// <summary>
    /// Puts the item into its template's slot; returns the item it replaced, or the item itself
    /// when it has no slot.
    /// </summary>
    public InvGameItem Equip(InvGameItem item) {
        if (item == null || item.baseItem == null) return item;
        return Replace(item.baseItem.slot, item);
    }

    public InvGameItem Unequip(InvGameItem item) {
        if (item == null || item.baseItem == null || GetItem(item.baseItem.slot) != item) return item;
        return Replace(item.baseItem.slot, null);
    }

    /// <summary>
    /// Puts the item (or nothing, for null) into the slot and returns what was there. An item that
    /// does not belong in that slot is refused and returned.
    /// </summary>
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item) {
        if (slot == InvBaseItem.Slot.None || (item != null && (item.baseItem == null || item.baseItem.slot != slot))) {
            return item;
        }
        InvGameItem prev = GetItem(slot);
        if (item == null) mItems.Remove(slot);
        else mItems[slot] = item;
        return prev;
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot) {
        InvGameItem item;
        return mItems.TryGetValue(slot, out item) ? item : null;
    }
}

/// <summary>
/// A slot of the UI that shows one item and swaps it.
/// </summary>
public abstract class UIItemSlot : MonoBehaviour {
    protected abstract InvGameItem observedItem { get; }

    protected abstract InvGameItem Replace(InvGameItem item);
}
