/*
 * Holds the player's linggen slots. PutOn places a linggen either into the zalinggenArray slots or
 * into the first matching slot of the panel, and sends any replaced linggen back to the knapsack.
 * returnlinggennunber counts the occupied slots, and returndantian checks whether the linggen in
 * slotfordantian has reached its NextnianExp, showing a message when it has not. SaveInventory and
 * LoadInventory use the same type*amount*json record format as Vendor, in slot order, stored in
 * LinggenData.Json.
 */
using System.IO;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class linggenpanel : Inventory//灵根类
{
    private Player player;
    private Text propertyText;//属性数值
    public LingenSlot[] zalinggenArray;//存放杂黑金
    public Slot slotfordantian;
    private static linggenpanel _instance;//储存自己
    /// <summary>
    /// Looks up the LingenPanel object only on first access and caches its component.
    /// </summary>
    public static linggenpanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("LingenPanel").GetComponent<linggenpanel>();
            }

            return _instance;
        }
    }

    public override void Start()
    {
        base.Start();
        propertyText = GameObject.Find("updatestate").GetComponent<Text>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    public void PutOn(Item item)//物品装备函数，item为被装备的物体的信息
    {
        Item itm = null;
        // The item is cast to linggen here, so only linggen items can be passed. Za ones go to
        // zalinggenArray and all others go to slotList.
        if (((linggen)item).Leixing == linggen.linggenleixing.Za)
        {
            // Counts the occupied Za slots in visiting order. The first empty slot reached takes
            // the item and ends the loop.
            int numberofzahuanslot = 0;
            foreach (LingenSlot slot in zalinggenArray)
            {
                if (slot.transform.childCount > 0)
                {
                    numberofzahuanslot++;
                }
                else
                {
                    slot.StoreItem(item);
                    break;
                }

                // When the second slot visited is occupied, its linggen is replaced by the new one
                // with amount 1, and the old one is kept in itm for the knapsack.
                if (numberofzahuanslot == 2)
                {
                    ItemUI itemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                    itm = itemUI.Item;
                    itemUI.SetItem(item, 1);
                }
            }
        }

        //优先选择物体类型相符合的杂金黑装备槽存储设备。
        else
        {
            foreach (Slot slot in slotList)
            {
                // Each slot is cast to LingenSlot so that IsRightItem can pick the first slot
                // suited to this item. An occupied slot is swapped, and its old item is kept in
                // itm.
                LingenSlot SlotForItem = slot as LingenSlot;
                if (SlotForItem.IsRightItem(item))
                {
                    if (SlotForItem.transform.childCount > 0)
                    {
                        ItemUI itemUI = SlotForItem.transform.GetChild(0).GetComponent<ItemUI>();
                        itm = itemUI.Item;
                        itemUI.SetItem(item, 1);
                    }
                    else
                    {
                        SlotForItem.StoreItem(item);
                    }

                    break;
                }
            }
        }


        // Whichever branch displaced a linggen, that linggen goes to the knapsack here.
        if (itm != null)
        {
            Knapsack.Instance.StoreItem(itm);
        }
    }

    public void PutOff(Item item)//物品卸下函数，卸下item物体
    {
        Knapsack.Instance.StoreItem(item);
    }
    //返回灵根数量

    public int returnlinggennunber()
    {
        // A slot counts when it has any child, so with three of five slots filled this returns 3.
        int num = 0;
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount>0)
            {
                num++;
            }
        }

        return num;
    }
    //外丹坏境界突破时候专用的返回是否有要用的灵根
    public bool returndantian()
    {
        if (slotfordantian.transform.childCount>0)
        {
            ItemUI itemUI = slotfordantian.transform.GetChild(0).GetComponent<ItemUI>();
            // CurrentExp must equal NextnianExp exactly. Any other value, whether below or above,
            // shows the not-yet-full message and returns false.
            if (((linggen)itemUI.Item).CurrentExp==((linggen)itemUI.Item).NextnianExp)
            {
                return true;
            }
            else
            {
                clickmanager.Instance.talkfunction("你丹田内的灵气尚未充盈，无法进行冲击境界。","red");
                return false;
            }
        }
        else
        {
            clickmanager.Instance.talkfunction("不知何故你的丹田空空如也，无法修行。","red");
            return false;
        }
    }
    //灵根的储存等
    public void SaveInventory()//储存灵根物体
    {
        // Writes one record per slot in slotList, as type*amount*json or x, each ended by a dash.
        // The type codes must match the loader's switch below.
        StringBuilder sb = new StringBuilder();

        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)
            {
                ItemUI itemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                //储存物体类型,物体数量，物体json
                string itemJson = JsonConvert.SerializeObject(itemUI.Item);
                switch (itemUI.Item.Type)
                {
                    case Item.ItemType.Consumable:
                        sb.Append(1 + "*" + itemUI.Amount + "*" + itemJson + "-");
                        break;
                    case Item.ItemType.Equipment:
                        sb.Append(2 + "*" + itemUI.Amount + "*" + itemJson + "-");

                        break;
                    case Item.ItemType.Material:
                        sb.Append(3 + "*" + itemUI.Amount + "*" + itemJson + "-");

                        break;
                    case Item.ItemType.LinggenEquipment:
                        sb.Append(4 + "*" + itemUI.Amount + "*" + itemJson + "-");

                        break;
                    case Item.ItemType.SkillEquipment:
                        sb.Append(5 + "*" + itemUI.Amount + "*" + itemJson + "-");

                        break;
                    case Item.ItemType.Seed:
                        sb.Append(6 + "*" + itemUI.Amount + "*" + itemJson + "-");

                        break;
                    case Item.ItemType.Book:
                        sb.Append(7 + "*" + itemUI.Amount + "*" + itemJson + "-");

                        break;
                }
            }
            else
            {
                //物体为空，储存空值
                sb.Append("x" + "-");
            }
        }

        //储存json文件
        string filePath = string.Empty;
        filePath = Application.persistentDataPath + "/LinggenData.Json";

        FileInfo fileInfo = new FileInfo(filePath);
        // CreateText overwrites the previous LinggenData.Json.
        StreamWriter sw = fileInfo.CreateText();
        sw.WriteLine(sb);
        //关闭流
        sw.Close();
        //销毁流
        sw.Dispose();
    }

    //读取灵根物体
    public void LoadInventory()
    {
        string filePath = string.Empty;
        //数据字符串
        string itemsData = string.Empty;
        // Loads the file through WWW with a file URI and waits in the empty loop until the read
        // completes.
        filePath = "file:///" + Application.persistentDataPath + "/LinggenData.Json";
        WWW www = new WWW(filePath);

        while (!www.isDone)
        {
        }

        itemsData = www.text;
        //解析、分割字段
        string[] itemsStrs = SplitRecords(itemsData);
        // The slots are cleared first, so the loaded records replace the current linggen instead
        // of adding to them.
        ClearSlots();

        // Record i goes to slotList[i]. The last split element is skipped because it follows the
        // final dash.
        for (int i = 0; i < itemsStrs.Length - 1; i++)
        {
            string itemStr = itemsStrs[i];
            //若读取到的信息不为空，则继续解析；否则表明格子为空
            if (itemStr != "x")
            {
                //分割物品的不同参数
                string[] itemStrs = itemStr.Split(new char[] { '*' }, 3);
                // The split above keeps at most three parts, so the JSON stays whole even if it
                // contains asterisks.
                int itemType = int.Parse(itemStrs[0]);//物体的类型
                int amount = int.Parse(itemStrs[1]);//物体数量
                string itemJson = itemStrs[2];
                Item item = new Item();
                switch (itemType)
                {
                    case 1:
                        item = JsonConvert.DeserializeObject<Consumable>(itemJson);
                        break;
                    case 2:
                        item = JsonConvert.DeserializeObject<Equipment>(itemJson);
                        break;
                    case 3:
                        item = JsonConvert.DeserializeObject<Material>(itemJson);
                        break;
                    case 4:
                        // Code 4 is the code SaveInventory writes for LinggenEquipment.
                        item = JsonConvert.DeserializeObject<linggen>(itemJson);
                        break;
                    case 5:
                        item = JsonConvert.DeserializeObject<Skill>(itemJson);
                        break;
                    case 6:
                        item = JsonConvert.DeserializeObject<Seed>(itemJson);
                        break;
                    case 7:
                        item = JsonConvert.DeserializeObject<Book>(itemJson);
                        break;
                }

                // The same instance is stored amount times to rebuild the stack in slot i.
                for (int j = 0; j < amount; j++)
                {
                    slotList[i].StoreItem(item);
                }
            }
        }
    }
}
