/*
 * Tests walking between map tiles and the actions offered by scene objects: gates, keys,
 * exploring, gathering, work, rest, dungeons and bosses. xUnit makes a new instance for every
 * test, so the constructor gives each one a fresh game. Walk turns a space-separated list of tile
 * names into clicks in order, so each tile must be next to the one before. Tests skip quest steps
 * by setting MissionData flags and player fields directly, and use wait to let timed rounds run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Play
{
    /// <summary>
    /// The chain of tiles from the open field to the village gate, reused by the longer routes.
    /// </summary>
    const string Village = "田间小路 山间小道 石板桥 村口";
    Player P => Player.Instance;

    public WorldTests() => NewGame();

    /// <summary>
    /// Output from every step is joined, so a failed step in the middle still shows up in the
    /// result.
    /// </summary>
    string Walk(string tiles) => Do(tiles.Split(' ').Select(t => "click " + t).ToArray());

    [Fact]
    public void WalkingToANeighbourDescribesItAndListsWhatStandsThere()
    {
        string s = Walk("破茅屋") + Do("show 地图描述", "show 场景物体模块");
        Assert.Contains("你来到了破茅屋。", s);
        Assert.Contains("泥巴沟-----破茅屋\n" + InventoryManager.Instance.returndescription("破茅屋"), s);
        Assert.All(new[] { "破箱子", "草蒲团", "婆婆" }, thing => Assert.Contains(thing, s));
        Assert.Contains("你来到了云外村。", Walk("荒僻野地 " + Village));
    }

    [Fact]
    public void WalkingRefusesFarTilesTheOwnTileAndABusyPlayer()
    {
        // Tiles that are not neighbours give no output at all.
        Assert.Equal("", Walk("黄泥池 隐蔽山沟"));
        // The new game starts on this tile, so clicking it only asks where to go.
        Assert.Contains("你想要去哪里呢？", Walk("荒僻野地"));
        Do("click 稻草堆", "click 休息");
        // Resting at the haystack puts the player in a busy state that blocks walking until stop
        // is clicked.
        Assert.Contains("你没有办法离开，你正在疗伤。", Walk("破茅屋"));
        Assert.Contains("你放下了手头的事情，稍作休整。", Do("click 停止"));
        Assert.Contains("你来到了破茅屋。", Walk("破茅屋"));
    }

    [Fact]
    public void AGateHoldsUntilItsQuestIsDoneOrItsBootsAreWorn()
    {
        Walk("烂泥塘");
        Assert.Contains("泥鬼拦住了你", Walk("隐蔽山沟"));
        Assert.Contains("这里一地淤泥，你根本没有办法行走。", Walk("黄泥池"));
        // Setting the quest flag opens the gate the foe was holding.
        MissionData.Instance.missiondic["iskillnigui"] = 1;
        Assert.Contains("你来到了隐蔽山沟。", Walk("隐蔽山沟"));
        Knapsack.Instance.StoreItem(79);
        Do("click 背包", "click 泥地靴", "click 装备");
        // Wearing the mud boots is what lets the player enter the mud pool.
        Assert.Contains("你来到了黄泥池。", Walk("烂泥塘 黄泥池"));
    }

    [Fact]
    public void TheBackyardTakesAKeyEachTime()
    {
        Walk(Village + " 集市 杂货铺");
        Assert.Contains("你身上没有后院的钥匙，没有办法进入。", Walk("后院"));
        Knapsack.Instance.StoreItem(125);
        string s = Walk("后院");
        Assert.Contains("你使用了一把后院钥匙。", s);
        Assert.Contains("你来到了后院。", s);
        Assert.DoesNotContain("后院钥匙", Do("show Allbagpart"));
        // One key is used up per entry, so leaving and coming back without another key is refused.
        Assert.Contains("你身上没有后院的钥匙", Walk("杂货铺 后院"));
    }

    [Fact]
    public void LookingAtASceneObjectOffersItsAction()
    {
        Assert.Contains("你盯着稻草堆看。", Do("click 稻草堆"));
        Assert.Contains("休息", Do("show 场景物体操作模块"));
    }

    [Fact]
    public void ExploringNeedsFoodAndEatsOneEveryTenRounds()
    {
        Walk("茅草坡");
        Assert.Contains("你身上没有任何口粮了，无法进行探险！", Do("click 探险台", "click 探险"));
        Knapsack.Instance.StoreItem(17);
        Knapsack.Instance.StoreItem(17);
        // Two rations and 181 s are enough rounds for one ration to be eaten.
        string s = Do("click 探险", "wait 181");
        Assert.Contains("开始在泥巴沟周边的野外进行进行四处探险！", s);
        Assert.Contains("你四处查看，在泥巴沟周边的野外进行游历。", s);
        Assert.Contains("消耗了一份干粮。", s);
        Assert.Contains("你身上还有1块干粮。", Do("click 探险"));
        Assert.Equal(Player.zhuantaiputong.idle, P.state);
        // Puts one more ration in the bag, bringing the count back to two.
        Knapsack.Instance.slotList[10].StoreItem(InventoryManager.Instance.GetItemById(17));
        // Setting the round counter to 9 makes the next round the tenth, so one 18.1 s round eats
        // a ration and leaves one.
        MissionData.Instance.missiondic["advantruetime"] = 9;
        Assert.Contains("消耗了一份干粮。", Do("click 探险", "wait 18.1"));
        Assert.Contains("你身上还有1块干粮。", Do("click 探险"));
    }

    [Fact]
    public void GatheringNeedsTheSkillAndTheTool()
    {
        Walk("茅草坡");
        Assert.Contains("你还不会采集术!", Do("click 野外灵地", "click 采药"));
        Skillpanel.Instance.StoreSkill(17);
        Assert.Contains("你没有装备小铲子!", Do("click 采药"));
        Knapsack.Instance.StoreItem(60);
        Do("click 背包", "click 小铲子", "click 装备");
        // One 13.1 s wait covers one gathering round, and the second click stops it and puts the
        // tool away.
        string s = Do("click 野外灵地", "click 采药", "wait 13.1", "click 采药");
        Assert.Contains("你撸起袖子，想要从杂草丛中辨识出一株草药来。", s);
        Assert.Contains($"灵气增加了{P.basicmingwu}。", s);
        Assert.Contains("你擦擦额头上的汗，收起了收集草药的小铲子。", s);
        // Energy ends equal to one round's gain, so a new game starts with none.
        Assert.Equal(P.basicmingwu, P.lingyuan);
    }

    [Fact]
    public void WorkPaysOnStopForTheRoundsDone()
    {
        Walk(Village + " 集市 杂货铺 客栈");
        // Starting and stopping at once pays nothing.
        Assert.Contains("店掌柜气的一个子也没给你", Do("click 柜台", "click 打工", "click 打工"));
        // A 27 s wait gives the two rounds the log reports; pay goes above the 50 coins a new game
        // starts with, which the purse test also relies on.
        string s = Do("click 打工", "wait 27", "click 打工");
        Assert.Contains("你忙忙碌碌，累的满头大汗。", s);
        Assert.Contains("你总共工作了2次", s);
        Assert.True(P.CoinAmount > 50);
    }

    [Fact]
    public void MeditationGathersQiEveryEightSeconds()
    {
        Skillpanel.Instance.StoreSkill(1);
        // An 8.1 s wait covers one breathing round, worth insight plus martial talent.
        string s = Do("click 王八心法", "click 运功", "click 吐纳", "wait 8.1", "click 吐纳");
        Assert.Contains("开始吐纳天地灵气。", s);
        Assert.Contains($"灵气增加了{P.basicmingwu + P.basicwudao}。", s);
        Assert.Contains("将全身灵气收入丹田", s);
        Assert.Equal(P.basicmingwu + P.basicwudao, P.lingyuan);
    }

    [Fact]
    public void RestingHealsToFullAndStops()
    {
        P.currenthp = 10;
        P.currentneiyuan = 10;
        // Resting from 10 HP and 10 force for 40 s must reach the panel maximums and end in idle.
        string s = Do("click 稻草堆", "click 休息", "wait 40");
        Assert.Contains("气血恢复了", s);
        Assert.Contains("你的身体状体已经恢复到了巅峰。", s);
        Assert.Equal((CharacterPanel.Instance.TernalHp, CharacterPanel.Instance.TernalMp, Player.zhuantaiputong.idle), (P.currenthp, P.currentneiyuan, P.state));
    }

    [Fact]
    public void TheBreakthroughNeedsAFullDantian()
    {
        Walk("破茅屋");
        Assert.Contains("不知何故你的丹田空空如也，无法修行。", Do("click 草蒲团", "click 升阶"));
        linggen root = (linggen)InventoryManager.Instance.GetItemById(18);
        // Filling the root's experience to the next threshold counts as a full dantian.
        root.CurrentExp = root.NextnianExp;
        linggenpanel.Instance.PutOn(root);
        string s = Do("click 升阶", "wait 5");
        Assert.Contains("开始尝试突破修真的境界。", s);
        Assert.Contains("你将全身灵气流转，反复冲击丹田。", s);
        // A second click after the attempt reports that the realm did not advance.
        Assert.Contains("境界仍然止步不前。", Do("click 升阶"));
    }

    [Fact]
    public void ADungeonCostsStaminaAndLeavingGoesBack()
    {
        string s = Walk("烂泥塘") + Do("click 泥窝", "click 跳进");
        Assert.Contains("你扣除了1点体力。", s);
        Assert.Contains("你来到了泥洞穴。", s);
        // Jumping in costs one stamina, leaving 4, and moves the player to the dungeon's position.
        Assert.Equal((4, new Vector3(-18, -9, -0.2f)), (P.currentili, P.transform.position));
        Assert.Contains("你来到了烂泥塘。", Do("click 离开"));
        // Leaving puts the player back at 烂泥塘's position.
        Assert.Equal(new Vector3(0, 4, -0.2f), P.transform.position);
        P.currentili = 0;
        Assert.Contains("你的体力已经为零，没有办法前去地图。", Do("click 泥窝", "click 跳进"));
    }

    [Fact]
    public void FourBloodPillarsWeakenTheWaterSpirit()
    {
        P.currenthp = 5000;
        string s = Walk("田间小路 山间小道 溪畔") + Do("click 水旋涡", "click 查看", "click 跳入", "click 血水祭坛");
        Assert.Contains("青河溪里的诡异水旋涡", s);
        for (int i = 0; i < 4; i++) s += Do("click 血水神柱", "click 击碎");
        Assert.Contains("你打破了第4根柱子。", s);
        Assert.Contains("失去了血水神柱的支撑，青溪水灵的力量被削弱了。", s);
        // Each of the four pillars costs 100 to 399 HP, so from 5000 the result lies between 3404
        // and 4600.
        Assert.InRange(P.currenthp, 5000 - 4 * 399, 5000 - 4 * 100);
        // With all four pillars broken, the water spirit is left at 1000 HP.
        Assert.Equal(1000, GameObject.Find("青溪水灵").GetComponent<CharacterUI>().currenthp);
    }

    [Fact]
    public void TheVineNeedsAgilityAndTheSecondStatueWakesTheBoss()
    {
        MissionData.Instance.missiondic["iskilldog"] = 1;
        Walk(Village + " 集市 杂货铺 客栈 探险小屋 演武场 丹青阁 学堂 猎户小屋 大榆树 村北小道 荒野小径 妖树林");
        Do("click 青色藤蔓", "click 抓住");
        Walk("藤蔓中段 藤蔓枝丫");
        Assert.Contains("你的身法太低了，没有办法滑过去。", Do("click 长藤", "click 滑动"));
        // Raising agility to 100 is enough to slide along the vine after the first attempt is
        // refused.
        P.basicLingdong = 100;
        Assert.Contains("你来到了妖树树冠。", Do("wait 0.1", "click 滑动"));
        // Breaking the second statue prints the message; the boss then appears on the tile named
        // by map entry 4.
        Assert.Contains("你打碎了又一个妖树雕像", Do("click 妖树灵像", "click 打破", "click 妖树灵像", "click 打破"));
        Assert.Contains("枯藤老妖", Walk(Dataformap.Instance.maplist[4].name) + Do("show 场景物体模块"));
    }

    [Fact]
    public void TheRatStatueGivesThriceAndTheRatHoleJumps()
    {
        MissionData.Instance.missiondic["isdefeatgra"] = 1;
        Walk(Village + " 铁匠铺 肉铺 牛宅 南村小路 荒田 矿路 废矿小道 矿场入口 乱石岗");
        Do("click 噬金鼠洞", "click 钻入");
        Walk("鼠道 鼠王窝");
        string s = Do("click 大风起兮的雕像", "click 施舍", "click 施舍", "click 施舍", "click 施舍");
        // Splitting on the message and taking one from the number of parts counts how often it
        // appears; only three gifts take effect and the fourth is refused.
        Assert.Equal(3, s.Split("大风起兮嘿嘿一笑。").Length - 1);
        Assert.Contains("这个雕像已经不能起作用了。", s);
        // After the three gifts, the player has exactly 47 coins.
        Assert.Equal(47, P.CoinAmount);
        // Going through the rat hole lands on one of three tiles, chosen at random.
        Assert.Matches("你来到了(噬金鼠洞口|鼠道|鼠王窝)。", Walk("鼠道") + Do("click 鼠洞", "click 钻"));
    }

    [Fact]
    public void TheTeleportCirclesGoToTheVoidAndBack()
    {
        Walk(Village);
        string s = Do("click 传送法阵", "click 传送", "wait 0.1");
        Assert.Contains("你来到了虚空灵台。", s);
        Assert.Contains("你来到了虚空界。", s);
        Assert.Contains("这是一片无法穿越的虚空裂隙", Walk("虚空裂隙"));
        Assert.Contains("你来到了村口。", Do("click 传送法阵", "click 传送"));
    }

    [Fact]
    public void APurseAndABoxOpenOnce()
    {
        MissionData.Instance.missiondic["iskillnigui"] = 1;
        string s = Walk("烂泥塘 隐蔽山沟") + Do("click 钱袋", "click 打开");
        // The amount is read from the log, so the coin total can be checked as the new game's 50
        // plus that amount.
        int coins = int.Parse(System.Text.RegularExpressions.Regex.Match(s, @"你得到了(\d+)的碎灵石。").Groups[1].Value);
        Assert.Equal(50 + coins, P.CoinAmount);
        Assert.Contains("这里已经打开过了。", Do("click 打开"));
        MissionData.Instance.missiondic["iskilldog"] = 1;
        Walk("烂泥塘 荒僻野地 " + Village + " 集市 杂货铺 客栈 探险小屋 演武场 丹青阁 学堂 猎户小屋 大榆树");
        s = Do("click 箱子", "click 搜寻");
        // The box gives either loot or nothing, so both outcomes are accepted.
        Assert.Matches("你得到了|这个箱子空空如也，啥也没有。", s);
        Assert.Contains("这里已经打开过了。", Do("click 搜寻"));
    }

    [Fact]
    public void TheMineFoundFromTheVillageIsShownAgainAfterALoad()
    {
        string s = "";
        for (int i = 0; i < 100 && !s.Contains("你发现了废弃矿场！"); i++)
        {
            // Each call is one chance to find the mine. The loop stops once the log reports the
            // find, or after 100 tries, and the short wait lets the message reach the log.
            Award.Instance.awardnewmap("云外村");
            s += Do("wait 0.02");
        }
        Do("click 存档");
        Restart();
        Do("click 读档");
        // The found mine must still be on the big map after a save and a load in a new run.
        Assert.Contains("废弃矿场", Do("show 大地图"));
    }

    [Fact]
    public void GatheringYieldsSeedsAndHuntingMaterials()
    {
        // True when any occupied bag slot holds an item of the given type.
        bool Holds(Item.ItemType type) => Knapsack.Instance.slotList.Any(slot => slot.transform.childCount > 0 && slot.GetItemType() == type);
        for (int i = 0; i < 5000 && !Holds(Item.ItemType.Seed); i++) Operation.Instance.getherb();
        Assert.True(Holds(Item.ItemType.Seed));
        // Remembers how long the log is now, so the check below looks only at text written by
        // hunting.
        int seen = clickmanager.Instance.Whathappenshow.text.Length;
        for (int i = 0; i < 5000 && !Holds(Item.ItemType.Material); i++) Operation.Instance.gethunt();
        Assert.True(Holds(Item.ItemType.Material));
        Assert.Contains("你获得了", clickmanager.Instance.Whathappenshow.text.Substring(seen));
    }
}
