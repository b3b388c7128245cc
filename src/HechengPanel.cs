/*
 * Runs a material-conversion panel with one input slot, putitem, and one output slot, getitem.
 * hechengitem spends the number of input units given by the material's Tocompletenumber and puts
 * one item with its TocompleteId into the output slot. Both Find methods consider only putitem,
 * returning it when it can take the item or is empty. SaveInventory and LoadInventory keep the
 * panel's slotList in HeChengData.Json as one positional record per slot.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 炼材房
/// </summary>
public class HechengPanel : Inventory
{
    private static HechengPanel _instance;
    public Slot getitem;//转换成的物品的位置
    public Slot putitem;//放材料的位置
    public static HechengPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                // Looked up by name only on first access; the object named Hechengpanel must be
                // active then.
                _instance = GameObject.Find("Hechengpanel").GetComponent<HechengPanel>();
            }
            return _instance;
        }
    }

    public Slot FindSameIdSlotinhecheng(Item item)
    {
        // Returns putitem only when it already holds an item with the same ID and IsFilled is
        // false; an empty putitem gives null here.
        if (putitem.transform.childCount >= 1 && putitem.GetItemId() == item.ID && !putitem.IsFilled()) return putitem;
        else return null;
    }

    public Slot FindEmptySlotinhecheng()
    {
        // Empty means no child item object; there is no other input slot to fall back to.
        if (putitem.transform.childCount == 0)
            return putitem;
        else return null;
    }
    public void hechengitem()
    {
        if (putitem.transform.childCount > 0)
        {
            ItemUI hechengitem = putitem.transform.GetChild(0).GetComponent<ItemUI>();

            // The input is cast to Material, so only Material items may sit in putitem. One call
            // converts at most once: with 7 units and Tocompletenumber 3, 3 are spent, 4 stay and
            // one result is stored.
            if (hechengitem.Amount >= ((Material)hechengitem.Item).Tocompletenumber)
            {
                hechengitem.ReduceAmount(((Material)hechengitem.Item).Tocompletenumber);
                int getitemid = ((Material)hechengitem.Item).TocompleteId;
                // Materials of type book yield a result looked up with GetItemById; every other
                // material type uses GetMaterialById.
                if(((Material)hechengitem.Item).Typeofmaterial == Material.MaterialType.book)
                {
                    getitem.StoreItem(InventoryManager.Instance.GetItemById(getitemid));
                }
                else
                {
                    getitem.StoreItem(InventoryManager.Instance.GetMaterialById(getitemid));
                }
                
            }

            // Checked whether or not a conversion happened; a stack at 0 is removed at once so
            // putitem reads as empty immediately.
            if (hechengitem.Amount == 0)
            {
                DestroyImmediate(hechengitem.gameObject);
            }
        }
    }

    public void SaveInventory()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        // One record per slot in slotList order, "type*amount*json-" or "x-", so LoadInventory can
        // match records to slots by position.
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)//这个比子物体的数量
            {
                ItemUI itemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(itemUI.Item); //把json格式转换为字符串
                switch (itemUI.Item.Type)
                {
                    case Item.ItemType.Consumable:
                        sb.Append(1 + "*" + itemUI.Amount + "*" + json + "-");
                        break;
                    case Item.ItemType.Equipment:
                        sb.Append(2 + "*" + itemUI.Amount + "*" + json + "-");
                        break;
                    case Item.ItemType.Material:
                        sb.Append(3 + "*" + itemUI.Amount + "*" + json + "-");
                        break;
                    case Item.ItemType.LinggenEquipment:
                        sb.Append(4 + "*" + itemUI.Amount + "*" + json + "-");
                        break;
                    case Item.ItemType.SkillEquipment:
                        sb.Append(5 + "*" + itemUI.Amount + "*" + json + "-");
                        break;
                    case Item.ItemType.Seed:
                        sb.Append(6 + "*" + itemUI.Amount + "*" + json + "-");
                        break;
                    case Item.ItemType.Book:
                        sb.Append(7 + "*" + itemUI.Amount + "*" + json + "-");
                        break;
                }

            }
            else
            {
                sb.Append("x" + "-");
            }
        }
        string jsonPath = string.Empty;
        jsonPath = Application.persistentDataPath + "/HeChengData.Json";
        FileInfo fi = new FileInfo(jsonPath);
        // CreateText replaces any earlier save; WriteLine ends the text with a line break after
        // the last "-".
        StreamWriter sw = fi.CreateText();
        sw.WriteLine(sb);
        sw.Close();
        sw.Dispose();
    }
    public void LoadInventory()
    {
        string path = string.Empty;
        string jsonStr = string.Empty;
        path = "file:///" + Application.persistentDataPath + "/HeChengData.Json";
        // The loop spins until WWW has read the file, blocking the frame.
        WWW bundle = new WWW(path);
        while (!bundle.isDone) ;
        jsonStr = bundle.text;

        string[] jsonArr = SplitRecords(jsonStr);
        ClearSlots();
        // Record i restores slotList[i]; the last element, the text after the final "-", is
        // skipped.
        for (int i = 0; i < jsonArr.Length - 1; i++)
        {
            string item = jsonArr[i];
            if (item != "x")
            {
                // Splitting into at most 3 parts keeps every character after the second "*" in the
                // JSON part.
                string[] itemInfoArr = item.Split(new char[] { '*' }, 3);
                //种类
                int type = int.Parse(itemInfoArr[0]);
                //数量
                int amount = int.Parse(itemInfoArr[1]);
                //json数据
                string itemJson = itemInfoArr[2];
                // Left as a plain Item when the type code is not 1 to 7.
                Item itemTemp = new Item();
                switch (type)
                {
                    case 1:
                        itemTemp = Newtonsoft.Json.JsonConvert.DeserializeObject<Consumable>(itemJson);
                        break;
                    case 2:
                        itemTemp = Newtonsoft.Json.JsonConvert.DeserializeObject<Equipment>(itemJson);
                        break;
                    case 3:
                        itemTemp = Newtonsoft.Json.JsonConvert.DeserializeObject<Material>(itemJson);
                        break;
                    case 4:
                        itemTemp = Newtonsoft.Json.JsonConvert.DeserializeObject<linggen>(itemJson);
                        break;
                    case 5:
                        itemTemp = Newtonsoft.Json.JsonConvert.DeserializeObject<Skill>(itemJson);
                        break;
                    case 6:
                        itemTemp = Newtonsoft.Json.JsonConvert.DeserializeObject<Seed>(itemJson);
                        break;
                    case 7:
                        itemTemp = Newtonsoft.Json.JsonConvert.DeserializeObject<Book>(itemJson);
                        break;
                }
                // Rebuilds the stack with one StoreItem call per unit of amount.
                for (int index = 0; index < amount; index++)
                {
                    slotList[i].StoreItem(itemTemp);
                }
            }
        }
    }
}
