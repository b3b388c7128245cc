/*
 * Walks the player from the start to the village's shops, chest, pill furnace, smithy, refinery
 * table, field and root panel, and checks coins, stacks and messages after each action. Walk
 * always begins with the same four clicks to the village gate. Tests that need a later stage set a
 * MissionData flag directly instead of playing through it. Goods go straight into the bag or chest
 * by id before the walk, and the results are read from each panel's printed text.
 */
using System.Text.RegularExpressions;
using Xunit;

public class PanelTests : Play
{
    // From the start to the village gate, then on along these tiles.
    void Walk(params string[] tiles)
    {
        // This fixed four-step route ends at the village gate, where each test's own tiles begin.
        Do("click 田间小路", "click 山间小道", "click 石板桥", "click 村口");
        foreach (string tile in tiles) Do("click " + tile);
    }

    [Fact]
    public void ShopSellsItsGoodsAndBuysFromTheBag()
    {
        NewGame();
        Walk("集市", "杂货铺");
        Player.Instance.CoinAmount = 100;
        string goods = Do("click 王大娘", "click 交易", "show AllvenderSlot");
        foreach (string good in new[] { "干粮", "鹤嘴锄", "后院钥匙", "青茅草" }) Assert.Contains(good, goods);
        Do("click 干粮", "click 购买");
        // Buying one 干粮 costs 5 (100 to 95), and selling it back returns 2 (95 to 97).
        Assert.Equal(95, Player.Instance.CoinAmount);
        Assert.Contains("干粮", Do("show Allbagpart"));
        Do("click 干粮", "click 卖出");
        Assert.Equal(97, Player.Instance.CoinAmount);
        Assert.DoesNotContain("干粮", Do("show Allbagpart"));
    }

    [Fact]
    public void ShopKeepsTheCoinsWhenTheyAreTooFew()
    {
        NewGame();
        Walk("集市", "杂货铺");
        Player.Instance.CoinAmount = 30;
        // The purchase is refused and the 30 coins stay untouched.
        Assert.Contains("提示：你的钱不够。", Do("click 王大娘", "click 交易", "click 鹤嘴锄", "click 购买"));
        Assert.Equal(30, Player.Instance.CoinAmount);
    }

    [Fact]
    public void ShopIsRestockedEachTimeItOpens()
    {
        NewGame();
        Walk("集市");
        Assert.Contains("破木匣", Do("click 宝盒商人", "click 交易", "show AllvenderSlot"));
        // The first 交易 click closes 宝盒商人's shop. 李大力's shop is then opened, closed and opened
        // again, so the listing read is from its second opening.
        string goods = Do("click 交易", "click 李大力", "click 交易", "click 交易", "click 交易", "show AllvenderSlot");
        Assert.DoesNotContain("破木匣", goods);
        // A single 铁矿石 shows that reopening replaces the stock rather than adding to it.
        Assert.Single(Regex.Matches(goods, "铁矿石"));
    }

    [Fact]
    public void ChestStoresOntoItsStackAndGivesBack()
    {
        NewGame();
        Knapsack.Instance.StoreItem(17);
        // A new game's chest already holds one 干粮, so storing the bag's one makes a stack of 2 and
        // empties the bag of it.
        Do("click 破茅屋", "click 破箱子", "click 打开", "click 干粮", "click 储存");
        Assert.Contains("干粮\n2", Do("show chestmodel"));
        Assert.DoesNotContain("干粮", Do("show Allbagpart"));
        Do("click 干粮", "click 取回");
        // Taking it back moves the whole stack of 2.
        Assert.Contains("干粮\n2", Do("show Allbagpart"));
        Assert.DoesNotContain("干粮", Do("show chestmodel"));
    }

    [Fact]
    public void ChestKeepsWhatAFullBagCannotTake()
    {
        NewGame();
        while (Knapsack.Instance.FindEmptySlot() != null) Knapsack.Instance.StoreItem(34);
        Do("click 破茅屋", "click 破箱子", "click 打开", "click 干粮", "click 取回");
        // With the bag full, the chest keeps the 干粮 it already held.
        Assert.Contains("干粮", Do("show chestmodel"));
        Assert.DoesNotContain("干粮", Do("show Allbagpart"));
    }

    [Fact]
    public void TakingBackKeepsKindsWithTheSameIdApart()
    {
        NewGame();
        // Id 45 names both a material (青茅草) and an item (青茅戒指). The chest gets one of each, and
        // the bag holds one herb.
        Knapsack.Instance.StoreMaterial(45);
        Chest.Instance.StoreItem(45);
        Chest.Instance.StoreItem(InventoryManager.Instance.GetMaterialById(45));
        Do("click 破茅屋", "click 破箱子", "click 打开", "click 青茅戒指", "click 取回");
        string bag = Do("show Allbagpart");
        Assert.Contains("青茅戒指", bag);
        // A count of 1 shows that the chest's herb was not taken back along with the ring.
        Assert.Contains("青茅草\n1", bag);
    }

    [Fact]
    public void PillFurnaceMakesAPillFromOneOfEachHerb()
    {
        NewGame();
        MissionData.Instance.missiondic["isfinddocter"] = 1;
        // Two 青茅草 and one each of ids 51 and 52 go into the bag.
        foreach (int id in new[] { 45, 45, 51, 52 }) Knapsack.Instance.StoreMaterial(id);
        Walk("集市", "杂货铺", "客栈", "药师铺子", "老旧的丹炉");
        Do("click 打开", "click 青茅草", "click 入炉", "click 鱼腥草", "click 入炉", "click 车前草", "click 入炉", "click 炼丹");
        string furnace = Do("show liandanmodel");
        Assert.Contains("接命丹\n1", furnace);
        // 入炉 moved both 青茅草 into the furnace and the recipe used one, so one stays there, while
        // 鱼腥草 is used up.
        Assert.Contains("青茅草\n1", furnace);
        Assert.DoesNotContain("鱼腥草", furnace);
        Do("click 接命丹", "click 取回");
        Assert.Contains("接命丹", Do("show Allbagpart"));
        Assert.DoesNotContain("接命丹", Do("show liandanmodel"));
    }

    [Fact]
    public void PillFurnaceMakesNothingFromAnIncompleteRecipeOrANonHerb()
    {
        NewGame();
        MissionData.Instance.missiondic["isfinddocter"] = 1;
        foreach (int id in new[] { 45, 51, 5 }) Knapsack.Instance.StoreMaterial(id);
        Walk("集市", "杂货铺", "客栈", "药师铺子", "老旧的丹炉");
        // 铁矿石 is refused, so only two herbs are in the furnace and nothing is made; 青茅草 remains
        // unused.
        Do("click 打开", "click 青茅草", "click 入炉", "click 鱼腥草", "click 入炉", "click 铁矿石", "click 入炉", "click 炼丹");
        string furnace = Do("show liandanmodel");
        Assert.DoesNotContain("接命丹", furnace);
        Assert.DoesNotContain("铁矿石", furnace);
        Assert.Contains("青茅草", furnace);
    }

    [Fact]
    public void SmithyForgesARingFromOres()
    {
        NewGame();
        MissionData.Instance.missiondic["isgivehamer"] = 1;
        foreach (int id in new[] { 4, 12, 5 }) Knapsack.Instance.StoreMaterial(id);
        Walk("铁匠铺", "铁匠内院", "破旧的熔炉");
        Do("click 打开", "click 饰品锻造书", "click 熔炼", "click 茅草捆", "click 熔炼", "click 铁矿石", "click 熔炼", "click 锻造");
        string smithy = Do("show duanzaomodel");
        // The three materials are put in one by one and forged into 青茅戒指, which uses up the 铁矿石.
        Assert.Contains("青茅戒指", smithy);
        Assert.DoesNotContain("铁矿石", smithy);
        Do("click 青茅戒指", "click 取回");
        Assert.Contains("青茅戒指", Do("show Allbagpart"));
    }

    [Fact]
    public void SmithyRefusesWhatIsNotOreAndStillTakesOre()
    {
        NewGame();
        MissionData.Instance.missiondic["isgivehamer"] = 1;
        foreach (int id in new[] { 45, 5 }) Knapsack.Instance.StoreMaterial(id);
        Walk("铁匠铺", "铁匠内院", "破旧的熔炉");
        string refused = Do("click 打开", "click 青茅草", "click 熔炼");
        Assert.Contains("这个不能放入熔炉。", refused);
        // The refusal prints twice: once plain and once with the 提示 prefix.
        Assert.Contains("提示：这个不能放入熔炉。", refused);
        Do("click 铁矿石", "click 熔炼");
        string smithy = Do("show duanzaomodel");
        // The refused 青茅草 never enters the furnace, and ore is still accepted after it.
        Assert.DoesNotContain("青茅草", smithy);
        Assert.Contains("铁矿石", smithy);
    }

    [Fact]
    public void RefineryCombinesThreePagesIntoABook()
    {
        NewGame();
        foreach (int id in new[] { 54, 54, 54, 54 }) Knapsack.Instance.StoreMaterial(id);
        Knapsack.Instance.StoreItem(125);
        Walk("集市", "杂货铺", "后院", "合成台");
        Do("click 打开", "click 杀猪刀法残页", "click 放入", "click 合成");
        string table = Do("show hechengmodel");
        // Four pages went in and three were used, so one page is left beside the book.
        Assert.Contains("杀猪刀法残页\n1", table);
        // The trailing newline matches the book's slot label, since the page's name 杀猪刀法残页 also
        // contains 杀猪刀法.
        Assert.Contains("杀猪刀法\n", table);
        Do("click 杀猪刀法", "click 取回");
        Assert.Contains("杀猪刀法", Do("show Allbagpart"));
    }

    [Fact]
    public void RefineryWaitsForEnoughAndRefusesWhatItCannotRefine()
    {
        NewGame();
        foreach (int id in new[] { 54, 54, 6 }) Knapsack.Instance.StoreMaterial(id);
        Knapsack.Instance.StoreItem(125);
        Walk("集市", "杂货铺", "后院", "合成台");
        Do("click 打开", "click 杀猪刀法残页", "click 放入", "click 合成");
        // Two pages are not enough, so nothing is combined and both pages stay.
        Assert.Contains("杀猪刀法残页\n2", Do("show hechengmodel"));
        string refused = Do("click 铜矿石", "click 放入");
        Assert.Contains("这个不能放入合成台。", refused);
        // The two refusal lines use different wording (不能 and 没法).
        Assert.Contains("提示：这个没法放入合成台。", refused);
        Assert.Contains("铜矿石", Do("show Allbagpart"));
    }

    [Fact]
    public void SeedGrowsIntoItsHerbAndIsHarvested()
    {
        NewGame();
        MissionData.Instance.missiondic["iskilllimao"] = 1;
        Knapsack.Instance.StoreSeed(1);
        Walk("集市", "杂货铺", "客栈", "探险小屋", "演武场", "菜圃", "菜地");
        Do("click 种植", "click 青茅草种子", "click 种植#2");
        Assert.Contains("青茅草种子\n生长中", Do("show lintianmodel"));
        // Ten seconds of game time is enough for seed 1 to grow into one 青茅草.
        Do("wait 10");
        Assert.Contains("青茅草\n1", Do("show lintianmodel"));
        Do("click 青茅草", "click 收获");
        Assert.Contains("青茅草", Do("show Allbagpart"));
        Assert.DoesNotContain("青茅草", Do("show lintianmodel"));
    }

    [Fact]
    public void SeedIsPulledAndANonSeedIsNotPlanted()
    {
        NewGame();
        MissionData.Instance.missiondic["iskilllimao"] = 1;
        Knapsack.Instance.StoreSeed(1);
        Knapsack.Instance.StoreMaterial(45);
        Walk("集市", "杂货铺", "客栈", "探险小屋", "演武场", "菜圃", "菜地");
        Do("click 种植", "click 青茅草种子", "click 种植#2");
        Assert.Contains("你丢弃了青茅草种子.", Do("click 青茅草种子", "click 拔除"));
        // A herb is not a seed, so planting it is refused and the field stays empty.
        Assert.Contains("提示：这个没法种植。", Do("click 青茅草", "click 种植#2"));
        Assert.DoesNotContain("青茅草", Do("show lintianmodel"));
    }

    [Fact]
    public void RootIsAbsorbedIntoTheRootPanelAndCounts()
    {
        NewGame();
        int qili = Stat("力道"), huti = Stat("护体");
        Assert.Contains("你开始融合吸收这灵物。", Do("click 背包", "click 一口浊气", "click 吸收"));
        string log = "";
        // Absorbing takes time: 8-second waits repeat, up to 100 times, until the collected log
        // shows 吸收!.
        for (int i = 0; i < 100 && !log.Contains("吸收!"); i++) log += Do("wait 8");
        Assert.Contains("你成功将一口浊气吸收!", log);
        Assert.Contains("一口浊气", Do("show LingenPanel"));
        Assert.DoesNotContain("一口浊气", Do("show Allbagpart"));
        // The absorbed root adds exactly 1 to both 力道 and 护体.
        Assert.Equal(qili + 1, Stat("力道"));
        Assert.Equal(huti + 1, Stat("护体"));
    }

    [Fact]
    public void RootAboveTheRealmIsRefused()
    {
        NewGame();
        Knapsack.Instance.StoreItem(19);
        // 混沌灵气 (id 19) is beyond a new character's realm; the refusal leaves the status idle and
        // the item in the bag.
        Assert.Contains("你的境界不够，没有办法吸收。", Do("click 背包", "click 混沌灵气", "click 吸收"));
        Assert.Contains("状态:<空闲>", Do("show 状态"));
        Assert.Contains("混沌灵气", Do("show Allbagpart"));
    }

    [Fact]
    public void RootsAreRefinedWithSpiritAndTakenOut()
    {
        NewGame();
        // Roots are placed on the panel directly, so no absorption or realm check takes place.
        linggenpanel.Instance.PutOn(InventoryManager.Instance.GetItemById(20));
        linggenpanel.Instance.PutOn(InventoryManager.Instance.GetItemById(19));
        Player.Instance.lingyuan = 1000;
        Player.Instance.basicwudao = 200;
        Do("click 一团仙气");
        int qili = Stat("力道");
        Assert.Contains("你消耗了200点灵气，填入丹田。", Do("click 凝练", "wait 13", "click 停止"));
        Assert.Contains("你消耗了200点灵气，融入灵根。", Do("click 混沌灵气", "click 炼化", "wait 13", "click 停止"));
        // Each 13-second run used 200 points, so two runs take lingyuan from 1000 to 600.
        Assert.Equal(600, Player.Instance.lingyuan);
        Assert.Contains("灵根年份：2", Do("click 混沌灵气", "show tooltippositionlinggen"));
        Assert.True(Stat("力道") >= qili + 2);
        // 摘除 takes the clicked root off the panel and back into the bag.
        Do("click 摘除");
        Assert.Contains("混沌灵气", Do("show Allbagpart"));
    }
}
