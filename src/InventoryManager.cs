/*
 * Loads game data tables from JSON text assets in Resources, answers lookups into them, and drives
 * saving, loading and scene restoration. Awake parses maps, items, skills, materials, seeds and
 * characters into private lists, and the Get methods search those lists linearly, so they only
 * work after Awake has run. Savegame and Loadgame call each panel singleton's save or load method
 * in a fixed order. After loading, readgame rebuilds the scene from the loaded mission flags: it
 * unlocks maps, respawns unkilled mission monsters and leaves combat. Other code reaches the
 * component through the lazily resolved Instance property.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryManager : MonoBehaviour {
    /// <summary>
    /// Pairs a map name with its description text, as read from the mapdecribtion resource;
    /// returndescription matches on name.
    /// </summary>
    public struct map
    {
        public string name;
        public string mapdecribtion;
    }
    /// <summary>
    /// Backing field for Instance. Nothing in this class assigns it, so it is filled on the first
    /// Instance read.
    /// </summary>
    public static InventoryManager _instance;

    /// <summary>
    /// On first access, finds the scene object named exactly InventoryManager and takes its
    /// component. That object must exist, or GetComponent is called on null. Later reads reuse the
    /// cached value.
    /// </summary>
    public static InventoryManager Instance
    {
        get {
            if (_instance==null)
            {
               _instance = GameObject.Find("InventoryManager").GetComponent<InventoryManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Goes through the singleton rather than this instance, so it reads the found
    /// InventoryManager's itemList even when called on another copy.
    /// </summary>
    public Item finditembyid(int id)
    {
        return Instance.GetItemById(id);
    }

    /// <summary>
    /// Map objects unlocked by setmap. Slots 0 to 4 must be assigned, one per discovery flag.
    /// </summary>
    public GameObject[] currentmaps;

    /// <summary>
    /// Mission monster prefabs, used in pairs with missionmaps by the same index. setcharacter
    /// reads slots 0 to 4.
    /// </summary>
    public GameObject[] missioncharacter;
    public GameObject[] missionmaps;
    //放出来的任务怪，再读档时先收回
    private List<GameObject> missionmonsters = new List<GameObject>();
    /// <summary>
    /// Prefab instantiated by tiptalk. It must carry a Tip component.
    /// </summary>
    public GameObject Tippanel;
    /// <summary>
    /// Parent under which tiptalk places each new tip panel at local origin.
    /// </summary>
    public GameObject tipposition;
    /// <summary>
    /// Public, but ParseItemJson replaces it with a new list in Awake, so any entries assigned in
    /// the Inspector are discarded.
    /// </summary>
    public List<Item> itemList;

    private List<map> maplist;
    private List<AI> ailist;
    private List<Skill> skilllist;
    private List<Item> materiallist;
    private List<Seed> seedlist;



    /// <summary>
    /// The parse order matters only to whatever reads these lists. Each parser replaces its list,
    /// so a second call would rebuild the list from scratch instead of appending to it.
    /// </summary>
    void Awake()
    {
        parsetjsonmap();
        ParseItemJson();
        parsetjsonskill();
        ParsetMaterialJson();
        ParsetSeedJson();
        ParseJsoncharacter();
    }

    /// <summary>
    /// Builds seedlist from the SeedData asset. Each entry needs every key read below. An enum
    /// string that is not a member name makes Enum.Parse throw, which ends Awake's parsing.
    /// </summary>
    void ParsetSeedJson()
    {
        seedlist = new List<Seed>();

        TextAsset jsonforeseed = Resources.Load<TextAsset>("SeedData");
        string jsonComponents = jsonforeseed.text;


        JSONObject jsonSeed = new JSONObject(jsonComponents);

        var itemArray = jsonSeed.list;
        foreach (JSONObject item in itemArray)
        {
            string itemType = item["type"].str;
            Item.ItemType type = (Item.ItemType)System.Enum.Parse(typeof(Item.ItemType), itemType);
            // JSONObject stores numbers in n as a float, so the int casts truncate any fractional
            // part.
            int id = (int)item["id"].n;
            string name = item["name"].str;
            Item.ItemQuality quality = (Item.ItemQuality)System.Enum.Parse(typeof(Item.ItemQuality), item["quality"].str);
            string description = item["description"].str;
            int capacity = (int)item["capacity"].n;
            int buyPrice = (int)item["buyPrice"].n;
            int sellPrice = (int)item["sellPrice"].n;
            int planttime = (int)item["planttime"].n;
            int achievementid = (int)item["achievementid"].n;

                Seed newitem = new Seed(id,name,type,quality,description,capacity, buyPrice, sellPrice,planttime, achievementid);
                seedlist.Add(newitem);

           
        }
        Debug.Log("种子解析完毕！");
    }


    /// <summary>
    /// Builds materiallist from MaterialData. Only entries of type Material get a Material object,
    /// and typeofmarterial is parsed for every entry before the type switch runs.
    /// </summary>
    void ParsetMaterialJson()
    {
        materiallist = new List<Item>();

        TextAsset jsonformaterial = Resources.Load<TextAsset>("MaterialData");
        string jsonComponents = jsonformaterial.text;


        JSONObject jsonMateria = new JSONObject(jsonComponents);

        var itemArray = jsonMateria.list;
        foreach (JSONObject item in itemArray)
        {
            string itemType = item["type"].str;
            Item.ItemType type = (Item.ItemType)System.Enum.Parse(typeof(Item.ItemType), itemType);
            int id = (int)item["id"].n;
            string name = item["name"].str;
            Item.ItemQuality quality = (Item.ItemQuality)System.Enum.Parse(typeof(Item.ItemQuality), item["quality"].str);
            string description = item["description"].str;
            int capacity = (int)item["capacity"].n;
            int buyPrice = (int)item["buyPrice"].n;
            int sellPrice = (int)item["sellPrice"].n;
            int tocompleteid = (int)item["tocompleteid"].n;
            int iswangzhen = (int)item["iswangzhen"].n;
            int tocompletenumber= (int)item["tocompletenumber"].n;
            Material.MaterialType materialtype = (Material.MaterialType)System.Enum.Parse(typeof(Material.MaterialType), item["typeofmarterial"].str);
            Item newitem = null;
            switch (type)
            {
                case Item.ItemType.Material:
                    newitem = new Material(id, name, type, quality, description, capacity, buyPrice, sellPrice, tocompletenumber,tocompleteid,materialtype,iswangzhen);
                    break;
               
            }
            
           
            materiallist.Add(newitem);
        }
        Debug.Log("材料解析完毕！");
    }

    /// <summary>
    /// Builds itemList from the Items asset and picks the subclass from the type field. Each type
    /// reads its own extra keys: Book reads booktype and returnid, Equipment and LinggenEquipment
    /// read the six stats.
    /// </summary>
    void ParseItemJson()
    {
        itemList = new List<Item>();

        TextAsset jsonaboutitem = Resources.Load<TextAsset>("Items");
        string jsonComponents = jsonaboutitem.text;


        JSONObject jsonItem = new JSONObject(jsonComponents);

        var itemArray = jsonItem.list;
        foreach (JSONObject item in itemArray)
        {
            string itemType = item["type"].str;
            Item.ItemType type = (Item.ItemType)System.Enum.Parse(typeof(Item.ItemType), itemType);
            int id = (int)item["id"].n;
            string name = item["name"].str;
            Item.ItemQuality quality = (Item.ItemQuality)System.Enum.Parse(typeof(Item.ItemQuality), item["quality"].str);
            string description = item["description"].str;
            int capacity = (int)item["capacity"].n;
            int buyPrice = (int)item["buyPrice"].n;
            int sellPrice = (int)item["sellPrice"].n;
            Item newitem=null;
            switch (type)
            {
                case Item.ItemType.Consumable:
                    newitem = new Consumable(id, name, type, quality, description, capacity, buyPrice, sellPrice);
                    break;
                case Item.ItemType.Book:
                    int booktype = (int)item["booktype"].n;
                    int returnid = (int)item["returnid"].n;
                    newitem = new Book(id, name, type, quality, description, capacity, buyPrice, sellPrice,booktype,returnid);
                    break;
                case Item.ItemType.Equipment:
                    int Jingli = (int)item["jingli"].n;
                    int Lingdong = (int)item["lingdong"].n;
                    int Jingzhun = (int)item["jingzhun"].n;
                    int Huti = (int)item["huti"].n;
                    int Gedang = (int)item["gedang"].n;
                    int Kuangbao = (int)item["kuangbao"].n;
                    int isspecial = (int)item["isspecial"].n;
                    Equipment.EquipmentPinJi equipPinJi = (Equipment.EquipmentPinJi)System.Enum.Parse(typeof(Equipment.EquipmentPinJi), item["equipPinJi"].str);
                    Equipment.EquipmentType equipType = (Equipment.EquipmentType)System.Enum.Parse(typeof(Equipment.EquipmentType), item["equipType"].str);
                    newitem = new Equipment(id, name, type, quality, description, capacity, buyPrice, sellPrice, Jingli,Lingdong,Jingzhun,Huti,Gedang,Kuangbao, equipType, equipPinJi, isspecial);
                    break;
                case Item.ItemType.LinggenEquipment:
                    int jingli = (int)item["jingli"].n;
                    int lingdong = (int)item["lingdong"].n;
                    int jingzhun = (int)item["jingzhun"].n;
                    int huti = (int)item["huti"].n;
                    int gedang = (int)item["gedang"].n;
                    int kuangbao = (int)item["kuangbao"].n;
                    // The grade is rolled at parse time rather than read from JSON, so each
                    // LinggenEquipment entry's dengji can differ between runs.
                    linggen.linggendengji dengji = randomlinggendengji();
                    linggen.linggenleixing leixing = (linggen.linggenleixing)System.Enum.Parse(typeof(linggen.linggenleixing), item["leixing"].str);
                    newitem = new linggen(id, name, type, quality, description, capacity, buyPrice, sellPrice, jingli, lingdong, jingzhun, huti, gedang, kuangbao, dengji, leixing);
                    break;
            }
           
          
            itemList.Add(newitem);
        }
        Debug.Log("道具解析完毕！");
    }

    /// <summary>
    /// Builds skilllist from SkillData. Every skill row must carry the full stat, cooldown, Hp/Mp
    /// and move-name fields, whatever its skilltype is.
    /// </summary>
    void parsetjsonskill()
    {
        skilllist = new List<Skill>();

        TextAsset jsonofskill = Resources.Load<TextAsset>("SkillData");
        string jsonComponents = jsonofskill.text;
        JSONObject jsonSkill = new JSONObject(jsonComponents);
        var itemArray = jsonSkill.list;
        foreach (JSONObject item in itemArray)
        {
            string itemType = item["type"].str;
            Item.ItemType type = (Item.ItemType)System.Enum.Parse(typeof(Item.ItemType), itemType);
            int buyPrice = (int)item["buyPrice"].n;
            int sellPrice = (int)item["sellPrice"].n;
            int id = (int)item["id"].n;
            string name = item["name"].str;
            Item.ItemQuality quality = (Item.ItemQuality)System.Enum.Parse(typeof(Item.ItemQuality), item["quality"].str);
            string description = item["description"].str;
            int capacity = (int)item["capacity"].n;
            int jingli = (int)item["jingli"].n;
            int lingdong = (int)item["lingdong"].n;
            int jingzhun = (int)item["jingzhun"].n;
            int huti = (int)item["huti"].n;
            int gedang = (int)item["gedang"].n;
            int kuangbao = (int)item["kuangbao"].n;
            int maxcengshu = (int)item["maxcengshu"].n;
            int chengzhang = (int)item["chengzhang"].n;
            int cd = (int)item["cd"].n;
            int thehp = (int)item["Hp"].n;
            int themp = (int)item["Mp"].n;
            string zhaoshiname = item["zhaoshiname"].str;
            string zhaoshides = item["zhaoshides"].str;
            Skill.SkillType thetyep= (Skill.SkillType)System.Enum.Parse(typeof(Skill.SkillType), item["skilltype"].str);

            Skill newskill = new Skill(id, name, type, quality, description, capacity, buyPrice, sellPrice, jingli, lingdong, jingzhun, huti, gedang, kuangbao, thetyep, maxcengshu, chengzhang, cd, zhaoshiname, thehp, themp, zhaoshides);

            skilllist.Add(newskill);
           
        }
        Debug.Log("技能解析完毕");
    }


    //测试
    private void test()
    {
        string thestr="12,23,34,45";
        string[] substringarry = thestr.Split(',');

        string mess = string.Empty;
        foreach (string item in substringarry)
        {
            mess = mess + item+",";
        }
        Debug.Log(mess);
        Debug.Log(substringarry[substringarry.Length-1]);

        mess = string.Empty;

        int[] newarry = new int[]{-1,-1,-1,-1,-1,-1,-1};
        for (int i = 0; i <  substringarry.Length ; i++)
        {
           newarry[i]= int.Parse(substringarry[i]);
        }

        foreach (int item in newarry)
        {
            mess = mess +item + ",";
        }
        Debug.Log(mess);

    }

    /// <summary>
    /// Builds ailist from the allcharacter asset. Each row also holds comma-separated item and
    /// material id lists, which are parsed into fixed eight-slot arrays.
    /// </summary>
    void ParseJsoncharacter()
    {
        

        ailist = new List<AI>();
        TextAsset jsonofai = Resources.Load<TextAsset>("allcharacter");
        string jsonComponents = jsonofai.text;
        JSONObject jsonaboutai = new JSONObject(jsonComponents);
        var itemArray = jsonaboutai.list;
        foreach (JSONObject item in itemArray)
        {
            AI newai = null;
            string aiName=item["name"].str;
            AI.AItype ainType = (AI.AItype)System.Enum.Parse(typeof(AI.AItype), item["type"].str);
            string description= item["description"].str;
            int aiid = (int)item["id"].n;
            string hudongcontent = item["hudongcontent"].str;

            int jingli = (int)item["jingli"].n;
            int lingdong = (int)item["lingdong"].n;
            int jingzhun = (int)item["jingzhun"].n;
            int huti = (int)item["huti"].n;
            int gedang = (int)item["gedang"].n;
            int kuangbao = (int)item["kuangbao"].n;

            int maxhp = (int)item["maxhp"].n;
            int maxmp = (int)item["maxmp"].n;

            // Kept as a float, unlike the other numeric fields, so fractional attack speeds
            // survive.
            float attackSpeed = item["attackspeed"].n;
            int canattacked = (int)item["canattacked"].n;
            int thejinjie = (int)item["thejinjie"].n;
            int dengji = (int)item["dengji"].n;

            // arryofitem must be a comma list of at most eight integers. Unused slots stay -1; for
            // example "3,7" gives {3,7,-1,-1,-1,-1,-1,-1}.
            string tempitemstring = item["arryofitem"].str;
            string[] itemstringarry = tempitemstring.Split(',');
            int[] newitemarry = new int[] { -1, -1, -1, -1, -1, -1, -1, -1 };
            for (int i = 0; i < itemstringarry.Length; i++)
            {
                newitemarry[i] = int.Parse(itemstringarry[i]);
            }

            // Same rule as the item list: at most eight integers, with unfilled slots left at -1.
            string tempmaterialstring = item["arryofmaterial"].str;
            string[] midmaterialarry = tempmaterialstring.Split(',');
            int[] materialarry = new int[] { -1, -1, -1, -1, -1, -1, -1, -1};
            for (int i = 0; i < midmaterialarry.Length; i++)
            {
                materialarry[i] = int.Parse(midmaterialarry[i]);
            }

            newai = new AI(aiid,aiName, ainType, description, jingli,lingdong,huti, gedang, kuangbao, jingzhun,maxhp,maxmp,attackSpeed, hudongcontent, canattacked, thejinjie, newitemarry, materialarry, dengji);
            ailist.Add(newai);
        }
        Debug.Log("人物解析完毕");
    }

    /// <summary>
    /// Builds maplist from the mapdecribtion asset. Unlike the other parsers, it logs nothing when
    /// done.
    /// </summary>
    void parsetjsonmap()
    {
        maplist = new List<map>();

        TextAsset jsonofmap = Resources.Load<TextAsset>("mapdecribtion");
        string jsonComponents = jsonofmap.text;


        JSONObject jsonMap = new JSONObject(jsonComponents);

        var itemArray = jsonMap.list;
        foreach (JSONObject item in itemArray)
        {
            map newmap;
            newmap = new map();
            string name = item["name"].str;
            string description = item["description"].str;
            newmap.name = name;
            newmap.mapdecribtion = description;

            maplist.Add(newmap);

        }
        
    }

    /// <summary>
    /// Returns the description of the first map whose name matches exactly. It falls back to a
    /// fixed default sentence when no name matches or the list is empty.
    /// </summary>
    public string returndescription(string name)
    {
        foreach (map item in maplist)
        {
            if (item.name==name)
            {
                return item.mapdecribtion;
            }
        }
        return "这里的景色还是原来的模样，一点都没有变化。";
    }

    /// <summary>
    /// Linear search that returns the first item with a matching ID, or null. With duplicate ids,
    /// only the earliest entry in the file is reachable.
    /// </summary>
    public Item GetItemById(int id)
    {
        foreach (Item temp in itemList)
        {
            if (temp.ID == id)
            {
                return temp;
            }
        }
        return null;
    }

    /// <summary>
    /// Searches materiallist the same way as GetItemById. Each entry is read through ID, so every
    /// element in the list must be non-null.
    /// </summary>
    public Item GetMaterialById(int id)
    {
        foreach (Item temp in materiallist)
        {
            if (temp.ID == id)
            {
                return temp;
            }
        }
        return null;
    }

    /// <summary>
    /// Searches seedlist by ID and returns the seed typed as Item. Callers cast it back to Seed.
    /// </summary>
    public Item GetSeedById(int id)
    {
        foreach (Item temp in seedlist)
        {
            if (temp.ID == id)
            {
                return temp;
            }
        }
        return null;
    }

    /// <summary>
    /// Skills are returned as Item, so callers cast to Skill to reach skill fields.
    /// </summary>
    public Item GetskillById(int id)
    {
        foreach (Item temp in skilllist)
        {
            if (temp.ID == id)
            {
                return temp;
            }
        }
        return null;
    }

    /// <summary>
    /// Matches the exact Name string, case-sensitive. It returns the first match or null.
    /// </summary>
    public Item GetskillByName(string name)
    {

        foreach (Item temp in skilllist)
        {
            if (temp.Name == name)
            {
                return temp;
            }
        }
        return null;

    }



    /// <summary>
    /// Returns the first character with an exactly matching name, or null if none.
    /// </summary>
    public AI GetaiByname(string thename)
    {
        foreach (AI item in ailist)
        {
            if (item.Name == thename)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Logs every parsed item name, one per line, in file order.
    /// </summary>
    void tellmetheitemname()
    {

        foreach (Item temp in itemList)
        {
            Debug.Log(temp.Name);
        }

    }
    //-------------------------存储读取进度-------------//


    public void readgame()
    {

         // Order follows the dependencies: maps and monsters depend only on mission flags, and
         // setidle then moves the player to its stored position.
         setmap();
         setcharacter();
         setidle();
    }

    /// <summary>
    /// Saves player data and missions first, then each panel's inventory. Each panel's singleton
    /// must exist when this runs.
    /// </summary>
    public void Savegame()
    {
       Knapsack.Instance.Saveplayerdata();
       Knapsack.Instance.Newsavemission();
        Knapsack.Instance.SaveInventory();
        Forge.Instance.SaveInventory();
		CharacterPanel.Instance.SaveInventory ();
		DzForge.Instance.SaveInventory ();
		linggenpanel.Instance.SaveInventory ();
		Skillpanel.Instance.SaveInventorySkill ();
		Vendor.Instance.SaveInventory ();
		Chest.Instance.SaveInventory ();
		
		Plantpanel.Instance.SaveInventory ();
		HechengPanel.Instance.SaveInventory();
        clickmanager.Instance.talkfunction("储存完毕!", "yellow");

    }
    /// <summary>
    /// Loads in the same order as Savegame. readgame runs last, because it reads mission flags and
    /// player state that the loads above restore.
    /// </summary>
    public void Loadgame()
    {
        Knapsack.Instance.Loadplayerdata();
        Knapsack.Instance.Newreadmission();
        Knapsack.Instance.LoadInventory();
        Forge.Instance.LoadInventory();
		CharacterPanel.Instance.LoadInventory ();
		DzForge.Instance.LoadInventory ();
		linggenpanel.Instance.LoadInventory ();
		Skillpanel.Instance.LoadInventorySkill ();
		Vendor.Instance.LoadInventory ();
		Chest.Instance.LoadInventory ();
		Plantpanel.Instance.LoadInventory ();
		HechengPanel.Instance.LoadInventory ();
        readgame();
        
     
        
		clickmanager.Instance.talkfunction ("读取完毕!", "yellow");
    }

    /// <summary>
    /// Same save sequence as Savegame, with a different completion message.
    /// </summary>
    public void Savegameforfirst()
    {
        Knapsack.Instance.Saveplayerdata();
        Knapsack.Instance.Newsavemission();
        Knapsack.Instance.SaveInventory();
        Forge.Instance.SaveInventory();
        CharacterPanel.Instance.SaveInventory();
        DzForge.Instance.SaveInventory();
        linggenpanel.Instance.SaveInventory();
        Skillpanel.Instance.SaveInventorySkill();
        Vendor.Instance.SaveInventory();
        Chest.Instance.SaveInventory();
        Plantpanel.Instance.SaveInventory();
        HechengPanel.Instance.SaveInventory();

        clickmanager.Instance.talkfunction("初始化完毕!", "yellow");
    }

    /// <summary>
    /// Saves the current state as the starting save, then applies it to the scene as a load would.
    /// </summary>
    public void loadgamefirst()
    {
        Savegameforfirst();
        readgame();
    }


    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so randomindex is 1 to 6, each
    /// equally likely, and each value maps to one grade. The default branch is there only so that
    /// returnedengji is always assigned.
    /// </summary>
    public linggen.linggendengji randomlinggendengji()
    {
        int randomindex = Random.Range(1, 7);
        linggen.linggendengji returnedengji;
        switch (randomindex)
        {
            case 1:
                returnedengji = linggen.linggendengji.shinian;
                break;
            case 2:
                returnedengji = linggen.linggendengji.bainian;
                break;
            case 3:
                returnedengji = linggen.linggendengji.qiannian;
                break;
            case 4:
                returnedengji = linggen.linggendengji.wangnian;
                break;
            case 5:
                returnedengji = linggen.linggendengji.shanggu;
                break;
            case 6:
                returnedengji = linggen.linggendengji.tiandi;
                break;
            default:
                returnedengji = linggen.linggendengji.shinian;
                break;

        }
        return returnedengji;
    }

    /// <summary>
    /// Shows the current network time, the stored last-login time and the seconds between them. If
    /// the network time equals the fixed fallback string, index stays 0 and a red warning is shown
    /// as well.
    /// </summary>
    void counttime()
    {
        int index = 0;
        string nowtime = Nettime.Instance.readtimetodata();

        // Both strings are converted before the fallback check, so an unparsable stored time
        // throws even when the network time is missing.
        System.DateTime time1 = System.Convert.ToDateTime(nowtime);

        System.DateTime time2 = System.Convert.ToDateTime(Player.Instance.currenttime);
        if (nowtime == "1/1/1970 8:00:00 AM")
        {
            clickmanager.Instance.talkfunction("网络问题，获取不到当前时间。","red");
        }
        else
        {
            // TotalSeconds is truncated to int. For example, a gap of one hour gives 3600.
            index = (int)time1.Subtract(time2).TotalSeconds;
        }

        clickmanager.Instance.talkfunction("现在时间:" + nowtime + "\n" + "上次登录时间:" + Player.Instance.currenttime + "\n" + "间隔:" + index);

    }

    /// <summary>
    /// Converts offline seconds into rewards based on the player's idle state. Every state first
    /// divides by 15 into ticks; for example, 3600 seconds gives 240 ticks.
    /// </summary>
    void awardbyidle(int index)
    {
        int timetime = 0;
        if (Player.Instance.state == Player.zhuantaiputong.dagong)
        {
             // Working passes the raw tick count, together with the player's base stat, to the
             // money award.
             timetime = index / 15;

            Award.Instance.awardmoneyall(timetime, Player.Instance.basiccaiyuan);
        }
        if (Player.Instance.state == Player.zhuantaiputong.wakuang)
        {

             // Reward rolls per tick drop with longer absences: 0.6 percent below 240 ticks, 0.5
             // percent below 960, 0.4 percent beyond, truncated. For example, 240 ticks gives 1.2,
             // so 1 roll, and 960 ticks gives 3.84, so 3 rolls.
             timetime = index /15;
            if (timetime<240)
            {
                timetime = (int)(0.006f * timetime);
            }
           else if (timetime <960)
            {
                timetime = (int)(0.005f * timetime);
            }

            else
	       {
                timetime = (int)(0.004f * timetime);
	       }
          
           
            // Each roll passes this fixed id array to getmaterial.
            int[] currentarry = {5,6,20,21};
            for (int i = 0; i < timetime; i++)
            {
                Award.Instance.getmaterial(currentarry);
            }
        }

        if (Player.Instance.state == Player.zhuantaiputong.caiyao)
        {
             timetime = index / 15;
            if (timetime < 240)
            {
                timetime = (int)(0.006f * timetime);
            }
            else if (timetime < 960)
            {
                timetime = (int)(0.005f * timetime);
            }

            else
            {
                timetime = (int)(0.004f * timetime);
            }
            // Each roll passes these ids to getmaterialseed.
            int[] currentarry = { 1, 2, 3, 4,5,6,7,8 };
            for (int i = 0; i < timetime; i++)
            {
                Award.Instance.getmaterialseed(currentarry);
            }
        }

        if (Player.Instance.state == Player.zhuantaiputong.diaoyu)
        {
             timetime = index / 15;
            if (timetime < 240)
            {
                timetime = (int)(0.006f * timetime);
            }
            else if (timetime < 960)
            {
                timetime = (int)(0.005f * timetime);
            }

            else
            {
                timetime = (int)(0.004f * timetime);
            }
            // Each roll calls getorematerial with the fixed arguments 46 and 50.
            for (int i = 0; i < timetime; i++)
            {
                Award.Instance.getorematerial(46,50);
            }
        }
        if (Player.Instance.state == Player.zhuantaiputong.hunt)
        {
             timetime = index / 15;
            if (timetime < 240)
            {
                timetime = (int)(0.006f * timetime);
            }
            else if (timetime < 960)
            {
                timetime = (int)(0.005f * timetime);
            }

            else
            {
                timetime = (int)(0.004f * timetime);
            }
            // Each roll draws one award from this fixed id array.
            int[] currentarry = new int[] { 8,10,11,13,14,17,22,24,26, 27,30,31,33};
            for (int i = 0; i < timetime; i++)
            {
                Award.Instance.awardmaterialbyarry(currentarry);
            }
        }

        if (Player.Instance.state == Player.zhuantaiputong.tuna)
        {
            timetime = index / 15;
            // Meditation is not scaled by a rate. Every tick adds the sum of the two base stats;
            // for example, 240 ticks with stats 3 and 2 gives 1200.
            int remembernum = timetime*(Player.Instance.basicmingwu+Player.Instance.basicwudao);
           Award.Instance.awardshuxing("灵气", remembernum);
        }
    }

    /// <summary>
    /// Records the network time as the player's save time. When only the fixed fallback string
    /// comes back, the previous stored time is kept and a red notice is shown instead.
    /// </summary>
    void settime()
    {
        string nowtime= Nettime.Instance.savetimetodata();
        if (nowtime == "1/1/1970 8:00:00 AM")
        {
            clickmanager.Instance.talkfunction("没有获取到网络,不记录储存时间。", "red");
        }
        else
        {         
            Player.Instance.currenttime = nowtime;
            clickmanager.Instance.talkfunction("储存的时间是：" + Player.Instance.currenttime, "blue");
        }
    }
    /// <summary>
    /// Only activates maps. A map whose flag is false keeps its current active state.
    /// </summary>
    public void setmap()
    {
        if (MissionData.Instance.judgemission("isfindyunwai"))
        {
            currentmaps[0].SetActive(true);
           
        }
        if (MissionData.Instance.judgemission("isfindfeiqi"))
        {
            currentmaps[1].SetActive(true);
        }
        if (MissionData.Instance.judgemission("isfinddahuang"))
        {
            currentmaps[2].SetActive(true);
        }
        if (MissionData.Instance.judgemission("isfindqinghe"))
        {
            currentmaps[3].SetActive(true);
        }
        if (MissionData.Instance.judgemission("isfindshili"))
        {
            currentmaps[4].SetActive(true);
        }
    }

    public void setidle()
    {
        if (Player.Instance.state == Player.zhuantaiputong.zhangdou)
        {
            Player.Instance.state = Player.zhuantaiputong.idle;
            clickmanager.Instance.talkfunction("你暮然回首，一片茫然，停止了打斗。", "green");
        }
        clickmanager.Instance.simulationmove(Player.Instance.currentpositon);
    }

    /// <summary>
    /// Removes the mission monsters spawned before, then respawns each one whose kill flag is
    /// false. Index pairs must line up between missioncharacter and missionmaps; guanjia uses slot 3
    /// and limao slot 2.
    /// </summary>
    public void setcharacter()
    {
        // Destroy takes effect at the end of the frame, so the list is cleared right after. That
        // way, a later call never touches these objects again.
        foreach (GameObject monster in missionmonsters)
        {
            Destroy(monster);
        }
        missionmonsters.Clear();
        if (!MissionData.Instance.judgemission("iskillnigui"))
        {
            reproducemonster(missioncharacter[0],missionmaps[0]);
        }
        if (!MissionData.Instance.judgemission("iskilldog"))
        {
            reproducemonster(missioncharacter[1], missionmaps[1]);
        }

        // The kill flags are not checked in slot order. Slot 3 is the guanjia pair, and slot 2
        // below is limao.
        if (!MissionData.Instance.judgemission("iskillguanjia"))
        {
            reproducemonster(missioncharacter[3], missionmaps[3]);
        }

        if (!MissionData.Instance.judgemission("iskilllimao"))
        {
            reproducemonster(missioncharacter[2], missionmaps[2]);
        }

        if (!MissionData.Instance.judgemission("iskillperi"))
        {
            reproducemonster(missioncharacter[4], missionmaps[4]);
        }


    }



    //--------------小panel

    public void tiptalk(string content ,string color)
    {
        // Creates a tip panel under tipposition at its local origin and hands it the text and
        // color name.
        GameObject go = Instantiate(Tippanel);
        go.transform.SetParent(tipposition.transform);
        go.transform.localPosition = Vector3.zero;
        go.GetComponent<Tip>().gettalk(content, color);
    }

    public void tiptalk(string content)
    {
        // Same as the two-argument overload, with the color fixed to white.
        GameObject go = Instantiate(Tippanel);
        go.transform.SetParent(tipposition.transform);
        go.transform.localPosition = Vector3.zero;
        go.GetComponent<Tip>().gettalk(content,"white");
    }


    //会增加AI

    public void reproducemonster(GameObject monsterget,GameObject map)
    {

        GameObject go = Instantiate(monsterget);
        go.transform.SetParent(map.transform);
        go.transform.localPosition = Vector3.zero;
        // Instantiate appends a clone suffix to the name, so the prefab name is copied back. Code
        // that finds monsters by name then sees the plain name.
        go.name = monsterget.name;
        missionmonsters.Add(go);

        // The prefab needs a UI Text somewhere in its children. The first one found shows the
        // monster's name.
        go.GetComponentInChildren<UnityEngine.UI.Text>().text=monsterget.name;
        
    }
}
