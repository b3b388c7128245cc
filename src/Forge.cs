/*
 * Runs a formula-based crafting panel. Start loads formulas from the Formulasdanyao text asset.
 * ForgeItem matches the IDs found in slotList against them, stores the first match's result in
 * getitem and removes one unit per required ID from the hechenglist slots. The two Find methods
 * pick a hechenglist slot for an incoming item: a same-ID stack that IsFilled does not mark full,
 * or an empty slot. SaveInventory and LoadInventory keep slotList in ForgeData.Json as one
 * positional record per slot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Forge : Inventory
{
    /// <summary>
    /// Cached panel reference, filled on the first read of Instance.
    /// </summary>
    private static Forge _instance;
    /// <summary>
    /// Built in Start; ForgeItem takes the first formula in this list whose Match succeeds.
    /// </summary>
    private List<Formula> formulaList;
    /// <summary>
    /// Ingredient slots consumed by ForgeItem and searched by the Find methods.
    /// </summary>
    public Slot[] hechenglist;
    /// <summary>
    /// Receives the crafted result, one item per successful ForgeItem call.
    /// </summary>
    public Slot getitem;
    public static Forge Instance
    {
        get
        {
            if (_instance == null)
            {
                // Only active objects are found by GameObject.Find, so LdanPanel has to be active
                // when Instance is first used.
                _instance = GameObject.Find("LdanPanel").GetComponent<Forge>();
            }
            return _instance;
        }
    }
    public override void Start()
    {
        base.Start();
        // Runs after base.Start; ForgeItem needs formulaList to exist before it is called.
        ParseFormulaJson();
    }

    private void ParseFormulaJson()
    {
        formulaList = new List<Formula>();
        TextAsset tt = Resources.Load<TextAsset>("Formulasdanyao");
        string json = tt.text;
        JSONObject j = new JSONObject(json);
        foreach(JSONObject f in j.list)
        {
            // The float values of the four fields are truncated to int; every entry must contain
            // all four keys.
            int item1ID = (int)f["Item1ID"].n;
            int item2ID = (int)f["Item2ID"].n;
            int item3ID = (int)f["Item3ID"].n;
            int resID = (int)f["ResID"].n;
            Formula formula = new Formula(item1ID, item2ID, item3ID, resID);
            formulaList.Add(formula);
        }
        Debug.Log("丹药配方解析完毕！");
    }

    public Slot FindSameIdSlotinforge(Item item)
    {
        foreach (Slot slot in hechenglist)
        {
            // Returns the first ingredient slot whose item has the same ID and is not reported
            // full by IsFilled, or null.
            if (slot.transform.childCount >= 1 && slot.GetItemId() == item.ID && !slot.IsFilled()) return slot;
        }
        return null;
    }

    /// <summary>
    /// First ingredient slot with no child item object, or null when none is free.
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
        // Collects one ID per occupied slot of slotList; stack size does not matter here.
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
        // No match means no result and no ingredients spent.
        if (matchedformula != null)
        {
            //锻造成功  
            getitem.StoreItem(InventoryManager.Instance.GetItemById(matchedformula.ResID));
            // 从每个槽中扣除相应的数量  
            foreach (int itemId in matchedformula.NeedIdList)
            {
                // The inner loop stops after taking one unit from the first fitting slot, so each
                // entry of NeedIdList costs exactly one unit when a slot holding it is found.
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
                                // Destroyed immediately so the slot reads as empty for the rest of
                                // this loop and for the Find methods straight away.
                                UnityEngine.Object.DestroyImmediate(iu.gameObject);
                            }
                            break;  
                        }
                    }
                }
            }
        }

    }




    //炼丹房
    public void SaveInventory()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        // Appends one record per slot in order, "type*amount*json-" or "x-" for an empty slot, so
        // positions line up with slotList on load.
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)//这个比子物体的数量
            {
                ItemUI itemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(itemUI.Item); //把json格式转换为字符串
                // The numeric type codes here must match the cases in LoadInventory.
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
        jsonPath = Application.persistentDataPath + "/ForgeData.Json";
        FileInfo fi = new FileInfo(jsonPath);
        // Overwrites the previous ForgeData.Json; WriteLine appends a line break after the last
        // record.
        StreamWriter sw = fi.CreateText();
        sw.WriteLine(sb);
        sw.Close();
        sw.Dispose();
    }
    public void LoadInventory()
    {
        string path = string.Empty;
        string jsonStr = string.Empty;
        path = "file:///" + Application.persistentDataPath + "/ForgeData.Json";
        // Synchronous read: the loop spins until WWW has the file text.
        WWW bundle = new WWW(path);
        while (!bundle.isDone);
        jsonStr = bundle.text;

        // A "-" or "*" inside the serialized item text is kept: entries split only outside it.
        string[] jsonArr = SplitRecords(jsonStr);
        ClearSlots();
        // Element i maps to slotList[i]; the final element, what follows the last "-", holds no
        // record and is skipped.
        for (int i = 0; i < jsonArr.Length - 1; i++)
        {
            string item = jsonArr[i];
            if (item != "x")
            {
                // At most 3 parts, so type, amount and then everything else as the JSON.
                string[] itemInfoArr = item.Split(new char[] { '*' }, 3);
                //种类
                int type = int.Parse(itemInfoArr[0]);
                //数量
                int amount = int.Parse(itemInfoArr[1]);
                //json数据
                string itemJson = itemInfoArr[2];
                // Remains a plain Item if the code is not 1 to 7.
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
                // One StoreItem call per unit rebuilds a stack of amount items from the single
                // deserialized object.
                for (int index = 0; index < amount; index++)
                {
                    slotList[i].StoreItem(itemTemp);
                }
            }
        }
    }
}
