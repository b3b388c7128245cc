/*
 * Applies the effect of using an inventory item and manages quick-use buttons placed under the
 * scene object named "技能模块". returnitemeffect dispatches on the item ID. Some IDs teach a skill
 * through returnbookeffect and some open fixed text through readbookwithtext. Consumables grant
 * attributes, recovery or equipment, then useherb or openchest posts a message and calls
 * destroyitem. destroyitem lowers the stack count, or on the last unit removes the item's UI
 * object together with any shortcut button labelled with the item name. setkuaijie toggles those
 * buttons, and each one calls returnitemeffect again when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Itemmanager : MonoBehaviour
{
    public GameObject shiyongbutton;
    /// <summary>
    /// Awake sets this, so Instance returns null until this component has awoken; if several copies
    /// awake, the last one wins.
    /// </summary>
    public static Itemmanager _instance;
    public Itemmanager()
    {
    }
    public static Itemmanager Instance
    {
        get
        {
            return _instance;
        }
    }
    private void Awake()
    {
        _instance = this;
    }
    /// <summary>
    /// Looks up the skill whose id is the book's ReturnId and passes it to Operation.lingwu.
    /// item.Item is cast to Book, so only book items may be passed. The book is not consumed here.
    /// </summary>
    public void returnbookeffect(ItemUI item)
    {
        Skill theBook = (Skill)InventoryManager.Instance.GetskillById(((Book)(item.Item)).ReturnId);
        Operation.Instance.lingwu(theBook);
    }
    /// <summary>
    /// Shows the text in the book view under the item's name and posts the same line to both
    /// message outputs; the item stays in the inventory.
    /// </summary>
    public void readbookwithtext(ItemUI item, string content)
    {
        BookScripts.Instance.setbook(content, item.Item.Name);
        clickmanager.Instance.talkfunction("你打开了" + item.Item.Name + "。");
        InventoryManager.Instance.tiptalk("你打开了" + item.Item.Name + "。");
    }
    /// <summary>
    /// Posts the use message, then consumes one unit through destroyitem.
    /// </summary>
    public void useherb(ItemUI item)
    {
        clickmanager.Instance.talkfunction("你使用了一颗" + item.Item.Name + "。");
        InventoryManager.Instance.tiptalk("你使用了一颗" + item.Item.Name + "。");
        destroyitem(item);
    }
    /// <summary>
    /// Same flow as useherb with a different message.
    /// </summary>
    public void openchest(ItemUI item)
    {
        clickmanager.Instance.talkfunction("你打开了一个" + item.Item.Name + "。");
        InventoryManager.Instance.tiptalk("你打开了一个" + item.Item.Name + "。");
        destroyitem(item);
    }
    public void returnitemeffect(ItemUI item)
    {
        string content = string.Empty;
        int recoveramount = 0;
        // IDs 98 through 118 inclusive teach a skill; neither switch below has a case in that
        // range, so for these IDs only the book effect runs.
        if (item.Item.ID >= 98 && item.Item.ID <= 118)
        {
            returnbookeffect(item);
        }
        // The two switches cover disjoint ID sets, so at most one case fires per call. An ID
        // outside 98–118 that matches no case, such as 96, does nothing and consumes nothing.
        switch (item.Item.ID)
        {
            case 119:
                content = "接命丹：青茅草+鱼腥草+车前草\n" +
                          "补气丹：满天星 + 鱼腥草 + 车前草\n" +
                          "强力丹：水灵露珠 + 石灵花 + 月心草\n" +
                          "灵珠泪：水灵露珠 + 石灵花 + 半妖草\n" +
                          "合气丹：水灵露珠 + 石灵花 + 九曲灵参\n" +
                          "金髓粉：水灵露珠 + 月心草 + 九曲灵参\n" +
                          "黄龙水：水灵露珠 + 月心草 + 半妖草";
                readbookwithtext(item, content);
                break;
            case 120:
                content = "青茅道剑：武器锻造书+茅草捆+黄泥之灵\n" +
                          "青茅道靴：下身防具锻造书 + 茅草捆 + 皮布\n" +
                          "青茅头巾：上身防具锻造书 + 茅草捆 + 皮布\n" +
                          "青茅戒指：饰品锻造书 + 茅草捆 + 铁矿石\n" +
                          "青茅护腕：上身防具锻造书 + 茅草捆 + 铁矿石";
                readbookwithtext(item, content);
                break;
            case 121:
                content = "狗皮大衣：上身防具锻造书+野狗皮+皮布\n" +
                          "狗皮腰带：下身防具锻造书 + 野狗皮 + 皮布\n" +
                          "狗牙大棒：武器锻造书 + 狗牙 + 铜矿石\n" +
                          "狗皮肩甲：上身防具锻造书 + 野狗皮 + 铜矿石";
                readbookwithtext(item, content);
                break;
            case 122:
                content = "矿工帽子：上身防具锻造书+龙甲虫甲+铁矿石\n" +
                          "矿工靴子：下身防具锻造书 + 龙甲虫甲 + 铁矿石\n" +
                          "矿工衣服：上身防具锻造书 + 龙甲虫甲 + 皮布\n" +
                          "矿工狼牙棒：武器锻造书 + 噬金鼠牙 + 金精铁\n" +
                          "矿工裤子：下身防具锻造书 + 龙甲虫甲 + 皮布";
                readbookwithtext(item, content);
                break;
            case 123:
                content = "鱼骨巨斧：武器锻造书+水猴眼珠+水灵之血\n" +
                          "鱼鳞战甲：上身防具锻造书 + 黑鳞片 + 铁矿石\n" +
                          "鱼鳞头盔：上身防具锻造书 + 黑鳞片 + 金精铁\n" +
                          "黑鳞靴：下身防具锻造书 + 黑鳞片 + 龙甲虫甲\n" +
                          "黑鳞项链：饰品锻造书 + 黑鳞片 + 金精铁";
                readbookwithtext(item, content);
                break;
            case 124:
                content = "青藤护腕：上身防具锻造书+妖藤+仙稻草\n" +
                          "青藤法珠：武器锻造书 + 妖藤 + 黑羽\n" +
                          "青藤玉镯：上身防具锻造书 + 妖藤 + 黑羽\n" +
                          "青藤仙杖：武器锻造书 + 妖藤 + 妖藤之心";
                readbookwithtext(item, content);
                break;
            case 87:
                // Unity's integer Random.Range excludes its upper bound, so Range(5, 11) grants 5
                // to 10 and Range(500, 1000) grants 500 to 999. The attribute is chosen by the
                // string key passed to awardshuxing.
                Award.Instance.awardshuxing("qili", Random.Range(5, 11));
                useherb(item);
                break;
            case 88:
                Award.Instance.awardshuxing("dongcha", Random.Range(5, 11));
                useherb(item);
                break;
            case 89:
                Award.Instance.awardshuxing("huti", Random.Range(5, 11));
                useherb(item);
                break;
            case 90:
                Award.Instance.awardshuxing("gedang", Random.Range(5, 11));
                useherb(item);
                break;
            case 91:
                Award.Instance.awardshuxing("kuangbao", 1);
                useherb(item);
                break;
            case 92:
                Award.Instance.awardshuxing("lingdong", Random.Range(5, 11));
                useherb(item);
                break;
            case 93:
                Award.Instance.awardshuxing("lingyuan", Random.Range(500, 1000));
                useherb(item);
                break;
            case 94:
                Award.Instance.awardshuxing("lilian", Random.Range(300, 600));
                useherb(item);
                break;
            case 95:
                Award.Instance.awardshuxing("neiyuan", 50);
                useherb(item);
                break;
            case 97:
                Award.Instance.awardshuxing("qixue", 50);
                useherb(item);
                break;
            case 127:
                // Range(35, 50) restores 35 to 49.
                recoveramount = Random.Range(35, 50);
                Award.Instance.recoverlife(recoveramount);
                useherb(item);
                break;
            case 128:
                recoveramount = Random.Range(35, 50);
                Award.Instance.recoverzhenqi(recoveramount);
                useherb(item);
                break;
        }
        switch (item.Item.ID)
        {
            case 1:
                // Range(150, 251) restores 150 to 250 inclusive.
                recoveramount = Random.Range(150, 251);
                Award.Instance.recoverlife(recoveramount);
                useherb(item);
                break;
            case 2:
                recoveramount = Random.Range(150, 251);
                Award.Instance.recoverzhenqi(recoveramount);
                useherb(item);
                break;
            case 32:
                content = "初入异世界，先当仔细探索，摸索修真的法则。" +
                          "可以先带上干粮，在探险小屋探险到更多的位置地域。钓鱼，采矿，采药，种植，打猎等，都需要掌握相应的生活技能，并且在杂货铺购买相应的工具，才能从事对应的工作。" +
                          "凑足一身好装备，吸收，修炼灵根，练习，领悟功法，都能让你变得更强。需要注意的是装备了心法才可以吐纳，疗伤。";
                readbookwithtext(item, content);
                break;
            case 11:
                // The tier and second argument go to awardequipment; the result is stored in the
                // knapsack before the chest is consumed.
                Knapsack.Instance.StoreItem(Award.Instance.awardequipment(1, 10));
                openchest(item);
                break;
            case 12:
                Knapsack.Instance.StoreItem(Award.Instance.awardequipment(2, 25));
                openchest(item);
                break;
            case 13:
                Knapsack.Instance.StoreItem(Award.Instance.awardequipment(3, 40));
                openchest(item);
                break;
            case 14:
                Knapsack.Instance.StoreItem(Award.Instance.awardequipment(4, 55));
                openchest(item);
                break;
        }
    }
    /// <summary>
    /// 添加快捷键
    /// </summary>
    /// <param name="item"></param>
    public void setkuaijie(ItemUI item, int CD)
    {
        // Buttons are matched to items only by the label text in their children, so items sharing
        // a name share one shortcut. Every child of "技能模块" must carry a Text in its children for
        // this lookup.
        bool isset = false;
        foreach (Transform child in GameObject.Find("技能模块").transform)
        {
            if (child.GetComponentInChildren<Text>().text == item.Item.Name)
            {
                isset = true;
            }
        }
        if (!isset)
        {
            // The copy of shiyongbutton must have Text, SkillCD and Button components. It is
            // placed at the parent's origin and its cooldown is set from CD.
            GameObject thekuaijie = Instantiate(shiyongbutton);
            thekuaijie.transform.SetParent(GameObject.Find("技能模块").transform);
            thekuaijie.transform.localPosition = Vector3.zero;
            thekuaijie.GetComponentInChildren<Text>().text = item.Item.Name;
            thekuaijie.GetComponent<SkillCD>().setcdtime(CD);
            //绑定按钮槽
            thekuaijie.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Instance.returnitemeffect(item);
            });
            InventoryManager.Instance.tiptalk("你把" + item.Item.Name + "设置为快捷。");
        }
        else
        {
            // Toggling off removes every child with the matching label, not just the first.
            foreach (Transform child in GameObject.Find("技能模块").transform)
            {
                if (child.GetComponentInChildren<Text>().text == item.Item.Name)
                {
                    InventoryManager.Instance.tiptalk("你取消了" + item.Item.Name + "的快捷。");
                    Destroy(child.gameObject);
                }
            }
        }
    }
    /// <summary>
    /// 消耗物品
    /// </summary>
    /// <param name="item"></param>
    public void destroyitem(ItemUI item)
    {
        // With more than one unit, only the count changes and SetAmount refreshes the display; for
        // example, Amount 3 becomes 2.
        if (item.Amount > 1)
        {
            item.Amount -= 1;
            item.SetAmount(item.Amount);
        }
        else
        {
            // On the last unit, shortcut buttons labelled with the item name are destroyed before
            // the item's own object.
            foreach (Transform child in GameObject.Find("技能模块").transform)
            {
                if (child.GetComponentInChildren<Text>().text == item.Item.Name)
                {
                    Destroy(child.gameObject);
                }
            }
            Destroy(item.gameObject);
        }
    }
}
