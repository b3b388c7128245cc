/*
 * Holds the planting panel. FindEmptySlotinplant looks through plantslotlist for a free slot.
 * SaveInventory and LoadInventory persist the panel's slotList to PlantData.Json with the same
 * positional "type*amount*json" records used by the bag. Instance looks up the object named
 * PlantPanel on first access and keeps it.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Plantpanel : Inventory
{
    private static Plantpanel _instance;
    /// <summary>
    /// Plant slots searched by FindEmptySlotinplant, where each element is iterated as a Slot.
    /// </summary>
    public Plantslot[] plantslotlist;
    public static Plantpanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("PlantPanel").GetComponent<Plantpanel>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Only forwards to the base Start; nothing is loaded here.
    /// </summary>
    public override void Start()
    {
        base.Start();
    }


    /// <summary>
    /// Returns the first plant slot with no child object, or null when every plant slot is taken.
    /// </summary>
    public Slot FindEmptySlotinplant()
    {
        foreach (Slot slot in plantslotlist)
        {
            if (slot.transform.childCount == 0)
                return slot;
        }
        return null;
    }







    public void SaveInventory()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        // Iterates slotList, not plantslotlist; each slot yields "type*amount*json-" or "x-", so
        // the record count equals the slot count.
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)
            {
                ItemUI itemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(itemUI.Item);
                // The codes 1 to 7 chosen here must match the cases in LoadInventory's switch.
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
        jsonPath = Application.persistentDataPath + "/PlantData.Json";
        FileInfo fi = new FileInfo(jsonPath);
        StreamWriter sw = fi.CreateText();
        // CreateText has already replaced any earlier save; WriteLine adds a line break after the
        // final "-".
        sw.WriteLine(sb);
        sw.Close();
        sw.Dispose();
    }
    public void LoadInventory()
    {
        string path = string.Empty;
        string jsonStr = string.Empty;
        path = "file:///" + Application.persistentDataPath + "/PlantData.Json";
        // Read through WWW with a busy-wait loop that blocks until the file text is available.
        WWW bundle = new WWW(path);
        while (!bundle.isDone) ;
        jsonStr = bundle.text;

        string[] jsonArr = SplitRecords(jsonStr);
        ClearSlots();
        // Record i goes to slotList[i], so slot order must not change between saving and loading;
        // the last element, the text after the final "-", is skipped.
        for (int i = 0; i < jsonArr.Length - 1; i++)
        {
            string item = jsonArr[i];
            if (item != "x")
            {
                // Limiting the split to 3 parts leaves any "*" inside the JSON untouched.
                string[] itemInfoArr = item.Split(new char[] { '*' }, 3);
                int type = int.Parse(itemInfoArr[0]);
                int amount = int.Parse(itemInfoArr[1]);
                string itemJson = itemInfoArr[2];
                // Stays a plain Item when the type code is not 1 to 7.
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
                // Stores the same item amount times to rebuild the stack one unit per call; an
                // amount of 0 leaves the slot as it is.
                for (int index = 0; index < amount; index++)
                {
                    slotList[i].StoreItem(itemTemp);
                }
            }
        }
    }
}
