/*
 * Drives the character sheet. Every frame it rebuilds the player's effective combat stats from
 * base values plus bonuses from linggen items in linggenpanel's slots, equipped skills and worn
 * equipment, applies status-effect modifiers, stores the results in public fields and writes a
 * formatted summary to a UI Text. It also equips and unequips items through its own slots, sending
 * any displaced item to the knapsack. It saves slot contents to a text file under the persistent
 * data path and restores them from it. Stat totals are read from the slots' child objects each
 * time, so they follow whatever those slots hold when Update runs.
 */
using System.IO;
using UnityEngine.UI;
using UnityEngine;
using Newtonsoft.Json;
using System.Text;

public class CharacterPanel : Inventory
{
    private static CharacterPanel _instance;

    /// <summary>
    /// Resolved lazily on first access by finding the scene object named StatePanel; later calls
    /// return the cached component, so that object must exist and carry this component by the first
    /// access.
    /// </summary>
    public static CharacterPanel Instance    //单例
    {
        get {
            if (_instance == null)
            {
              _instance = GameObject.Find("StatePanel").GetComponent<CharacterPanel>();
            }
            return _instance;
        }
    }

    private Text propertyText;
    Player player;

    /// <summary>
    /// Final stats after base values, item and skill bonuses and status modifiers;
    /// UpdatePropertyText rewrites them every frame, and they are public so they can be read
    /// outside the panel.
    /// </summary>
    public int TernalJingli;
    public int TernalLingdong;
    public int TernalJingzhun;
    public int TernalHuti;
    public int TernalGedang;
    public int TernalKuangbao;

    /// <summary>
    /// Max Hp and Mp including skill bonuses only; status effects never change these two.
    /// </summary>
    public int TernalHp;
    public int TernalMp;
    /// <summary>
    /// Starts from the player's attack speed each frame, then some status effects overwrite it
    /// outright rather than scaling it.
    /// </summary>
    public float TernalAttackspeed;


    int InitialQili;
    int InitialLingdong;
    int InitialJingzhun;
    int InitialHuti;
    int InitialGedang;
    int InitialKuangbao;

    /// <summary>
    /// Power rating: the sum of the six stats plus max Hp and Mp, taken before status effects
    /// apply.
    /// </summary>
    public int TernalZhanLi;


    public override void Start()
    {
        // Inventory's own setup runs first, then the text target and the player component are
        // looked up by object name and by tag.
        base.Start();
        propertyText = GameObject.Find("updatestate").GetComponent<Text>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    public void Update()
    {
        // Stats and text are recomputed every frame rather than only when something changes.
        UpdatePropertyText();
    }

 


    /// <summary>
    /// Equips into the first slot whose IsRightItem accepts the item. An occupied slot has its
    /// child ItemUI switched to the new item with amount 1 and the old item is sent to the
    /// knapsack; an empty slot stores the item. If no slot accepts it, nothing changes.
    /// </summary>
    public void PutOn(Item item)  //通过UI将物品穿上
    {
        Item lastItem = null;
        foreach (Slot slot in slotList)
        {
            EquipmentSlot equipmentSlot = slot as EquipmentSlot;
            if (equipmentSlot.IsRightItem(item))
            {
                if (equipmentSlot.transform.childCount > 0)
                {
                    ItemUI itemUI = equipmentSlot.transform.GetChild(0).GetComponent<ItemUI>();
                    lastItem = itemUI.Item;
                    itemUI.SetItem(item,1);
                }
                else
                {
                    equipmentSlot.StoreItem(item);
                }
                // Only one slot is filled even if several accept this equipment type.
                break;
            }
        }
        // Runs after the loop, so the displaced item reaches the knapsack only once the new one is
        // in place.
        if (lastItem != null)
        {
            Knapsack.Instance.StoreItem(lastItem);
        }
    }

    public void PutOff(Item item)  //通过UI将装备取下
    {
        // Only hands the item to the knapsack; this method does not clear the equipment slot.
        Knapsack.Instance.StoreItem(item);
    }


    /// <summary>
    /// Collects base values from Player.Instance, adds bonuses in three passes, computes the power
    /// rating, applies status modifiers in a fixed order, then publishes the Ternal fields and the
    /// text. Each slot's item is read from its first child's ItemUI, so an empty slot is one with
    /// no children.
    /// </summary>
    private void UpdatePropertyText()
    {
        int QiliSum = Player.Instance.basicQili;
        int LingdongSum = Player.Instance.basicLingdong;
        int KuangbaoSum = Player.Instance.basicKuangbao;
        int HutiSum = Player.Instance.basicHuti;
        int GedangSum = Player.Instance.basicGedang;
        // Precision starts from basicDongcha.
        int JingzhunSum = Player.Instance.basicDongcha;
        int luckysum = Player.Instance.basicfuyun;
        int caiyuansum = Player.Instance.basiccaiyuan;
        int mingwusum = Player.Instance.basicmingwu;
        int wudaosum = Player.Instance.basicwudao;
        int level = Player.Instance.dengji;

        string basicname = Player.Instance.Playername;
        Player.Jingjie basicjingjie = Player.Instance.myjingjie;
        // Displayed age is age plus nian.
        int basicage = Player.Instance.age+Player.Instance.nian;
        string basicsex = Player.Instance.xingbie;
        int basiclilian = Player.Instance.shizhanglilian;
        int basiclingyuan = Player.Instance.lingyuan;
        int basichp = Player.Instance.maxhp;
        int currenthp = Player.Instance.currenthp;
        int basicmp = Player.Instance.maxneiyuan;
        int currentmp = Player.Instance.currentneiyuan;

        // Read from the cached player reference, while the other values come from Player.Instance.
        float attackspeed = player.attackpeed;

        // Linggen items add to the six combat stats but not to Hp or Mp; any other item kind in
        // these slots is ignored.
        foreach (Slot slot in linggenpanel.Instance.slotList)
        {
            LingenSlot lingenslot = slot as LingenSlot;
            if (lingenslot.transform.childCount > 0)
            {
                Item linggenItem = lingenslot.transform.GetChild(0).GetComponent<ItemUI>().Item;
                if (linggenItem is linggen)
                {
                    linggen Linggen = linggenItem as linggen;
                    QiliSum += Linggen.Jingli;
                    LingdongSum += Linggen.Lingdong;
                    JingzhunSum += Linggen.Jingzhun;
                    HutiSum += Linggen.Huti;
                    GedangSum += Linggen.Gedang;
                    KuangbaoSum += Linggen.Kuangbao;
                }
            }
        }

        // Equipped skills are the only source that also raises max Hp and Mp.
        foreach (SKillSlot slot in Skillpanel.Instance.skillequimentlist)
        {
            if (slot.transform.childCount > 0)
            {
                Skill skillset = slot.transform.GetChild(0).GetComponent<SkilitemUI>().Item;
                if (skillset!=null)
                {
                    QiliSum += skillset.Jingli;
                    LingdongSum += skillset.Lingdong;
                    JingzhunSum += skillset.Jingzhun;
                    HutiSum += skillset.Huti;
                    GedangSum += skillset.Gedang;
                    KuangbaoSum += skillset.Kuangbao;
                    basichp += skillset.Hp;
                    basicmp += skillset.Mp;
                }
            }
        }

        // Worn equipment adds the six combat stats only.
        foreach (Slot slot in slotList)
        {
            EquipmentSlot equipslot = slot as EquipmentSlot;
            if (equipslot.transform.childCount > 0)
            {
                Item equimentitem = equipslot.transform.GetChild(0).GetComponent<ItemUI>().Item;
                if (equimentitem is Equipment)
                {
                    Equipment Equipment = equimentitem as Equipment;
                    QiliSum += Equipment.Jingli;
                    LingdongSum += Equipment.Lingdong;
                    JingzhunSum += Equipment.Jingzhun;
                    HutiSum += Equipment.Huti;
                    GedangSum += Equipment.Gedang;
                    KuangbaoSum += Equipment.Kuangbao;
                }
            }
        }

        // Computed before status effects, so stats summing to 300 with 100 Hp and 50 Mp give 450
        // even while a status zeroes the stats.
        int zhanli = 0;
        zhanli += QiliSum;
        zhanli += LingdongSum;
        zhanli += JingzhunSum;
        zhanli += HutiSum;
        zhanli += GedangSum;
        zhanli += KuangbaoSum;
        zhanli += basichp;
        zhanli += basicmp;


        TernalZhanLi = zhanli;

        // Each status is a string looked up in player.idlelist; several may be active at once and
        // they apply in this order, each to the previous result, with integer truncation. Example:
        // precision 50 with both the 0.8 and the 0.7 effects becomes 40, then 28.
        if (player.idlelist.Find((string a) => { return a == "<死亡>"; }) != null)
        {
            // This status only switches the player state; the stats are left as they are.
            player.state = Player.zhuantaiputong.die;
        }
        if (player.idlelist.Find((string a) => { return a == "<混乱>"; }) != null)
        {
            JingzhunSum = (int)(0.8f * JingzhunSum);
        }
        // Zeroes all six stats and sets attack speed to 1000; later multipliers keep them at zero,
        // though a later effect that assigns values outright still replaces them.
        if (player.idlelist.Find((string a) => { return a == "<昏迷>"; }) != null)
        {
            QiliSum = 0;
            LingdongSum = 0;
            JingzhunSum = 0;
            HutiSum = 0;
            GedangSum = 0;
            KuangbaoSum = 0;
            attackspeed = 1000;
        }
        // This status and the next have no effect on the stats here.
        if (player.idlelist.Find((string a) => { return a == "<中毒>"; }) != null)
        {
        }
        if (player.idlelist.Find((string a) => { return a == "<流血>"; }) != null)
        {
        }
        if (player.idlelist.Find((string a) => { return a == "<失明>"; }) != null)
        {
            JingzhunSum = 0;
        }
        if (player.idlelist.Find((string a) => { return a == "<重伤>"; }) != null)
        {
            QiliSum = (int)(0.4f * QiliSum);
            LingdongSum = (int)(0.4f * LingdongSum);
            JingzhunSum = (int)(0.4f * JingzhunSum);
            GedangSum = (int)(0.4f * GedangSum);
            HutiSum = (int)(0.4f * HutiSum);
            KuangbaoSum = (int)(0.4f * KuangbaoSum);
            // Attack speed is assigned, not scaled; if both injury statuses are present the later
            // one wins, giving 6, while both multipliers apply, so 100 becomes 40 and then 28.
            attackspeed = 10;
        }
        if (player.idlelist.Find((string a) => { return a == "<轻伤>"; }) != null)
        {
            QiliSum = (int)(0.7f * QiliSum);
            LingdongSum = (int)(0.7f * LingdongSum);
            JingzhunSum = (int)(0.7f * JingzhunSum);
            GedangSum = (int)(0.7f * GedangSum);
            HutiSum = (int)(0.7f * HutiSum);
            KuangbaoSum = (int)(0.7f * KuangbaoSum);
            attackspeed = 6;
        }
        if (player.idlelist.Find((string a) => { return a == "<虚弱>"; }) != null)
        {
            QiliSum = (int)(0.7f * QiliSum);
        }
        if (player.idlelist.Find((string a) => { return a == "<恐惧>"; }) != null)
        {
        }
        if (player.idlelist.Find((string a) => { return a == "<破防>"; }) != null)
        {
            HutiSum = 0;
            GedangSum = 0;
        }
        if (player.idlelist.Find((string a) => { return a == "<围困>"; }) != null)
        {
            LingdongSum = 0;
        }
        // Sets every stat to 1 regardless of earlier results, so only the three boosts below can
        // change them: guard 1 with the doubling effect ends at 2, while 1.4 × 1 and 1.1 × 1
        // truncate back to 1.
        if (player.idlelist.Find((string a) => { return a == "<濒死>"; }) != null)
        {
            QiliSum = 1;
            LingdongSum = 1;
            JingzhunSum = 1;
            GedangSum = 1;
            HutiSum = 1;
            KuangbaoSum = 1;
            attackspeed = 20;
        }
        if (player.idlelist.Find((string a) => { return a == "<厚土>"; }) != null)
        {
            HutiSum *= 2;
        }
        if (player.idlelist.Find((string a) => { return a == "<窜云>"; }) != null)
        {
            LingdongSum = (int)(1.4f * LingdongSum);
        }
        if (player.idlelist.Find((string a) => { return a == "<雀落>"; }) != null)
        {
            QiliSum = (int)(1.1f * QiliSum);
        }

        // Results are published only after every modifier has run.
        TernalJingli = QiliSum;
        TernalJingzhun = JingzhunSum;
        TernalHuti = HutiSum;
        TernalGedang = GedangSum;
        TernalLingdong = LingdongSum;
        TernalKuangbao = KuangbaoSum;
        TernalHp = basichp;
        TernalMp = basicmp;
        TernalAttackspeed = attackspeed;

        // Placeholders are positional: {0}–{5} are the six effective stats, {13}/{14} current over
        // max Hp, {15}/{16} the same for Mp, {10}/{21} the player's currentili over basictili and
        // {23} the power rating, so reordering the arguments changes what each label shows.
        string text = string.Format(
                "姓名:<color=white>{6}</color>\n境界:<color=white>{7}</color>\t    战力:<color=white>{23}</color>" +
                "\n年龄:<color=white>{8}</color>\t       性别:<color=white>{9}</color>\n体力:<color=white>{10}/{21}</color>\t\t攻击速度:<color=white>{22}</color>" +
                "\n实战历练:<color=white>{11}</color>\t       灵气:<color=white>{12}</color>" +
                "\n气血:<color=red>{13}/{14}</color>\t       内元:<color=blue>{15}/{16}</color>" +
                "\n\n战斗属性:\n灵动:<color=white>{0}</color>\t     精准:<color=white>{1}</color>\t     格挡:<color=white>{2}</color>" +
                "\n力道:<color=white>{3}</color>\t     护体:<color=white>{4}</color>\t     狂暴:<color=white>{5}</color>" +
                "\n\n先天属性:\n" +
                "福运:<color=orange>{17}</color>\t     明悟:<color=orange>{18}</color>\n财缘:<color=orange>{19}</color>\t     武道:<color=orange>{20}</color>",

                TernalLingdong, TernalJingzhun, TernalGedang, TernalJingli, TernalHuti, TernalKuangbao, basicname, translationjingjie(basicjingjie), basicage, basicsex,
                player.currentili, basiclilian, basiclingyuan, currenthp, basichp, currentmp, basicmp, luckysum, mingwusum, caiyuansum, wudaosum, player.basictili, TernalAttackspeed, TernalZhanLi);
        propertyText.text = text;

    }

    /// <summary>
    /// Maps each realm enum value to its display name; a value not listed returns an empty string.
    /// </summary>
    public string translationjingjie(Player.Jingjie jingjie)
    {
        string translatejingjie = string.Empty;
        switch (jingjie)
        {
            case Player.Jingjie.Fanren:
                translatejingjie = "凡人";
                break;
            case Player.Jingjie.Lianti:
                translatejingjie = "炼体";
                break;
            case Player.Jingjie.Lianqi:
                translatejingjie = "炼气";
                break;
            case Player.Jingjie.Zhuji:
                translatejingjie = "筑基";
                break;
            case Player.Jingjie.Jingdang:
                translatejingjie = "金丹";
                break;
            case Player.Jingjie.Yuanying:
                translatejingjie = "元婴";
                break;
            case Player.Jingjie.Huasheng:
                translatejingjie = "化神";
                break;
            case Player.Jingjie.Dongxu:
                translatejingjie = "洞虚";
                break;
            case Player.Jingjie.Dujie:
                translatejingjie = "渡劫";
                break;
            case Player.Jingjie.Dacheng:
                translatejingjie = "大乘";
                break;
        }
        return translatejingjie ;
    }

    /// <summary>
    /// True when any occupied slot holds an item whose Name equals the argument exactly; empty
    /// slots are skipped.
    /// </summary>
    public bool returnifeuqiment(string equimentname)
    {
        foreach(Slot slot in slotList)
        {
            if(slot .transform .childCount >0)
            {
                if (slot.transform.GetChild(0).GetComponent<ItemUI>().Item .Name== equimentname)
                    return true;
            }
        }
        return false; 
    }

    /// <summary>
    /// Writes one record per slot in slotList order: type code, '*', stack amount, '*', the item's
    /// JSON, then '-'; an empty slot writes 'x-'. For example, an equipment piece in slot 0 and an
    /// empty slot 1 give '2*1*{...}-x-'.
    /// </summary>
    public void SaveInventory()
    {
        StringBuilder sb = new StringBuilder();
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)   //这个格子是有物品的
            {
                ItemUI itemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                string value = JsonConvert.SerializeObject(itemUI.Item);

                // The code written here is what LoadInventory uses to pick the class to
                // deserialize into, so the two switches must stay in step.
                switch (itemUI.Item.Type)
                {
                    case Item.ItemType.Consumable :
                        sb.Append(1 + "*" + itemUI.Amount + "*" + value + "-");
                        break;
                    case Item.ItemType.Equipment :
                        sb.Append(2 + "*" + itemUI.Amount + "*" + value + "-");
                        break;
                    case Item.ItemType.Material:
                        sb.Append(3 + "*" + itemUI.Amount + "*" + value + "-");
                        break;
                    case Item.ItemType.LinggenEquipment :
                        sb.Append(4 + "*" + itemUI.Amount + "*" + value + "-");
                        break;
                    case Item.ItemType.SkillEquipment :
                        sb.Append(5 + "*" + itemUI.Amount + "*" + value + "-");
                        break;
                    case Item.ItemType.Seed:
                        sb.Append(6 + "*" + itemUI.Amount + "*" + value + "-");
                        break;
                    case Item.ItemType.Book:
                        sb.Append(7 + "*" + itemUI.Amount + "*" + value + "-");
                        break;
                   
                }
            }
            else //没有物品 记录一个x
            {
                sb.Append("x" + "-");
            }
        }

        string filepath = string.Empty;
        filepath = Application.persistentDataPath + "/CharacterData.Json"; //设置存档位置
        FileInfo file = new FileInfo(filepath);
        // CreateText replaces any existing file, so each save overwrites the previous one.
        StreamWriter sw = file.CreateText();
        sw.WriteLine(sb.ToString());
        sw.Close();
        sw.Dispose();

    }  //保存当前人物信息到缓存中


    /// <summary>
    /// Reads the file written by SaveInventory, empties every slot, then refills slot i from record
    /// i, so the slot order must match the order at save time.
    /// </summary>
    public void LoadInventory()   //从缓存中读取信息
    {
        string filepath = string.Empty;
        string data = string.Empty;

        filepath = "file:///" + Application.persistentDataPath + "/CharacterData.Json";  //设置读取位置 安卓读取必须加这个
        WWW www = new WWW(filepath);//实例化WWW
        // Blocks the calling thread until the request reports done.
        while (true)
        {
            if (www.isDone)  //判断是否加载完毕
            {
                break;
            }
        }
        data = www.text;  //www中的text
        string[] itemsString = SplitRecords(data);
        ClearSlots();
        // The loop stops one element before the end of the split array, matching the '-' that
        // SaveInventory writes after the last record.
        for (int i = 0; i < itemsString.Length - 1; i++)
        {
            string _itemsString = itemsString[i];
            if (_itemsString != "x")   //既然不是空格子，就获得对应的信息
            {
                // The JSON keeps any '*' of its own: only the first two split off.
                string[] value = _itemsString.Split(new char[] { '*' }, 3);
                int type = int.Parse(value[0]);
                int amount = int.Parse(value[1]);
                string jsonString = value[2];
                // Replaced by the typed result below; a type code outside 1–7 leaves this plain
                // Item.
                Item item = new Item();

                switch (type)
                {
                    case 1:
                        item = JsonConvert.DeserializeObject<Consumable>(jsonString);
                        break;
                    case 2:
                        item = JsonConvert.DeserializeObject<Equipment>(jsonString);
                        break;
                    case 3:
                        item = JsonConvert.DeserializeObject<Material>(jsonString);
                        break;
                    case 4:
                        item = JsonConvert.DeserializeObject<linggen>(jsonString);
                        break;
                    case 5:
                        item = JsonConvert.DeserializeObject<Skill>(jsonString);
                        break;
                    case 6:
                        item = JsonConvert.DeserializeObject<Seed>(jsonString);
                        break;

                    case 7:
                        item = JsonConvert.DeserializeObject<Book>(jsonString);
                        break;
                    
                }
                // The same deserialized instance is stored amount times to rebuild the stack; an
                // amount of 0 stores nothing.
                for (int x  = 0; x < amount; x++)
                { 
                    slotList[i].StoreItem(item); 
                }
            }
        }
    }   //将储存的信息储存到储存器中
}
