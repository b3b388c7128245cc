/*
 * Keeps the chest panel's slots and saves them to, and restores them from, ChestData.Json under
 * Application.persistentDataPath. SaveInventory walks slotList in order and writes one '-'-ended
 * record per slot, either "x" for an empty slot or type code, amount and item JSON joined by '*'.
 * LoadInventory reads that text back and refills slotList[i] from record i, so records and slots
 * must line up by index. The two Find helpers search the separate chestslotlist array.
 */
using UnityEngine;
using Newtonsoft.Json;//调用Newtonsoft插件
using Newtonsoft.Json.Linq;
using System.Text;
using System.IO;
using LitJson;
using UnityEngine.UI;
using System;
using System.Linq;


//类继承一般是单继承，一个派生类只能继承一个基类，而接口则不同，一个类可以继承多个接口
public class Chest:Inventory
{
	//为静态属性和字段准备的
    private static Chest _instance;
	/// <summary>
	/// Only the two Find helpers read this array; saving and loading both work on the inherited
	/// slotList.
	/// </summary>
	public Slot[] chestslotlist;//用来保存和恢复存放的物品
	//只准许一个实例
    public Chest(){

    }
    public static Chest Instance
    {
        get
        {
            //find方法为通过名字查找物体，setactive方法为设置物体转台,name属性为设置名字，position代表位置，localscale
            if (_instance == null)
            {
                // Found once and cached; the first access needs a GameObject named ChestPanel
                // carrying a Chest, otherwise Find gives null and GetComponent throws.
                _instance = GameObject.Find("ChestPanel").GetComponent<Chest>();
            }
            return _instance;
        }
    }

    // Use this for initialization
    //unity中此方法用于初始化
    public override void Start ()
    {
		base.Start();
    }
    //查找chest里面有没有和input的东西一样的
	public Slot FindSameIdSlotinchest(Item item)
	{
		for (int i = 0; i < chestslotlist.Length; i++)
		{
			// A slot qualifies only if it holds an item with the same ID and is not full; the
			// first match in array order wins, so stacks fill front to back.
			if (chestslotlist[i].transform.childCount >= 1 && chestslotlist[i].GetItemId() == item.ID && !chestslotlist[i].IsFilled())
			{

				return chestslotlist[i];
			}
		}
		return null;
	}
	//查找空位格数
	public Slot FindEmptySlotinchest()
	{
		for (int i = 0; i < chestslotlist.Length; i++)
		{
			// A slot counts as empty only when it has no child at all, since items sit under it as
			// child ItemUI objects.
			if (chestslotlist[i].transform.childCount == 0)
			{
				return chestslotlist[i];
			}
		}
		return null;
	}
	//生成一些物品
	public void firstitems()
	{

	}
	//保存物品栏
	public void SaveInventory()
	{

		//用于高效率链接字符串
		StringBuilder inventoryStringBuilder = new StringBuilder();

		//遍历当前物品栏的子物体列表
		foreach (Slot slot in slotList)
		{
			//子物体为格子，遍历该格子下属的物品UI
			if (slot.transform.childCount > 0)
			{
				ItemUI itemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
				//将Item对象序列化成json字符串
				string saveObj = JsonConvert.SerializeObject(itemUI.Item);//将对象序列化为JSON字符串
				// Type codes are Consumable 1, Equipment 2, Material 3, LinggenEquipment 4,
				// SkillEquipment 5, Seed 6, Book 7; LoadInventory maps the same numbers back, so
				// both switches must change together. A Consumable stack of 3 becomes
				// "1*3*{json}-".
				switch (itemUI.Item.Type)
				{
					case Item.ItemType.Consumable:
						inventoryStringBuilder.Append(1 + "*" + itemUI.Amount + "*" + saveObj + "-");
						break;
					case Item.ItemType.Equipment:
						inventoryStringBuilder.Append(2 + "*" + itemUI.Amount + "*" + saveObj + "-");
						break;
					case Item.ItemType.Material:
						inventoryStringBuilder.Append(3 + "*" + itemUI.Amount + "*" + saveObj + "-");
						break;
					case Item.ItemType.LinggenEquipment:
						inventoryStringBuilder.Append(4 + "*" + itemUI.Amount + "*" + saveObj + "-");
						break;
					case Item.ItemType.SkillEquipment:
						inventoryStringBuilder.Append(5 + "*" + itemUI.Amount + "*" + saveObj + "-");
						break;
					case Item.ItemType.Seed:
						inventoryStringBuilder.Append(6 + "*" + itemUI.Amount + "*" + saveObj + "-");
						break;
					case Item.ItemType.Book:
						inventoryStringBuilder.Append(7 + "*" + itemUI.Amount + "*" + saveObj + "-");
						break;
				}

			}
			else
			{
				// Empty slots still write a record so that record positions keep matching slot
				// positions on load.
				inventoryStringBuilder.Append("x" + "-");
			}

		}
		//暂时存储保存的路径
		string filePath = string.Empty;
		//设置路径
		filePath = Application.persistentDataPath + "/ChestData.Json";
		//文件读取操作
		FileInfo fileInfo = new FileInfo(filePath);
		//保存到磁盘里面
		StreamWriter sw = fileInfo.CreateText();
		// WriteLine adds a line break after the final '-', so the file ends with that break rather
		// than a record.
		sw.WriteLine(inventoryStringBuilder);
		//关闭IO操作
		sw.Close();
		//销毁
		sw.Dispose();
	}


	//读取物品栏
	public void LoadInventory()
	{
		//暂时存储保存的路径
		string filePath = string.Empty;
		//暂时存储我们讯未的数据
		string dataStr = string.Empty;
		//设置路径
		filePath = "file:///" + Application.persistentDataPath + "/ChestData.Json";
		//创建读取对象
		WWW www = new WWW(filePath);
		//读取等待
		while (!www.isDone)
		{
			//wait while for data to completely load
		}
		//进行数据读取
		dataStr = www.text;
		//分割首先是以-进行分割存储
		string[] inventoryArray = SplitRecords(dataStr);
		ClearSlots();

		//遍历数组
		for (int i = 0; i < inventoryArray.Length - 1; i++)
		{
			//获取-分割的子字符串-类似于1*25*data，类似于可以由以上组成的数组
			string itemAndAmount = inventoryArray[i];
			// The loop never parses the last element of the split array; each other non-"x" record
			// goes to the slot at its own position.
			if (itemAndAmount != "x")
			{
				//它需要将字符串以*作为分隔符进行分割，并将分割后的子字符串存储在一个字符串数组中，然后使用数组长度来循环.
				string[] itemAndAmountArray = itemAndAmount.Split(new char[] { '*' }, 3);
				//转换为int类型
				int itemType = int.Parse(itemAndAmountArray[0]);
				int itemAmount = int.Parse(itemAndAmountArray[1]);
				// The split is capped at three parts, so any '*' inside the item JSON stays here.
				string itemJsonData = itemAndAmountArray[2];
				//创建物品对象
				Item item = new Item();
				switch (itemType)
				{
					case 1:
						item = JsonConvert.DeserializeObject<Consumable>(itemJsonData);
						break;
					case 2:
						item = JsonConvert.DeserializeObject<Equipment>(itemJsonData);
						break;
					case 3:
						item = JsonConvert.DeserializeObject<Material>(itemJsonData);
						break;
					case 4:
						item = JsonConvert.DeserializeObject<linggen>(itemJsonData);
						break;
					case 5:
						item = JsonConvert.DeserializeObject<Skill>(itemJsonData);
						break;
					case 6:
						item = JsonConvert.DeserializeObject<Seed>(itemJsonData);
						break;
					case 7:
						item = JsonConvert.DeserializeObject<Book>(itemJsonData);
						break;
				}
				//循环将物品存储到物品栏
				for (int j = 0; j < itemAmount; j++)
				{
					// StoreItem runs once per unit with the same item object, so an amount of 3
					// adds it three times and 0 adds nothing.
					slotList[i].StoreItem(item);
				}
			}
		}
	}
}
