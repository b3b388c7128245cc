/*
 * Manages the skill panel. It learns skills into the common or skillforlife slots, equips them
 * into type-matched equipment slots, saves and restores the panel's slots as JSON, and builds the
 * action buttons for equipped skills. The StoreSkill overloads resolve an id or name through
 * InventoryManager, then look for duplicates in both learned lists before filling an empty slot.
 * PutOn swaps out whatever skill is already in the matching equipment slot, returns it through
 * StoreSkill and removes its button. After loading, setskillonloading and setneigongandqinggong
 * rebuild the buttons from the equipment slots.
 */
using System.IO;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Skillpanel : Inventory
{
    private Player player;
    private Text propertyText;//属性数值
    public GameObject buttonforskill;//在不同界面生成不同按钮
    public GameObject tunaibutton;
    public GameObject liaoshangbutton;
    public SKillSlot[] commonskilllotlist;
    public SKillSlot[] skillequimentlist;
    public SKillSlot[] skillforlife;

    private static Skillpanel _instance;
    /// <summary>
    /// Finds the SkillPanel object on first access and caches its component, so later calls reuse
    /// that reference.
    /// </summary>
    public static Skillpanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("SkillPanel").GetComponent<Skillpanel>();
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



    //技能槽保存技能
    public bool StoreSkill(int id)//存储父方法，通过ID查找物品
    {
        Item item = InventoryManager.Instance.GetskillById(id);
        return StoreSkill(item);
    }

    public bool StoreSkill(string skillname)//存储父方法，通过名字查找物品
    {
        Item item = InventoryManager.Instance.GetskillByName(skillname);
        return StoreSkill(item);
    }

    /// <summary>
    /// Returns false for a null item or when no empty slot exists. It returns true otherwise,
    /// including when the skill was already learned and only a message is shown, and when Capacity
    /// is not 1 and nothing is stored.
    /// </summary>
    public bool StoreSkill(Item item)//存储父方法，存储物体
    {
        if (item == null)
        {
            Debug.LogWarning("要存储的物品的id不存在");
            return false;
        }
        if (item.Capacity == 1)//绝技槽存储
        {
            // Duplicates are matched by Name across both the common and the skillforlife lists,
            // whichever list the new skill would go to.
            bool havelearned = false;
            //判断该技能是否已经在技能槽或杂术槽里面
            foreach (SKillSlot slot in Instance.commonskilllotlist)
            {
                if (slot.gameObject.transform.childCount > 0 && slot.gameObject.transform.GetChild(0).GetComponent<SkilitemUI>().Item.Name == item.Name)
                {
                    Debug.Log(slot.gameObject.transform.GetChild(0).GetComponent<SkilitemUI>().Item.Name);
                    havelearned = true;
                }
            }
            foreach (SKillSlot slot in Instance.skillforlife)
            {
                if (slot.gameObject.transform.childCount > 0 && slot.gameObject.transform.GetChild(0).GetComponent<SkilitemUI>().Item.Name == item.Name)
                {
                    Debug.Log(slot.gameObject.transform.GetChild(0).GetComponent<SkilitemUI>().Item.Name);
                    havelearned = true;
                }
            }

            SKillSlot emptyslot;
            // Zashu skills go to the skillforlife slots and every other type goes to the common
            // slots. The empty-slot check below comes before the duplicate handling, so a full
            // list reports no slot even for a skill that was already learned.
            if (((Skill)item).Theskilltype==Skill.SkillType.Zashu)
            {
                 emptyslot = (SKillSlot)NewFindEmptySlotForLife();
            }
            else
            {
                 emptyslot = (SKillSlot)NewFindEmptySlot();
            }
            
            if (emptyslot == null)
            {
                Debug.LogWarning("没有空的物品槽");
                return false;
            }

            if (emptyslot != null && !havelearned)
            {
                emptyslot.Storeskillitem(item);
            }
            else if (havelearned)
            {
                clickmanager.Instance.talkfunction("你已经学过这个了。", "red");
            }
        }

        return true;
    }


    /// <summary>
    /// Returns the first common slot with no child object, or null when all are occupied. A slot
    /// counts as filled exactly when it has a child item UI.
    /// </summary>
    public Slot NewFindEmptySlot()
    {
        foreach (Slot slot in commonskilllotlist)
        {
            if (slot.transform.childCount == 0)
            {
                return slot;
            }
        }

        return null;
    }
    //黑色杂术槽寻找空槽的方法
    public Slot NewFindEmptySlotForLife()
    {
        foreach (Slot slot in skillforlife)
        {
            if (slot.transform.childCount == 0)
            {
                return slot;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns false as soon as any occupied slot in slotList holds a skill with the same ID, and
    /// true otherwise. Unlike StoreSkill, it compares IDs rather than names.
    /// </summary>
    public bool havenotlearnskill(int id)//判断技能册使用的时候（以此技能为key）是否已经存在在技能槽内
    {
        
        foreach (Slot slot in Instance.slotList)
        {
            //做一个判定 判定该技能已经在技能槽里面.
            if (slot.transform.childCount > 0 && id == slot.transform.GetChild(0).GetComponent<SkilitemUI>().Item.ID)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Only the first equipment slot whose IsRightItem accepts the skill is used. An occupied slot
    /// has its item replaced in place, and the displaced skill is kept in itm.
    /// </summary>
    public void PutOn(Skill item)
        //物品装备函数，item为被装备的物体的信息
    {
        Skill itm = null;
        //优先选择物体类型相符合的绝技槽存储设备。
        foreach (SKillSlot slot in skillequimentlist)
        {
            if (slot.IsRightItem(item))
            {
                if (slot.transform.childCount > 0)
                {
                    SkilitemUI itemUI = slot.transform.GetChild(0).GetComponent<SkilitemUI>();
                    itm = itemUI.Item;
                    itemUI.SetItem(item);
                }
                else
                {
                    slot.Storeskillitem(item);
                }

                break;
            }
        }

        //正常装备
        if (itm != null)
        {
            // The displaced skill goes back to the learned lists. Its button under 技能模块 is found
            // by its ZhaoshiName label, which is the same text setskillonloading gives each
            // button.
            Instance.StoreSkill(itm);
            foreach (Transform skillbutton in GameObject.Find("技能模块").transform)
            {
                if (skillbutton.GetComponentInChildren<Text>().text == itm.ZhaoshiName)
                {
                    Destroy(skillbutton.gameObject);
                }
            }
        }
    }

    public void PutOff(Skill item)//物品卸下函数，卸下item物体
    {
        // Uses the base FindEmptySlot over the panel's own slots and casts the result. Nothing is
        // stored when it returns null.
        SKillSlot slot = (SKillSlot)FindEmptySlot();
        if (slot == null)
        {
            Debug.LogWarning("没有空的物品槽");
            return;
        }

        slot.Storeskillitem(item);
    }
    //山水背包的储存等
    //储存山水背包物体重写
    public void SaveInventorySkill()
    {
        // Each slot in slotList becomes one record in slot order: the skill's JSON, or x for an
        // empty slot, each followed by a dash. Records carry no type code, so the loader reads
        // every record as a Skill.
        StringBuilder sb = new StringBuilder();

        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)
            {
                SkilitemUI itemUI = slot.transform.GetChild(0).GetComponent<SkilitemUI>();
                //储存物体json
                string itemJson = JsonConvert.SerializeObject(itemUI.Item);
                // The skill JSON may contain "-": the loader splits only outside the JSON.
                sb.Append(itemJson + "-");
            }
            else
            {
                //物体为空，储存空值
                sb.Append("x" + "-");
            }
        }

        //储存json文件
        string filePath = string.Empty;
        filePath = Application.persistentDataPath + "/SkillData.Json";

        FileInfo fileInfo = new FileInfo(filePath);
        // CreateText replaces any existing file, so each save fully overwrites the previous one.
        StreamWriter sw = fileInfo.CreateText();
        sw.WriteLine(sb);
        //关闭流
        sw.Close();
        //销毁流
        sw.Dispose();
    }

    //读取山水背包物体重写
    public void LoadInventorySkill()
    {
        string filePath = string.Empty;
        //数据字符串
        string itemsData = string.Empty;
        // Reads the local save through WWW using a file URI. The empty loop below waits until the
        // read completes, so the rest of the method runs in the same frame.
        filePath = "file:///" + Application.persistentDataPath + "/SkillData.Json";
        WWW www = new WWW(filePath);

        while (!www.isDone)
        {
        }

        itemsData = www.text;
        //解析、分割字段
        string[] itemsStrs = SplitRecords(itemsData);

        // Record i fills slotList[i], which is why empty slots are saved as x: it keeps positions
        // aligned. The last split element, after the final dash, is not treated as a slot record.
        for (int i = 0; i < itemsStrs.Length - 1; i++)
        {
            string itemStr = itemsStrs[i];
            //若读取到的信息不为空，则继续解析；否则表明格子为空
            if (itemStr != "x")
            {
                Item skill = JsonConvert.DeserializeObject<Skill>(itemStr);
                ((SKillSlot)slotList[i]).Storeskillitem(skill);
            }
        }
        // The buttons are built only after the slots are restored, because both of these methods
        // read which equipment slots have children.
        Instance.setskillonloading();
        Instance.setneigongandqinggong();
    }

    public void setskillonloading()
    {
        foreach (Slot slot in skillequimentlist)
        {
            if (slot.transform.childCount > 0)
            {
                SkilitemUI itemUI = slot.transform.GetChild(0).GetComponent<SkilitemUI>();
                //判断以下技能类型并在一个技能栏中显示不同的操作,新增的加载进来的技能
                GameObject button=GameObject.Instantiate(buttonforskill);
                button.transform.SetParent(GameObject.Find("技能模块").transform);
                button.transform.localPosition=Vector3.zero;
                button.GetComponentInChildren<Text>().text=itemUI.Item.ZhaoshiName;
                button.GetComponent<SkillCD>().setcdtime(itemUI.Item.CD);
                // The local is declared inside the loop, so each listener captures its own skill
                // name instead of one shared value.
                var name = itemUI.Item.ZhaoshiName;
                button.GetComponent<Button>().onClick.AddListener(() =>
                {
                    Skillmanager.Instance.skillallforplayer(name);
                }
                );
            }

                
        }
    }
    /// <summary>
    /// Calls recyclexinfa before adding the two buttons, which removes any buttons labelled 吐纳 or
    /// 疗伤 from 可用操作模块.
    /// </summary>
    public void setskillbuttonforxinfa(Skill skill)
    {
        if (skill.Theskilltype==Skill.SkillType.Xinfa)
        {
            recyclexinfa(skill);
            //把内功需要使用的按钮添加
            GameObject button=GameObject.Instantiate(tunaibutton);
            button.transform.SetParent(GameObject.Find("可用操作模块").transform);
            button.transform.localPosition=Vector3.zero;
            button.GetComponent<Button>().onClick.AddListener(() =>
                {
                    Operation.Instance.tuna();
                }
            );
            GameObject button2=GameObject.Instantiate(liaoshangbutton);
            button2.transform.SetParent(GameObject.Find("可用操作模块").transform);
            button2.transform.localPosition = Vector3.zero;
            button2.GetComponent<Button>().onClick.AddListener(() =>
                {
                    Operation.Instance.recover();
                }
            );
        }
    }
     public void setskillbuttonforqinggong(Skill skill)
    {
        if (skill.Theskilltype == Skill.SkillType.Shengfa)
        {
            recyclexinfa(skill);
            //把轻功需要使用的逃跑按钮添加
            GameObject button=GameObject.Instantiate(tunaibutton);
            button.transform.SetParent(GameObject.Find("可用操作模块").transform);
            // Reuses the tunaibutton prefab but relabels it 逃跑, which is the text recyclexinfa
            // looks for when removing it.
            button.transform.GetComponentInChildren<Text>().text = "逃跑";
            button.transform.localPosition=Vector3.zero;
            button.GetComponent<Button>().onClick.AddListener(() =>
                {
                    Skillmanager.Instance.judgerun();
                }
            );
            
        }
    }
    //回收用的
    public void recyclexinfa(Skill skill)
    {
        // Buttons are matched by label text only, so every button in 可用操作模块 with one of these
        // labels is destroyed, whichever skill created it.
        if (skill.Theskilltype==Skill.SkillType.Xinfa)
        {
           
            foreach (Transform skillbutton in GameObject.Find("可用操作模块").transform)
            {
                if (skillbutton.GetComponentInChildren<Text>().text=="吐纳"||skillbutton.GetComponentInChildren<Text>().text=="疗伤" )
                {
                    Destroy(skillbutton.gameObject);
                }
            }
        }

        if (skill.Theskilltype == Skill.SkillType.Shengfa)
        {
            foreach (Transform skillbutton in GameObject.Find("可用操作模块").transform)
            {
                if (skillbutton.GetComponentInChildren<Text>().text=="逃跑")
                {
                    Destroy(skillbutton.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Creates the same buttons as setskillbuttonforxinfa and setskillbuttonforqinggong, but does
    /// so for equipment slots that are already filled when the panel loads.
    /// </summary>
    public void setneigongandqinggong()//给已经加载存储界面的内功和轻功添加相应的内功还有逃跑按钮
    {
        foreach (SKillSlot slot in skillequimentlist)
        {
            if (slot.Skillslottype == Skill.SkillType.Xinfa)
            {
                if (slot.transform.childCount > 0)
                {
                    //把内功需要使用的按钮添加
                    GameObject button=GameObject.Instantiate(tunaibutton);
                    button.transform.SetParent(GameObject.Find("可用操作模块").transform);
                    button.transform.localPosition=Vector3.zero;
                    button.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            Operation.Instance.tuna();
                        }
                    );
                    GameObject button2=GameObject.Instantiate(liaoshangbutton);
                    button2.transform.SetParent(GameObject.Find("可用操作模块").transform);
                    button2.transform.localPosition = Vector3.zero;
                    button2.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            Operation.Instance.recover();
                        }
                    );
                }
            }

            if (slot.Skillslottype == Skill.SkillType.Shengfa)
            {
                if (slot.transform.childCount > 0)
                {
                    //把轻功需要使用的逃跑按钮添加
                    GameObject button=GameObject.Instantiate(tunaibutton);
                    button.transform.SetParent(GameObject.Find("可用操作模块").transform);
                    button.transform.GetComponentInChildren<Text>().text = "逃跑";
                    button.transform.localPosition=Vector3.zero;
                    button.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            Skillmanager.Instance.judgerun();
                        }
                    );
                }
            }
        }
    }

    /// <summary>
    /// Checks the learned skills in slotList by Name and returns on the first match.
    /// </summary>
    public bool judgeifhaveskill(string SkillName)
    {
        foreach (SKillSlot slot in slotList)
        {
            if (slot.transform.childCount>0)
            {
                if (slot.transform.GetChild(0).GetComponent<SkilitemUI>().Item.Name==SkillName)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
