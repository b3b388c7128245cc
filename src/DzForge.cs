/*
 * Runs an equipment-crafting panel. Start reads the formula list once from a Resources text asset.
 * ForgeItem compares the item IDs held in the panel's slots against those formulas. On the first
 * match it puts the result into getitem and takes one unit per required ID out of the hechenglist
 * slots. FindSameIdSlotinforge and FindEmptySlotinforge choose target slots among hechenglist.
 * SaveInventory and LoadInventory write and read one text record per slot, so slot order in
 * slotList ties each saved record to its slot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class DzForge : Inventory
{
    
    /// <summary>
    /// Stays null until the first read of Instance finds the panel object; later reads return this
    /// cached reference.
    /// </summary>
    private static DzForge _instance;
    /// <summary>
    /// Built by ParseFormulaJson during Start; ForgeItem scans it in file order, so when two
    /// formulas match the same items the earlier one wins.
    /// </summary>
    private List<Formula> formulaList;
    /// <summary>
    /// Input slots that ForgeItem takes ingredients from and that both Find methods search.
    /// </summary>
    public Slot[] hechenglist;
    /// <summary>
    /// Output slot that receives one result item for each successful ForgeItem call.
    /// </summary>
    public Slot getitem;
    public static DzForge Instance
    {
        get
        {
            if (_instance == null)
            {
                // GameObject.Find only returns active objects, so the object named DzaoPanel must
                // be active in the scene the first time Instance is read.
                _instance = GameObject.Find("DzaoPanel").GetComponent<DzForge>();
            }
            return _instance;
        }
    }
    public override void Start()
    {
        base.Start();
        // Formulas are parsed after base.Start, and ForgeItem depends on formulaList having been
        // built here.
        ParseFormulaJson();
    }

    private void ParseFormulaJson()
    {
        formulaList = new List<Formula>();
        TextAsset tt = Resources.Load<TextAsset>("Formulaszhuanbei");
        string json = tt.text;
        JSONObject j = new JSONObject(json);
        foreach(JSONObject f in j.list)
        {
            // Each array entry must carry Item1ID, Item2ID, Item3ID and ResID; the numbers are
            // read as floats and truncated to int.
            int item1ID = (int)f["Item1ID"].n;
            int item2ID = (int)f["Item2ID"].n;
            int item3ID = (int)f["Item3ID"].n;
            int resID = (int)f["ResID"].n;
            Formula formula = new Formula(item1ID, item2ID, item3ID, resID);
            formulaList.Add(formula);
        }
        Debug.Log("装备配方解析完毕！");
    }

    public Slot FindSameIdSlotinforge(Item item)
    {
        foreach (Slot slot in hechenglist)
        {
            // Picks the first input slot that already holds an item with the same ID and that
            // IsFilled does not report full; the childCount test skips empty slots first.
            if (slot.transform.childCount >= 1 && slot.GetItemId() == item.ID && !slot.IsFilled()) return slot;
        }
        return null;
    }

    /// <summary>
    /// A slot counts as empty when it has no child item object; returns null when every input slot
    /// is occupied.
    /// </summary>
    public Slot FindEmptySlotinforge()
    {
        foreach (Slot slot in hechenglist)
        {
            if (slot.transform.childCount == 0)
                return slot;
        }
        return null;
    }
    public void ForgeItem()
    {
        // One ID per occupied slot in slotList, whatever the stack size, so a stack of 5
        // contributes its ID once.
        List<int> currentItemIdsInForge = new List<int>();
        foreach (Slot slot in this.slotList) 
        {
            if (slot.transform.childCount > 0)
            {
                ItemUI iu = slot.transform.GetChild(0).GetComponent<ItemUI>(); 
                currentItemIdsInForge.Add(iu.Item.ID);
            }
        }
        Formula matchedformula = null;
        foreach (Formula formula in formulaList)
        {
            if (formula.Match(currentItemIdsInForge))
            {
                matchedformula = formula;
                break;
            }
        }
        // Without a match nothing changes: no result is stored and no ingredient is used.
        if (matchedformula != null)
        {
            //锻造成功  
            getitem.StoreItem(InventoryManager.Instance.GetItemById(matchedformula.ResID));
            // 从每个槽中扣除相应的数量  
            foreach (int itemId in matchedformula.NeedIdList)
            {
                // For each required ID only the first hechenglist slot holding that ID with a
                // positive amount gives up one unit, then the inner loop stops; an ID listed twice
                // in NeedIdList costs two units.
                foreach (Slot slot in hechenglist)
                {
                    if (slot.transform.childCount > 0)
                    {
                        ItemUI iu = slot.transform.GetChild(0).GetComponent<ItemUI>();
                        if (iu.Item.ID == itemId && iu.Amount > 0)
                        {
                            iu.ReduceAmountfixed(1);
                            if (iu.Amount <= 0)
                            {
                                // DestroyImmediate removes the emptied item object at once, so
                                // later iterations and the Find methods see childCount 0 within
                                // this same call rather than at frame end.
                                UnityEngine.Object.DestroyImmediate(iu.gameObject);
                            }
                            break;  
                        }
                    }
                }
            }
        }

    }




    public void SaveInventory()
    {
        StringBuilder sb = new StringBuilder();

        // Writes exactly one record per slot in slotList order: "type*amount*itemJson-" for an
        // occupied slot, "x-" for an empty one.
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)//这个比子物体的数量
            {
                ItemUI itemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(itemUI.Item); //把json格式转换为字符串
                // The codes 1 to 7 written here must stay in step with LoadInventory's switch,
                // which uses the same number to choose the class to deserialize.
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
        jsonPath = Application.persistentDataPath + "/DzForgeData.Json";
        FileInfo fi = new FileInfo(jsonPath);
        // CreateText overwrites any earlier save; WriteLine adds a line break after the final "-".
        StreamWriter sw = fi.CreateText();
        sw.WriteLine(sb);
        sw.Close();
        sw.Dispose();
    }
    public void LoadInventory()
    {
        string path = string.Empty;
        string jsonStr = string.Empty;
        path = "file:///" + Application.persistentDataPath + "/DzForgeData.Json";
        WWW bundle = new WWW(path);
        while (!bundle.isDone);
        jsonStr = bundle.text;

        // Entries split at "-" only outside the item JSON, so item text may contain "-" or "*".
        string[] jsonArr = SplitRecords(jsonStr);
        ClearSlots();
        // Record i restores slotList[i]; the last array element is skipped because it is the text
        // after the final "-", the line break from WriteLine, not a record.
        for (int i = 0; i < jsonArr.Length - 1; i++)
        {
            string item = jsonArr[i];
            if (item != "x")
            {
                // The limit of 3 parts leaves the whole item JSON in the third part; for
                // "2*1*{...}" the parts are "2", "1" and the JSON.
                string[] itemInfoArr = item.Split(new char[] { '*' }, 3);
                //种类
                int type = int.Parse(itemInfoArr[0]);
                //数量
                int amount = int.Parse(itemInfoArr[1]);
                //json数据
                string itemJson = itemInfoArr[2];
                // A type code outside 1 to 7 leaves this plain Item in place.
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
                // The same deserialized item is stored amount times, one unit per StoreItem call,
                // to rebuild the stack; an amount of 0 stores nothing.
                for (int index = 0; index < amount; index++)
                {
                    slotList[i].StoreItem(itemTemp);
                }
            }
        }
    }
}
