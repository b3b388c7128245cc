// The scene a Unity scene file would hold, in plain code: the managers, the screen's panels and
// containers, the prefabs the scripts clone, and the world's map tiles with what stands on them,
// each with the inspector fields the scripts read. No art: texts only, blank audio clips.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The static fields are filled by Build and its helpers and then read by later helpers, so
    /// Prefabs must run before Panels, World and Character, and World must run before anything
    /// indexes tiles.
    /// </summary>
    public static class Scene
    {
        /// <summary>
        /// The canvas transform. It is assigned early in Build, before Panels, Frame and the ui
        /// buttons parent objects to it.
        /// </summary>
        static Transform ui;
        static GameObject itemPrefab, skillPrefab, tooltipPrefab, itemButton, castButton, actionButton, aiButton, corpse;
        /// <summary>
        /// Tile objects by name, filled by Tile for both world and dungeon tiles. A later tile with
        /// the same name replaces the earlier entry.
        /// </summary>
        static readonly Dictionary<string, GameObject> tiles = new Dictionary<string, GameObject>();

        public static void Build(string timeurl)
        {
            // Cleared so a second Build in the same process does not reach tiles from an earlier
            // scene.
            tiles.Clear();
            Prefabs();
            GameObject player = Make("Player", null);
            player.tag = "Player";
            player.AddComponent<BoxCollider>();
            Player p = player.AddComponent<Player>();
            // The chained assignment gives the transform and currentpositon the same point. (1, 4)
            // is where World places "荒僻野地".
            player.transform.position = p.currentpositon = new Vector3(1, 4, -0.2f);

            ui = Make("Canvas", null).transform;
            Text log = Words("日志", ui, "");
            Scrollbar scrollbar = Make("滚动条", ui).AddComponent<Scrollbar>();
            Text region = Words("地区", ui, "");
            Text look = Words("地图描述", ui, "");
            GameObject things = Make("场景物体模块", ui);
            Words("自己", things.transform, "自己");
            Make("场景物体操作模块", ui);
            GameObject actions = Make("可用操作模块", ui);
            Make("技能模块", ui);
            GameObject tipPlace = Make("提示位置", ui);
            // The one panel text that starts non-empty.
            p.monsterinformation = Words("对方信息", ui, "你眼里并没有留意什么。");
            p.characteridletext = Words("人物状态", ui, "");

            GameObject mapRoot = Make("地图", null);
            // Runs before the InventoryManager setup, because missionmaps reads tiles filled here.
            World(mapRoot.transform);
            GameObject dungeon = Make("副本", null);

            GameObject im = Make("InventoryManager", null);
            InventoryManager inventory = im.AddComponent<InventoryManager>();
            inventory.Tippanel = Tip();
            inventory.tipposition = tipPlace;
            GameObject chart = Make("大地图", ui);
            // Five inactive labels under the big-map object, in the same order as the found array.
            inventory.currentmaps = new GameObject[5];
            string[] found = { "云外村", "废弃矿场", "大荒野", "青河溪", "十里荒山" };
            for (int i = 0; i < 5; i++)
            {
                inventory.currentmaps[i] = Words(found[i] + "地图", chart.transform, found[i]).gameObject;
                inventory.currentmaps[i].SetActive(false);
            }
            // Five characters and five tiles below, listed in matching order. Each character goes
            // through Character, so each gets a name label and a touch listener.
            inventory.missioncharacter = new[] { Character(Loop.Prefab("泥鬼")), Character(Loop.Prefab("大黑狗")), Character(Loop.Prefab("雪狸猫")), Character(Loop.Prefab("牛家管家")), Character(Loop.Prefab("林中小妖")) };
            inventory.missionmaps = new[] { tiles["烂泥塘"], tiles["猎户小屋"], tiles["演武场"], tiles["牛宅"], tiles["兽径"] };
            im.AddComponent<RandomEquipment>();
            Skillmanager skills = im.AddComponent<Skillmanager>();
            skills.player = p;
            skills.idleobject = Loop.Prefab("状态");
            // The idle component goes onto the shared "状态" prefab.
            skills.idleobject.AddComponent<Scriptsforidle>();

            GameObject game = Make("GameManager", null);
            clickmanager click = game.AddComponent<clickmanager>();
            click.player = player;
            click.Whathappenshow = log;
            click.Themainmap = region;
            click.Scrollbarget = scrollbar.gameObject;
            click.Themaplooklike = look.gameObject;
            click.thingsparent = things;
            game.AddComponent<MissionData>();
            game.AddComponent<Itemmanager>().shiyongbutton = castButton;
            game.AddComponent<Award>().player = p;
            game.AddComponent<Controlpanel>();
            // The time address comes from Program's --timeurl flag or its default.
            game.AddComponent<Nettime>().timeurl = timeurl;
            Mapmanager maps = game.AddComponent<Mapmanager>();
            maps.maplist = Dungeons();
            maps.position = dungeon;
            maps.operationbutton = actionButton;
            Statemanager state = game.AddComponent<Statemanager>();
            state.idletextplayer = Words("状态", ui, "");
            state.idletextother = Words("对方状态", ui, "");
            PlayerUI hud = game.AddComponent<PlayerUI>();
            hud.Playerinformation = Words("人物信息", ui, "");
            hud.hpslider = Make("气血条", ui).AddComponent<Slider>();
            hud.mpslider = Make("内元条", ui).AddComponent<Slider>();
            game.AddComponent<BatteryAndTime>().textlog = Words("时间电量", ui, "");
            game.AddComponent<AudioSource>();
            ControlMusic music = game.AddComponent<ControlMusic>();
            music.Player = player.transform;
            music.audiolist = new AudioClip[6];
            string[] songs = { "泥巴沟", "云外村", "废弃矿场", "大荒野", "十里荒山", "虚空界" };
            // Six blank clips, named from songs in the same order as audiolist.
            for (int i = 0; i < 6; i++) music.audiolist[i] = new AudioClip(songs[i]);

            // Must run before Operation is wired: GameObject.Find("Allbagpart") only finds the
            // object Panels creates, and Find returns null otherwise.
            Panels(p, game, skills);
            Operation work = game.AddComponent<Operation>();
            work.Allbagpart = GameObject.Find("Allbagpart").transform;
            work.Maintitletext = region;

            GameObject creation = Make("创建角色", ui);
            launch create = creation.AddComponent<launch>();
            create.zhandoutext = Words("战斗属性", creation.transform, "");
            create.xiantiantext = Words("先天属性", creation.transform, "");
            create.playername = Words("姓名", creation.transform, "");
            create.playershowname = Words("玩家名字", ui, "");
            MakeButton(creation.transform, "随机", create.randomall);
            MakeButton(creation.transform, "创建", game.GetComponent<Controlpanel>().chuangjian);

            MakeButton(ui, "存档", inventory.Savegame);
            // Listeners run in the order they were added, so Loadgame runs first, and then the
            // creation panel is hidden.
            MakeButton(ui, "读档", inventory.Loadgame).GetComponent<Button>().onClick.AddListener(() => creation.SetActive(false));
            MakeButton(actions.transform, "停止", work.stopidle);
            MakeButton(ui, "音乐", music.changeonandoff);
            // The lambda reads BookScripts.Instance only when the button is clicked, not while
            // Build runs.
            MakeButton(ui, "属性提示", () => BookScripts.Instance.settip());
            MakeButton(ui, "恢复", game.GetComponent<Award>().recoverall);
            MakeButton(ui, "获取物品", game.AddComponent<buttoncontoller>().getitem);
            // MakeButton needs the action before the object exists, but csbutton has to sit on
            // this same object, so the listener is added afterwards.
            GameObject enter = MakeButton(ui, "入神", null);
            enter.GetComponent<Button>().onClick.AddListener(enter.AddComponent<csbutton>().changgeposition);
            // The "mapthingbg" root with its "playerinstance" child is handed to move below as
            // mapthingbg.
            GameObject old = Make("mapthingbg", null);
            Make("playerinstance", old.transform);
            move mover = Make("move", null).AddComponent<move>();
            mover.target = player.transform;
            mover.textshow = Words("旧日志", ui, "");
            mover.maincotroller = scrollbar.gameObject;
            mover.mapthingbg = old;
            Make("符", ui).AddComponent<rotaton>();

            // Made last, so it follows the player after clickmanager has read this frame's click.
            GameObject camera = Make("Main Camera", null);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(1, 2, -10);
            // The camera starts 8 units below the player's y and 10 units back (z -10), then
            // follows the player object.
            camera.AddComponent<CameraFollow>().objectToFollow = player;

            tanchuruScripts slide = game.AddComponent<tanchuruScripts>();
            // Panel frames are placed by local x: the skill and menu frames at -538, the character
            // frame at -235 and the monster frame at 235.
            slide.jinengkaung = Frame("技能框", -538, 2);
            slide.menukuang = Frame("菜单框", -538, 2);
            slide.renwukaung = Frame("人物框", -235, 0);
            slide.monsterkuang = Frame("怪物框", 235, 0);
            slide.tankuantubiao = Make("箭头", ui);
            MakeButton(ui, "技能栏", slide.IfIclickjineng);
            MakeButton(ui, "菜单栏", slide.IfIclickmenu);
            MakeButton(ui, "人物栏", slide.IfIclickrenwu);
            MakeButton(ui, "怪物栏", slide.IfIclickmonsterkuang);
        }

        // ---------------------------------------------------------------- panels
        static void Panels(Player p, GameObject game, Skillmanager skills)
        {
            // The bag, state, root and skill panels start visible and get a toggle button on ui.
            // The other panels start hidden and have no toggle.
            GameObject bag = Panel("BagPanel", true, "背包");
            game.AddComponent<other>().bagpanel = bag;
            Make("tooltippositionbag", bag.transform);
            // The bag slots live under ui, not under the bag panel, and Operation finds them by
            // the name "Allbagpart".
            GameObject bagSlots = Make("Allbagpart", ui);
            bagSlots.AddComponent<Knapsack>();
            for (int i = 0; i < 24; i++) Slot<Slot>(bagSlots.transform);

            GameObject sheet = Panel("StatePanel", true, "人物");
            skills.character = sheet.AddComponent<CharacterPanel>();
            Words("updatestate", sheet.transform, "");
            // One EquipmentSlot for each enum value except None, in enum order.
            foreach (Equipment.EquipmentType type in System.Enum.GetValues(typeof(Equipment.EquipmentType)))
                if (type != Equipment.EquipmentType.None) Slot<EquipmentSlot>(sheet.transform).equipmentType = type;

            GameObject roots = Panel("LingenPanel", true, "灵根");
            linggenpanel rootPanel = roots.AddComponent<linggenpanel>();
            Make("tooltippositionlinggen", roots.transform);
            // One LingenSlot for each root type. The Qi slot becomes slotfordantian, and Za gets a
            // second slot straight after it, so there is one more slot than there are types.
            foreach (linggen.linggenleixing type in System.Enum.GetValues(typeof(linggen.linggenleixing)))
            {
                LingenSlot slot = Slot<LingenSlot>(roots.transform);
                slot.linggentype = type;
                slot.txbutton = itemButton;
                if (type == linggen.linggenleixing.Qi) rootPanel.slotfordantian = slot;
                if (type == linggen.linggenleixing.Za)
                {
                    LingenSlot second = Slot<LingenSlot>(roots.transform);
                    second.linggentype = type;
                    second.txbutton = itemButton;
                    // Both Za slots go into zalinggenArray, the first made before the second.
                    rootPanel.zalinggenArray = new[] { slot, second };
                }
            }

            GameObject skill = Panel("SkillPanel", true, "技能");
            Skillpanel skillPanel = skill.AddComponent<Skillpanel>();
            skillPanel.buttonforskill = castButton;
            skillPanel.tunaibutton = Prefab("吐纳按钮", "吐纳");
            skillPanel.liaoshangbutton = Prefab("疗伤按钮", "疗伤");
            Make("tooltippositionskill", skill.transform);
            skillPanel.commonskilllotlist = SkillSlots(skill, "skilllist", 12, null);
            // Six typed slots, with types[i] giving each slot its type. SkillSlots indexes types
            // up to count, so the array needs at least six entries.
            skillPanel.skillequimentlist = SkillSlots(skill, "allskill", 6, new[] { Skill.SkillType.Quanjiao, Skill.SkillType.Wuqi, Skill.SkillType.Xinfa, Skill.SkillType.Shengfa, Skill.SkillType.Fanhu, Skill.SkillType.Beidong });
            skillPanel.skillforlife = SkillSlots(skill, "杂术", 6, null);

            GameObject deal = Panel("DealPanel", false, null);
            deal.AddComponent<Vendor>();
            Make("tooltippositiondeal", deal.transform);
            GameObject goods = Make("AllvenderSlot", deal.transform);
            // Ten vendor slots, each using the shared item button as gmbutton.
            for (int i = 0; i < 10; i++) Slot<VendorSlot>(goods.transform).gmbutton = itemButton;

            GameObject chest = Panel("ChestPanel", false, null);
            Make("tooltippositionchuwu", chest.transform);
            // Sixteen chest slots inside a "chestmodel" child of the panel.
            chest.AddComponent<Chest>().chestslotlist = Slots(Make("chestmodel", chest.transform), 16);

            GameObject pills = Panel("LdanPanel", false, null);
            Forge forge = pills.AddComponent<Forge>();
            Make("tooltippositionldan", pills.transform);
            GameObject furnace = Make("liandanmodel", pills.transform);
            // Three input slots first; getitem is then made as a fourth child of the same parent.
            forge.hechenglist = Slots(furnace, 3);
            forge.getitem = Slot<Slot>(furnace.transform);
            MakeButton(pills.transform, "炼丹", forge.ForgeItem);

            GameObject smithy = Panel("DzaoPanel", false, null);
            DzForge dz = smithy.AddComponent<DzForge>();
            Make("tooltippositiondzao", smithy.transform);
            GameObject anvil = Make("duanzaomodel", smithy.transform);
            dz.hechenglist = Slots(anvil, 3);
            dz.getitem = Slot<Slot>(anvil.transform);
            MakeButton(smithy.transform, "锻造", dz.ForgeItem);

            GameObject refinery = Panel("Hechengpanel", false, null);
            HechengPanel combine = refinery.AddComponent<HechengPanel>();
            Make("tooltippositionhecheng", refinery.transform);
            GameObject table = Make("hechengmodel", refinery.transform);
            // putitem is the first child of the table and getitem the second.
            combine.putitem = Slot<Slot>(table.transform);
            combine.getitem = Slot<Slot>(table.transform);
            MakeButton(refinery.transform, "合成", combine.hechengitem);

            GameObject field = Panel("PlantPanel", false, null);
            Make("tooltippositionltian", field.transform);
            GameObject beds = Make("lintianmodel", field.transform);
            Plantslot[] plots = new Plantslot[4];
            // Four plant slots under "lintianmodel", in child order.
            for (int i = 0; i < plots.Length; i++) plots[i] = Slot<Plantslot>(beds.transform);
            field.AddComponent<Plantpanel>().plantslotlist = plots;

            GameObject book = Panel("书页", false, null);
            BookScripts reader = book.AddComponent<BookScripts>();
            reader.titletext = Words("书名", book.transform, "");
            reader.contenttext = Words("书文", book.transform, "");
        }

        // A panel with its CanvasGroup; a toggle button for the ones Showandhideinskills opens.
        static GameObject Panel(string name, bool shown, string toggle)
        {
            GameObject panel = Make(name, ui);
            CanvasGroup group = panel.AddComponent<CanvasGroup>();
            // Alpha and blocksRaycasts follow the same flag, so a hidden panel is invisible and
            // Commands.Shown also skips it.
            group.alpha = shown ? 1 : 0;
            group.blocksRaycasts = shown;
            if (toggle != null) MakeButton(ui, toggle, panel.AddComponent<Showandhideinskills>().showandhidethreepanel);
            return panel;
        }

        static T Slot<T>(Transform parent) where T : Slot
        {
            // The object is named after the slot type, so many slots share a name, such as "Slot"
            // or "EquipmentSlot", and a name click needs "#n" to pick one.
            T slot = Make(typeof(T).Name, parent).AddComponent<T>();
            slot.itemPrefab = itemPrefab;
            slot.tooltipprefab = tooltipPrefab;
            slot.itembutton = itemButton;
            return slot;
        }

        static Slot[] Slots(GameObject parent, int count)
        {
            Slot[] slots = new Slot[count];
            for (int i = 0; i < count; i++) slots[i] = Slot<Slot>(parent.transform);
            return slots;
        }

        static SKillSlot[] SkillSlots(GameObject panel, string group, int count, Skill.SkillType[] types)
        {
            GameObject parent = Make(group, panel.transform);
            SKillSlot[] slots = new SKillSlot[count];
            for (int i = 0; i < count; i++)
            {
                slots[i] = Slot<SKillSlot>(parent.transform);
                slots[i].skillprefab = skillPrefab;
                slots[i].txbutton = itemButton;
                // When types is null, every slot gets Zashu.
                slots[i].Skillslottype = types != null ? types[i] : Skill.SkillType.Zashu;
            }
            return slots;
        }

        static GameObject Frame(string name, float x, float y)
        {
            GameObject frame = Make(name, ui);
            // Set after Make has zeroed the local position, so the frame ends up at (x, y, 0)
            // under ui.
            frame.transform.localPosition = new Vector3(x, y, 0);
            return frame;
        }
            // ---------------------------------------------------------------- prefabs
        static void Prefabs()
        {
            itemPrefab = Loop.Prefab("物品");
            itemPrefab.AddComponent<Text>();
            itemPrefab.AddComponent<ItemUI>();
            // The item prefab gets a Text of its own and a child "数量" Text.
            Words("数量", itemPrefab.transform, "");

            skillPrefab = Loop.Prefab("技能");
            skillPrefab.AddComponent<Text>();
            skillPrefab.AddComponent<SkilitemUI>();
            Words("skilltype", skillPrefab.transform, "");
            Words("skillshuliandu", skillPrefab.transform, "");

            tooltipPrefab = Loop.Prefab("提示信息块");
            tooltipPrefab.AddComponent<tooltip>().showdescrition = Words("描述", tooltipPrefab.transform, "");
            Make("按钮", tooltipPrefab.transform);

            castButton = Prefab("技能按钮", null);
            SkillCD cd = castButton.AddComponent<SkillCD>();
            cd.image = Make("冷却", castButton.transform).AddComponent<Image>();
            // The cooldown's onclick listener is attached to the prefab itself, so it belongs to
            // the prefab rather than being added per copy.
            castButton.GetComponent<Button>().onClick.AddListener(cd.onclick);

            itemButton = Prefab("物品按钮", null);
            itemButton.AddComponent<ItemButton>().buttonforskill = castButton;
            actionButton = Prefab("操作按钮", null);
            aiButton = Prefab("人物按钮", null);
            aiButton.AddComponent<AIButton>();

            corpse = Prefab("尸体", null);
            Monstershiti body = corpse.AddComponent<Monstershiti>();
            body.AIbutton = aiButton;
            // A click on the corpse button calls Monstershiti.ontouch.
            corpse.GetComponent<Button>().onClick.AddListener(body.ontouch);
        }

        // A button prefab: a Button and a child Text with the label.
        static GameObject Prefab(string name, string label)
        {
            GameObject prefab = Loop.Prefab(name);
            prefab.AddComponent<Button>();
            // Uses "" when the label is null, so every button prefab still gets a child "文字" Text.
            Words("文字", prefab.transform, label ?? "");
            return prefab;
        }

        static GameObject Tip()
        {
            GameObject tip = Loop.Prefab("提示");
            // The Tip and its tiptext sit on the same object; Commands.Collect prints tiptext when
            // the tip first appears under tipposition.
            tip.AddComponent<Tip>().tiptext = tip.AddComponent<Text>();
            return tip;
        }

        // A character: its name is its entry in allcharacter; a click on it touches it.
        static GameObject Character(GameObject who)
        {
            // The child Text carries the object's own name. For a character built with Make, which
            // has no Text of its own, Commands.Click finds this child first and so matches a
            // button by the character's name.
            Words("名字", who.transform, who.name);
            CharacterUI character = who.AddComponent<CharacterUI>();
            character.AIbutton = aiButton;
            character.shiti = corpse;
            who.AddComponent<Button>().onClick.AddListener(character.ontouch);
            return who;
        }

        // ---------------------------------------------------------------- the world
        static readonly Dictionary<string, GameObject> regions = new Dictionary<string, GameObject>();

        // Tiles one unit apart inside the region boxes of clickmanager.Wheretheplayeris, under
        // region objects named as that method names them; the big map shows a region once found.
        static void World(Transform map)
        {
            // Cleared for the same reason as tiles, so names from an earlier Build do not remain.
            regions.Clear();
            string[][] world =
            {
                new[] { "泥巴沟", "荒僻野地 1 4", "破茅屋 1 3", "茅草坡 1 5", "烂泥塘 0 4", "隐蔽山沟 0 5", "黄泥池 -1 4" },
                new[] { "云外村", "田间小路 2 4", "山间小道 3 4", "石板桥 4 4", "村口 5 4", "集市 6 4", "杂货铺 7 4", "客栈 8 4", "探险小屋 9 4",
                    "演武场 10 4", "菜圃 11 4", "后院 7 5", "药师铺子 8 5", "丹青阁 10 5", "学堂 10 6", "猎户小屋 10 7", "大榆树 10 8", "村北小道 10 9",
                    "铁匠铺 5 3", "铁匠内院 6 3", "肉铺 5 2", "牛宅 5 1", "牛宅内院 6 1", "南村小路 5 0", "荒田 5 -1", "矿路 5 -2", "废矿小道 5 -3" },
                new[] { "废弃矿场", "矿场入口 5 -4", "矿坑 5 -5", "乱石岗 4 -4", "矿工棚 4 -5" },
                new[] { "大荒野", "荒野小径 10 10", "兽径 11 10", "灵气土地 12 10", "妖树林 10 11", "乱葬岗 10 12", "小妖山头 11 11" },
                new[] { "青河溪", "溪畔 3 5" },
                new[] { "十里荒山", "荒山脚下 20 11" },
                new[] { "虚空界", "虚空灵台 -18 8", "虚无法阵 -17 8", "虚空裂隙 -19 8" },
            };
            foreach (string[] row in world)
            {
                // The first entry of each row names the region object; each later entry is "name x
                // y", so "破茅屋 1 3" becomes a tile at (1, 3, 0).
                GameObject region = Make(row[0], map);
                regions[row[0]] = region;
                // Each region gets a spawner, but only the regions passed to Monsters below get
                // settings on it.
                region.AddComponent<managerformonster>();
                for (int i = 1; i < row.Length; i++)
                {
                    string[] tile = row[i].Split(' ');
                    tiles[tile[0]] = Tile(region.transform, tile[0], int.Parse(tile[1]), int.Parse(tile[2]));
                }
            }
            // In "泥巴沟", at most 2 monsters of two kinds, on two tiles.
            Monsters("泥巴沟", 2, new[] { "茅草坡", "烂泥塘" }, "黄泥怪", "绿泥妖");
            Monsters("云外村", 1, new[] { "牛宅" }, "牛家杂丁");
            Monsters("大荒野", 1, new[] { "妖树林" }, "林中小妖");

            Things("荒僻野地", "稻草堆");
            Things("破茅屋", "破箱子", "草蒲团");
            Things("茅草坡", "探险台", "野外灵地");
            Things("烂泥塘", "泥窝");
            // Things returns its last object, here the only one, so the chest component goes onto
            // "钱袋": no items and 50 money.
            GetfromChest purse = Things("隐蔽山沟", "钱袋").AddComponent<GetfromChest>();
            purse.itemarry = new int[0];
            purse.money = 50;
            Things("黄泥池", "黄泥洞");
            Things("村口", "传送法阵");
            Things("后院", "合成台");
            Things("探险小屋", "探险台");
            Things("客栈", "柜台");
            Things("铁匠内院", "破旧的熔炉");
            Things("药师铺子", "老旧的丹炉");
            Things("菜圃", "菜地");
            // The item numbers are passed through as given.
            Things("大榆树", "箱子").AddComponent<GetfromChest>().itemarry = new[] { 1, 2, 17, 127, 128 };
            Things("牛宅", "牛宅内门");
            Things("矿坑", "露天矿坑");
            Things("乱石岗", "噬金鼠洞");
            Things("兽径", "兽群");
            Things("妖树林", "青色藤蔓");
            Things("乱葬岗", "骸骨堆");
            Things("溪畔", "钓鱼台", "水旋涡");
            Things("虚空灵台", "传送法阵");
            People("破茅屋", "婆婆");
            People("集市", "宝盒商人", "流浪武者", "李大力");
            People("杂货铺", "王大娘");
            People("铁匠铺", "金大锤", "金二锤");
            People("肉铺", "屠三");
            People("丹青阁", "王丹青");
            People("猎户小屋", "张猎户", "老猎人");
            People("学堂", "穷秀才");
            People("药师铺子", "赤脚大夫");
            People("矿场入口", "守矿老人");
            People("矿工棚", "无名尸骨");
            People("溪畔", "水猴子");
            People("虚空灵台", "虚空灵魂");
        }

        // A region's spawner: up to max monsters of these kinds on these tiles.
        static void Monsters(string region, int max, string[] places, params string[] kinds)
        {
            // The region and tile names must already exist: a missing key makes the Dictionary
            // indexer throw KeyNotFoundException.
            managerformonster monsters = regions[region].GetComponent<managerformonster>();
            monsters.maxmonsternumber = max;
            monsters.maphavemonster = System.Array.ConvertAll(places, place => tiles[place]);
            // Each kind is a separate copy passed through Character, so monsters get the same name
            // label and touch listener as people.
            monsters.monsterlist = System.Array.ConvertAll(kinds, kind => Character(Loop.Prefab(kind)));
        }

        static GameObject Tile(Transform region, string name, float x, float y)
        {
            GameObject tile = Make(name, region);
            // Objects below a tagged tile are skipped by Commands.Shown. The box collider lets
            // Commands.Click reach the tile through a screen-point click.
            tile.tag = "map";
            tile.AddComponent<BoxCollider>();
            // Whole-number coordinates at z 0, one unit apart, the same grid the player start (1,
            // 4) lies on.
            tile.transform.position = new Vector3(x, y, 0);
            tiles[name] = tile;
            return tile;
        }

        // Scene objects with MapitemUI: a button whose label is the name; returns the last one.
        static GameObject Things(string tile, params string[] names)
        {
            GameObject thing = null;
            foreach (string name in names)
            {
                // Each thing is a button parented to the tile, labelled with its name. A repeated
                // name, such as the two "妖树灵像", makes separate objects that "#2" tells apart.
                thing = MakeButton(tiles[tile].transform, name, null);
                MapitemUI item = thing.AddComponent<MapitemUI>();
                item.iteminmap = actionButton;
                thing.GetComponent<Button>().onClick.AddListener(item.ontouch);
            }
            return thing;
        }

        static GameObject People(string tile, params string[] names)
        {
            GameObject who = null;
            // Returns the last person made; Dungeons relies on this to get "青溪水灵".
            foreach (string name in names) who = Character(Make(name, tiles[tile].transform));
            return who;
        }

        // The seven dungeon maps of Mapmanager.maplist, each entered at (-18, -9).
        static GameObject[] Dungeons()
        {
            GameObject mud = Dungeon("黄泥洞", "黄泥洞口 -18 -9", "泥洞深处 -18 -10", "黄泥大王巢 -18 -11");
            People("泥洞深处", "赤脚大夫", "绿泥妖");
            People("黄泥大王巢", "黄泥大王");

            GameObject niu = Dungeon("牛宅内门", "牛宅前厅 -18 -9", "牛宅正堂 -18 -10");
            People("牛宅正堂", "牛财主", "牛家杂丁");

            GameObject rats = Dungeon("噬金鼠洞", "噬金鼠洞口 -18 -9", "鼠道 -18 -10", "鼠王窝 -18 -11");
            Things("鼠道", "鼠洞");
            People("鼠王窝", "噬金鼠王", "大风起兮的雕像");
            // The tiles must be made before this line, which is why it comes after the Dungeon
            // call that creates them.
            rats.AddComponent<Dataforshijingshu>().maplist = new[] { tiles["噬金鼠洞口"], tiles["鼠道"], tiles["鼠王窝"] };

            GameObject vine = Dungeon("青色藤蔓", "青色藤蔓尖端 -18 -9", "藤蔓中段 -18 -10", "藤蔓枝丫 -19 -10", "妖树树冠 -21 -13", "妖树树顶 -21 -14");
            Things("藤蔓枝丫", "长藤");
            Things("妖树树冠", "妖树灵像", "妖树灵像");
            Dataformap tree = vine.AddComponent<Dataformap>();
            GameObject crown = tiles["妖树树冠"];
            // The crown tile fills the first four entries and the top tile the fifth.
            tree.maplist = new[] { crown, crown, crown, crown, tiles["妖树树顶"] };
            tree.shuyaoboss = Character(Loop.Prefab("枯藤老妖"));

            GameObject water = Dungeon("水旋涡", "水旋中心 -18 -9", "血水祭坛 -18 -10");
            Things("血水祭坛", "血水神柱", "血水神柱", "血水神柱", "血水神柱");
            Dataforxueshui pillars = water.AddComponent<Dataforxueshui>();
            // GetComponent finds the CharacterUI that Character added to the returned object.
            pillars.shuiling = People("血水祭坛", "青溪水灵").GetComponent<CharacterUI>();
            pillars.shiti = corpse;

            GameObject nest = Dungeon("泥窝", "泥洞穴 -18 -9");
            GameObject bones = Dungeon("骸骨堆", "白骨路 -18 -9", "白骨深处 -18 -10");
            Things("白骨深处", "箱子").AddComponent<GetfromChest>().itemarry = new[] { 31, 12, 13 };
            // The order of this array is the order of Mapmanager.maplist.
            return new[] { mud, niu, rats, vine, water, nest, bones };
        }

        static GameObject Dungeon(string name, params string[] places)
        {
            GameObject dungeon = Loop.Prefab(name);
            foreach (string place in places)
            {
                string[] tile = place.Split(' ');
                // Dungeon tiles go into the same tiles dictionary as world tiles, so People and
                // Things can place objects on them by name right after each call.
                Tile(dungeon.transform, tile[0], int.Parse(tile[1]), int.Parse(tile[2]));
            }
            return dungeon;
        }

        // ---------------------------------------------------------------- plain pieces
        static GameObject Make(string name, Transform parent)
        {
            GameObject made = new GameObject(name);
            // SetParent keeps world position by default, so the next line resets the local
            // position and the child sits exactly at its parent.
            if (parent != null) made.transform.SetParent(parent);
            made.transform.localPosition = Vector3.zero;
            return made;
        }

        static Text Words(string name, Transform parent, string text)
        {
            Text words = Make(name, parent).AddComponent<Text>();
            words.text = text;
            return words;
        }

        static GameObject MakeButton(Transform parent, string label, UnityAction click)
        {
            // The object is named by the label too, so Named and a name click find the same object
            // that a label click finds.
            GameObject button = Make(label, parent);
            Words("文字", button.transform, label);
            Button b = button.AddComponent<Button>();
            // With null, the button has no listener, and the caller can add one once the object
            // exists.
            if (click != null) b.onClick.AddListener(click);
            return button;
        }
    }
}
