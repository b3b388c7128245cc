/*
 * Runs a shop panel. A caller hands in arrays of item and material ids through getitemarry, and
 * setitemtobuy empties every slot and refills the slots from those ids through InventoryManager.
 * BuyItem charges the player's coins before giving the item to the knapsack, while SellItem only
 * pays out the sell price. SaveInventory and LoadInventory write and restore each slot as a type
 * code, a stack count and the item's JSON, in slot order.
 */
using System.IO;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class Vendor : Inventory
{
    private static Vendor _instance;
    //商店里需要售卖的物品的列表
    private int[] itemarry;
    private int[] materialarry;

    public static Vendor Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("DealPanel").GetComponent<Vendor>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// getitemarry must be called first, because itemtoshop walks both stored arrays.
    /// </summary>
    public void setitemtobuy()
    {
        clearshop();
        itemtoshop(itemarry, materialarry);
    }
    //清空商店，立刻移除，好让随后的进货找到空位
    private void clearshop()
    {
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)
            {
                DestroyImmediate(slot.transform.GetChild(0).gameObject);
            }
        }
    }
    //储存Player脚本
    private Player player;

    public override void Start()
    {
        base.Start();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }
    //给商店添加物品,输入不同地区获取的商品

    public void getitemarry(int[] arryforitem,int[] arryformaterial)
    {
        // Keeps the caller's arrays by reference. Nothing is stocked until setitemtobuy runs.
        itemarry = arryforitem;
        materialarry = arryformaterial;
    }
    //商人里面需要销售的东西 示例
    private void InitShop(int[] idarry)
    {
        foreach (int id in idarry)
        {
            StoreItem(id);
        }
    }

    private void itemtoshop(int[] arryforitem,int[] arryformaterial)
    {
        foreach (int  itemid in arryforitem)
        {
            // Items are placed first and materials after them, each into the next empty slot.
            Slot emptyslot = FindEmptySlot();
            emptyslot.StoreItem(InventoryManager.Instance.GetItemById(itemid));
        }
        foreach (int materialid in arryformaterial)
        {
            Slot emptyslot = FindEmptySlot();
            emptyslot.StoreItem(InventoryManager.Instance.GetMaterialById(materialid));
        }
    }

    //玩家向掌柜处购买东西
    public void BuyItem(Item item)
    {
        // ConsumeCoin reports whether the player could pay. The item reaches the knapsack only in
        // that case; otherwise a tip is shown.
        bool is_enough = player.ConsumeCoin(item.BuyPrice);
        if (is_enough)
        {
            Knapsack.Instance.StoreItem(item);
        }
        else
        {
            InventoryManager.Instance.tiptalk("你的钱不够。");
        }
        
        
    }

    //玩家向掌柜处出售东西
    public void SellItem(Item item)
    {
        // The amount is fixed at one, so selling an item with a SellPrice of 12 earns 12 coins.
        int amount = 1;
        int earncoin = item.SellPrice * amount;
        player.EarnCoin(earncoin);
    }
    //储存
    public void SaveInventory()//储存商店物体
    {
        StringBuilder sb = new StringBuilder();

        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)
            {
                ItemUI itemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                //储存物体类型,物体数量，物体json
                string itemJson = JsonConvert.SerializeObject(itemUI.Item);
                // Type codes 1 to 7 follow this case order and must match the numbers in the
                // loader's switch.
                switch (itemUI.Item.Type)
                {
                    case Item.ItemType.Consumable:
                        // For example, a slot holding 3 consumables writes the record 1*3*{json}-
                        // to the file.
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
        filePath = Application.persistentDataPath + "/VendorData.Json";

        FileInfo fileInfo = new FileInfo(filePath);
        StreamWriter sw = fileInfo.CreateText();
        sw.WriteLine(sb);
        //关闭流
        sw.Close();
        //销毁流
        sw.Dispose();
    }

    //读取商店物体
    public void LoadInventory()
    {
        string filePath = string.Empty;
        //数据字符串
        string itemsData = string.Empty;
        filePath = "file:///" + Application.persistentDataPath + "/VendorData.Json";
        WWW www = new WWW(filePath);

        while (!www.isDone)
        {
        }

        itemsData = www.text;
        //解析、分割字段
        string[] itemsStrs = SplitRecords(itemsData);
        // All slots are emptied before the loaded records are placed.
        ClearSlots();

        for (int i = 0; i < itemsStrs.Length - 1; i++)
        {
            string itemStr = itemsStrs[i];
            //若读取到的信息不为空，则继续解析；否则表明格子为空
            if (itemStr != "x")
            {
                //分割物品的不同参数
                string[] itemStrs = itemStr.Split(new char[] { '*' }, 3);
                // The split above stops at three parts, so asterisks inside the JSON stay in
                // itemStrs[2]. For 1*3*{json} this gives type 1 and amount 3.
                int itemType = int.Parse(itemStrs[0]);//物体的类型
                int amount = int.Parse(itemStrs[1]);//物体数量
                string itemJson = itemStrs[2];
                // A type code outside 1 to 7 leaves this plain Item in place.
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

                // The same deserialized instance is stored amount times to rebuild the stack in
                // slot i.
                for (int j = 0; j < amount; j++)
                {
                    slotList[i].StoreItem(item);
                }
            }
        }
    }
}
