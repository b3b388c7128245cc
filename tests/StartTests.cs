/*
 * Drives the start screen from the first log line to a save and a load: rolling and naming a new
 * character, writing the save files, and reading them back in a new run. Tests that need a
 * character call NewGame first. The load tests save, call Restart to get a fresh run, then click
 * load and check that the panels, the map, quest flags and the player's state came back. The last
 * test marks items with text holding the save format's separators and checks that every panel
 * returns them unchanged.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class StartTests : Play
{
    Player P => Player.Instance;

    [Fact]
    public void TheSceneLoadsAndTheLogOpens()
    {
        // Output gathers the log written while the scene started; the short wait lets the next
        // lines reach the log too.
        string s = game.Output() + Do("wait 0.1");
        Assert.Contains("你神识一动，忽然再度闯入了这修仙异界。", s);
        Assert.Contains("你来到了泥巴沟。", s);
    }

    [Fact]
    public void RollingShowsEachAttributeInItsRange()
    {
        // Twenty rolls give each random range many chances to break its bounds.
        for (int roll = 0; roll < 20; roll++)
        {
            // Collects every two-character label followed by a colon and a number into a
            // dictionary; ToDictionary throws if a label appears twice.
            var a = Regex.Matches(Do("click 随机", "show 创建角色"), @"(\w\w):(\d+)").ToDictionary(m => m.Groups[1].Value, m => int.Parse(m.Groups[2].Value));
            int[] five = { a["气力"], a["灵动"], a["洞察"], a["狂暴"], a["护体"] };
            Assert.All(five, v => Assert.InRange(v, 10, 14));
            // Five values from 10 to 14 sum to 50–70, so block is 70 minus that sum. Together with
            // the next check (block ≥ 10) the sum can be at most 60, e.g. all five at 12 gives
            // block 10.
            Assert.Equal(70 - five.Sum(), a["格挡"]);
            Assert.True(a["格挡"] >= 10);
            Assert.All(new[] { a["福运"], a["财缘"], a["武道"] }, v => Assert.InRange(v, 2, 5));
            // The three values from 2 to 5 sum to 6–15, so insight ends between 9 and 0; three 5s
            // give 0.
            Assert.Equal(15 - a["福运"] - a["财缘"] - a["武道"], a["明悟"]);
        }
    }

    [Fact]
    public void CreationRefusesAnEmptyOrLongNameAndAnUnrolledCharacter()
    {
        // The refusals come in this order: empty name, name too long (six characters here), then
        // no roll yet. The name stays empty after all of them.
        Assert.Contains("提示：请写下尊姓大名！", Do("click 创建"));
        Assert.Contains("提示：名字不规范。", Do("type 姓名 欧阳长风破浪", "click 创建"));
        Assert.Contains("提示：请随机属性！", Do("type 姓名 韩立", "click 创建"));
        Assert.Equal("", P.Playername);
    }

    [Fact]
    public void CreationCommitsTheRollGivesTheKitAndPlacesThePlayer()
    {
        string rolled = Do("click 随机", "show 创建角色");
        string s = Do("type 姓名 韩立", "click 创建");
        Assert.Contains("你看到南方似乎有一处破茅屋有袅袅炊烟。", s);
        Assert.Contains("初始化完毕!", s);
        Assert.Contains("你来到了荒僻野地。", s);
        // Compares the text shown at roll time with the committed base stats, so creation must
        // keep exactly the roll that was displayed.
        Assert.Contains($"气力:{P.basicQili}    灵动:{P.basicLingdong}    洞察:{P.basicDongcha}", rolled);
        Assert.Contains($"狂暴:{P.basicKuangbao}    护体:{P.basicHuti}    格挡:{P.basicGedang}", rolled);
        Assert.Contains($"福运:{P.basicfuyun}    财缘:{P.basiccaiyuan}\n\n武道:{P.basicwudao}    明悟:{P.basicmingwu}", rolled);
        Assert.Equal("韩立", P.Playername);
        // Creation must leave twelve JSON files in the save folder.
        Assert.Equal(12, Directory.GetFiles(data, "*.Json").Length);
        Assert.Contains("一口浊气", Do("show Allbagpart"));
        string kit = Do("click 破茅屋", "click 破箱子", "click 打开", "show ChestPanel");
        Assert.All(new[] { "止血散", "回气散", "修真入门", "干粮", "粗布衣" }, thing => Assert.Contains(thing, kit));
        // The starting weapon is one of three, chosen at random.
        Assert.Matches("桃木剑|粗木棍|短匕首", kit);
        // A new game has the foe standing in 烂泥塘; the load test below checks that a quest flag
        // removes it.
        Assert.Contains("泥鬼", Do("click 荒僻野地", "click 烂泥塘", "show 场景物体模块"));
    }

    [Fact]
    public void SavingWritesThePlayerAndTheBag()
    {
        NewGame();
        P.CoinAmount = 777;
        Knapsack.Instance.StoreItem(1);
        Assert.Contains("储存完毕!", Do("click 存档"));
        // The coin count set just before saving must appear in the player file, and the added
        // item's name in the bag file.
        Assert.Contains("777", File.ReadAllText(Path.Combine(data, "PlayerData.Json")));
        Assert.Contains("接命丹", File.ReadAllText(Path.Combine(data, "KnapsackData.Json")));
    }

    [Fact]
    public void LoadingInANewRunBringsTheGameBackIdle()
    {
        NewGame();
        Do("click 破茅屋");
        Knapsack.Instance.StoreItem(1);
        Skillpanel.Instance.StoreSkill(2);
        CharacterPanel.Instance.PutOn(InventoryManager.Instance.GetItemById(79));
        linggenpanel.Instance.PutOn(InventoryManager.Instance.GetItemById(20));
        P.CoinAmount = 777;
        P.myjingjie = Player.Jingjie.Lianti;
        // The game is saved mid-fight; after loading, the state must be idle and the log must say
        // the fight stopped.
        P.state = Player.zhuantaiputong.zhangdou;
        // These two flags must survive the load: one removes the foe from 烂泥塘, the other puts the
        // village on the big map.
        MissionData.Instance.missiondic["iskillnigui"] = 1;
        MissionData.Instance.missiondic["isfindyunwai"] = 1;
        Do("click 存档");
        Restart();
        string s = Do("click 读档");
        Assert.Contains("你暮然回首，一片茫然，停止了打斗。", s);
        Assert.Contains("你来到了破茅屋。", s);
        Assert.Contains("读取完毕!", s);
        Assert.Null(UnityEngine.GameObject.Find("创建角色"));
        Assert.Equal("韩立\n", Do("show 玩家名字"));
        Assert.Equal(("韩立", 777, Player.Jingjie.Lianti, Player.zhuantaiputong.idle), (P.Playername, P.CoinAmount, P.myjingjie, P.state));
        Assert.Contains("接命丹", Do("show Allbagpart"));
        Assert.Contains("王八拳", Do("show SkillPanel"));
        Assert.Contains("泥地靴", Do("show StatePanel"));
        Assert.Contains("一团仙气", Do("show LingenPanel"));
        Assert.Contains("云外村", Do("show 大地图"));
        Assert.Contains("止血散", Do("click 破箱子", "click 打开", "show ChestPanel"));
        Assert.DoesNotContain("泥鬼", Do("click 荒僻野地", "click 烂泥塘", "show 场景物体模块"));
        // A second load in the same run must not duplicate anything: exactly one active dog, and
        // the item stack still holds only one.
        Do("click 读档");
        Assert.Single(Loop.Objects.Where(g => g.activeInHierarchy && g.name == "大黑狗"));
        Assert.Equal(1, Knapsack.Instance.slotList.Single(slot => slot.transform.childCount > 0 && slot.GetItemId() == 1).transform.GetChild(0).GetComponent<ItemUI>().Amount);
    }

    // A copy of a catalogue item whose text holds the save file's separators.
    static T Marked<T>(Item item) where T : Item
    {
        // A JSON round trip as T gives a separate object, so changing its text does not touch the
        // catalogue entry.
        T copy = JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(item));
        copy.Description = "泥-水*浸";
        return copy;
    }

    [Fact]
    public void ItemsWhoseDataHoldsAHyphenOrAnAsteriskComeBackToEveryPanel()
    {
        // The panels of this run (a new run has new ones).
        Inventory[] Panels() => new Inventory[] { Knapsack.Instance, Forge.Instance, DzForge.Instance, Vendor.Instance, Chest.Instance, Plantpanel.Instance, HechengPanel.Instance };
        NewGame();
        foreach (Inventory panel in Panels())
        {
            // Each panel is emptied so slot 0 and slot 1 hold only what the test puts there.
            panel.ClearSlots();
            Equipment boots = Marked<Equipment>(InventoryManager.Instance.GetItemById(79));
            // A negative stat adds a hyphen to the saved data next to the text's own separators.
            boots.Huti = -2;
            panel.slotList[0].StoreItem(boots);
            // A plain item in the next slot shows that the marked item did not spill into its
            // neighbour when read back.
            panel.slotList[1].StoreItem(InventoryManager.Instance.GetItemById(17));
        }
        CharacterPanel.Instance.PutOn(Marked<Equipment>(InventoryManager.Instance.GetItemById(79)));
        linggen root = Marked<linggen>(InventoryManager.Instance.GetItemById(20));
        root.Jingli = -1;
        linggenpanel.Instance.PutOn(root);
        Skillpanel.Instance.StoreSkill(Marked<Skill>(InventoryManager.Instance.GetskillById(2)));
        Do("click 存档");
        Restart();
        Do("click 读档");
        // Reads the item in a slot's first child, whether shown as an item or as a skill; an empty
        // slot gives null.
        Item In(Slot slot) => slot.transform.childCount > 0 ? (slot.transform.GetChild(0).GetComponent<ItemUI>()?.Item ?? slot.transform.GetChild(0).GetComponent<SkilitemUI>().Item) : null;
        foreach (Inventory panel in Panels())
        {
            // Both the text with separators and the negative stat must come back as they were
            // written.
            Assert.Equal(("泥-水*浸", -2), (In(panel.slotList[0]).Description, ((Equipment)In(panel.slotList[0])).Huti));
            Assert.Equal("干粮", In(panel.slotList[1]).Name);
        }
        Assert.Contains(CharacterPanel.Instance.slotList, slot => In(slot)?.Description == "泥-水*浸");
        // The spirit root is checked for both its negative stat and its marked text.
        Assert.Contains(linggenpanel.Instance.slotList, slot => In(slot) is linggen found && found.Jingli == -1 && found.Description == "泥-水*浸");
        Assert.Contains(Skillpanel.Instance.slotList, slot => In(slot)?.Description == "泥-水*浸");
    }
}
