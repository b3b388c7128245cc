/*
 * Serves as the player's bag and also as the save point for player stats and mission progress.
 * Items enter through StoreItem or the by-ID helpers, and returnifeuqiment and removeitems look
 * items up by name. Player data and mission data are written as JSON under persistentDataPath
 * through writedata and read back through readdata. SaveInventory and LoadInventory keep the bag
 * slots in KnapsackData.Json as one positional record per slot.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Knapsack : Inventory
{
    private static Knapsack _instance;
    public static Knapsack Instance
    {
        get
        {
            if (_instance == null)
            {
                // GameObject.Find sees only active objects, so Allbagpart must be active when
                // Instance is first read; the reference is cached afterwards.
                _instance = GameObject.Find("Allbagpart").GetComponent<Knapsack>();
            }
            return _instance;
        }
    }

    public override void Start()
    {
        base.Start();
    }
    /// <summary>
    /// StoreSeed and StoreMaterial differ only in the InventoryManager lookup used; both return
    /// StoreItem's result.
    /// </summary>
    public bool StoreSeed(int id)
    {
        Item item = InventoryManager.Instance.GetSeedById(id);
        return StoreItem(item);
    }
    public bool StoreMaterial(int id)
    {
        Item item = InventoryManager.Instance.GetMaterialById(id);
        return StoreItem(item);
    }

    /// <summary>
    /// True as soon as any occupied slot holds an item whose Name equals the text exactly; the
    /// amount is not checked.
    /// </summary>
    public bool returnifeuqiment(string equimentname)
    {
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)//这个比子物体的数量
            {
                string _name = slot.transform.GetChild(0).GetComponent<ItemUI>().Item.Name;
                if (_name == equimentname)
                {
                    
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Only the first slot whose name matches counts. If it holds at least number units they are
    /// removed and true is returned; otherwise a message is shown and false returned without trying
    /// other stacks of that name. No match returns false silently.
    /// </summary>
    public bool removeitems(string equimentname, int number)
    {
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)//这个比子物体的数量
            {
                // The name compared here comes from a Text component on the slot's child object,
                // not from ItemUI.Item.Name as in returnifeuqiment.
                string _name = slot.transform.GetChild(0).GetComponent<Text>().text;
                if (_name == equimentname)
                {
                    if (slot.transform.GetChild(0).GetComponent<ItemUI>().Amount >= number)
                    {
                        // Amount is lowered directly, then SetAmount is called with the new value
                        // so the shown count follows; 5 units minus 2 leaves 3.
                        slot.transform.GetChild(0).GetComponent<ItemUI>().Amount -= number;
                        slot.transform.GetChild(0).GetComponent<ItemUI>().SetAmount(slot.transform.GetChild(0).GetComponent<ItemUI>().Amount);
                        if (slot.transform.GetChild(0).GetComponent<ItemUI>().Amount == 0)
                        {
                            // Destroy is deferred to the end of the frame, so the slot still
                            // reports a child until then.
                            Destroy(slot.transform.GetChild(0).gameObject);
                        }
                        return true;
                    }
                    else
                    {
                        clickmanager.Instance.talkfunction("你背包里的" + equimentname + "不够。", "red");
                        return false;
                    }
                }
            }
        }
        return false;
    }


    //人物数据
    public void Saveplayerdata()
    {
        Player p = Player.Instance;
        // Player fields go into an anonymous object, and the position is flattened into separate
        // x, y and z numbers that Loadplayerdata rebuilds into a Vector3.
        writedata("/PlayerData.Json", JsonConvert.SerializeObject(new
        {
            p.Playername, p.xingbie, p.dengji, p.age, p.nian,
            p.basicQili, p.basicLingdong, p.basicDongcha, p.basicKuangbao, p.basicHuti, p.basicGedang,
            p.basicfuyun, p.basiccaiyuan, p.basicwudao, p.basicmingwu,
            p.maxhp, p.currenthp, p.maxneiyuan, p.currentneiyuan, p.basictili, p.currentili,
            p.lingyuan, p.shizhanglilian, p.CoinAmount, p.myjingjie, p.state, p.currenttime,
            x = p.currentpositon.x, y = p.currentpositon.y, z = p.currentpositon.z
        }));
    }
    public void Loadplayerdata()
    {
        string json = readdata("/PlayerData.Json");
        // An empty read leaves the player unchanged.
        if (json == string.Empty)
        {
            return;
        }
        // PopulateObject copies each JSON property onto the Player member of the same name;
        // members with no matching property keep their current values.
        JsonConvert.PopulateObject(json, Player.Instance);
        Newtonsoft.Json.Linq.JObject position = Newtonsoft.Json.Linq.JObject.Parse(json);
        Player.Instance.currentpositon = new Vector3((float)position["x"], (float)position["y"], (float)position["z"]);
        launch.Instance.playershowname.text = Player.Instance.Playername;
    }
    //任务数据
    public void Newsavemission()
    {
        writedata("/MissionData.Json", JsonConvert.SerializeObject(MissionData.Instance.missiondic));
    }
    public void Newreadmission()
    {
        string json = readdata("/MissionData.Json");
        if (json == string.Empty)
        {
            return;
        }
        // Saved entries are merged: each key in the file adds or overwrites its value, while keys
        // only present in missiondic keep theirs.
        foreach (var mission in JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, int>>(json))
        {
            MissionData.Instance.missiondic[mission.Key] = mission.Value;
        }
    }
    private void writedata(string file, string json)
    {
        // WriteAllText creates the file or replaces its whole content.
        File.WriteAllText(Application.persistentDataPath + file, json);
    }
    private string readdata(string file)
    {
        WWW bundle = new WWW("file:///" + Application.persistentDataPath + file);
        while (!bundle.isDone) ;
        return bundle.text;
    }

    //背包
    public void SaveInventory()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        // One record per slot in order, "type*amount*json-" for an occupied slot and "x-" for an
        // empty one.
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)//这个比子物体的数量
            {
                ItemUI itemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(itemUI.Item); //把json格式转换为字符串
                // These codes must match the cases in LoadInventory, which picks the class to
                // deserialize by the same number.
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
        jsonPath = Application.persistentDataPath + "/KnapsackData.Json";
        FileInfo fi = new FileInfo(jsonPath);
        // CreateText overwrites the old save; WriteLine adds a line break after the last "-".
        StreamWriter sw = fi.CreateText();
        sw.WriteLine(sb);
        sw.Close();
        sw.Dispose();
    }
    public void LoadInventory()
    {
        string path = string.Empty;
        string jsonStr = string.Empty;
        path = "file:///" + Application.persistentDataPath + "/KnapsackData.Json";
        WWW bundle = new WWW(path);
        while (!bundle.isDone) ;
        jsonStr = bundle.text;

        string[] jsonArr = SplitRecords(jsonStr);
        ClearSlots();
        // Record i restores slotList[i]; the trailing element after the last "-" is skipped.
        for (int i = 0; i < jsonArr.Length - 1; i++)
        {
            string item = jsonArr[i];
            if (item != "x")
            {
                // At most 3 parts, so any "*" inside the item JSON stays in the third one.
                string[] itemInfoArr = item.Split(new char[] { '*' }, 3);
                //种类
                int type = int.Parse(itemInfoArr[0]);
                //数量
                int amount = int.Parse(itemInfoArr[1]);
                //json数据
                string itemJson = itemInfoArr[2];
                // Remains a plain Item when the type code is not 1 to 7.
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
                // One StoreItem call per unit rebuilds the stack from a single deserialized
                // object.
                for (int index = 0; index < amount; index++)
                {
                    slotList[i].StoreItem(itemTemp);
                }
            }
        }
    }
}
