using UnityEngine;

/// <summary>
/// Base of every panel that holds item slots: the bag, the character panel, the chest, the
/// furnaces, the refinery, the shop, the spirit field, the roots and the skills. slotList holds the
/// panel's slots in hierarchy order, which the save files index.
/// </summary>
public class Inventory : MonoBehaviour
{
    public Slot[] slotList;

    public virtual void Start()
    {
        slotList = GetComponentsInChildren<Slot>();
    }

    public bool StoreItem(int id)
    {
        Item item = InventoryManager.Instance.GetItemById(id);
        return StoreItem(item);
    }

    /// <summary>
    /// One unit into a stack of the same item that is not full, else into an empty slot; an item
    /// of capacity 1 always takes an empty slot.
    /// </summary>
    public bool StoreItem(Item item)
    {
        if (item == null)
        {
            Debug.LogWarning("要存储的物品的id不存在");
            return false;
        }
        Slot slot = null;
        if (item.Capacity != 1)
        {
            slot = FindSameIdSlot(item);
        }
        if (slot == null)
        {
            slot = FindEmptySlot();
        }
        if (slot == null)
        {
            Debug.LogWarning("没有空的物品槽");
            return false;
        }
        slot.StoreItem(item);
        return true;
    }

    public Slot FindEmptySlot()
    {
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount == 0)
            {
                return slot;
            }
        }
        return null;
    }

    /// <summary>
    /// The catalogues number their entries separately (item 45 is a ring, material 45 a herb), so
    /// the same item means the same id and the same type.
    /// </summary>
    public Slot FindSameIdSlot(Item item)
    {
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount >= 1 && slot.GetItemId() == item.ID && slot.GetItemType() == item.Type && !slot.IsFilled())
            {
                return slot;
            }
        }
        return null;
    }

    /// <summary>
    /// Empties every slot at once, so a load fills the panel afresh instead of adding to what it
    /// already holds.
    /// </summary>
    public void ClearSlots()
    {
        foreach (Slot slot in slotList)
        {
            while (slot.transform.childCount > 0)
            {
                DestroyImmediate(slot.transform.GetChild(0).gameObject);
            }
        }
    }

    /// <summary>
    /// Splits a save file into its slot records at each '-' that stands outside an item's JSON, so a
    /// negative number or a '-' in a text comes back whole. Like string.Split, the piece after the
    /// last '-' (the line break) is the last element.
    /// </summary>
    public static string[] SplitRecords(string data)
    {
        System.Collections.Generic.List<string> records = new System.Collections.Generic.List<string>();
        int start = 0;
        int depth = 0;
        bool instring = false;
        for (int i = 0; i < data.Length; i++)
        {
            char c = data[i];
            if (instring)
            {
                if (c == '\\')
                {
                    i++;
                }
                else if (c == '"')
                {
                    instring = false;
                }
            }
            else if (c == '"')
            {
                instring = true;
            }
            else if (c == '{')
            {
                depth++;
            }
            else if (c == '}')
            {
                depth--;
            }
            else if (c == '-' && depth == 0)
            {
                records.Add(data.Substring(start, i - start));
                start = i + 1;
            }
        }
        records.Add(data.Substring(start));
        return records.ToArray();
    }
}
