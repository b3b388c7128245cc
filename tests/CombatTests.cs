// Touching characters, fights, near death, escape, spars, corpses, errands, respawn.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CombatTests : Play
{
    /// <summary>
    /// Clicks that lead, one place per step, from where NewGame leaves the player to the mine
    /// entrance; two tests below walk them before their own last steps.
    /// </summary>
    static readonly string[] ToMine = { "click 田间小路", "click 山间小道", "click 石板桥", "click 村口", "click 铁匠铺", "click 肉铺",
        "click 牛宅", "click 南村小路", "click 荒田", "click 矿路", "click 废矿小道", "click 矿场入口" };

    // Lets game time pass a frame at a time until the log shows text.
    string Until(string text, int seconds = 300)
    {
        // Collects everything printed, not only the last step's output, so the text is found even
        // when it came in an earlier step or was split across two steps.
        string printed = "";
        // Each step is 0.02 s of game time, so seconds * 50 steps cover the limit, e.g. 15000
        // steps for the default 300 s; if the text never appears the loop stops there and the
        // caller's assertion fails on what was gathered.
        for (int i = 0; i < seconds * 50 && !printed.Contains(text); i++) printed += Do("wait 0.02");
        return printed;
    }

    /// <summary>
    /// Counts only objects active in the hierarchy under either of the two names, so the refill
    /// test sees how many mud monsters stand in the scene at once.
    /// </summary>
    static GameObject[] MudMonsters() => Loop.Objects.Where(g => g.activeInHierarchy && (g.name == "黄泥怪" || g.name == "绿泥妖")).ToArray();

    [Fact]
    public void TouchingACharacterOffersItsButtons()
    {
        NewGame();
        Assert.Contains("你盯着泥鬼看。", Do("click 烂泥塘", "click 泥鬼"));
        // For a monster the panel offers attack; the same panel for the granny further down offers
        // spar and ask instead, one button per line.
        Assert.Equal("查看\n攻击\n互动\n", Do("show 场景物体操作模块"));
        string look = Do("click 查看");
        Assert.Contains("境界:", look);
        Assert.Contains("物品掉落：", look);
        Assert.Contains("泥鬼:咕噜咕噜", Do("click 互动"));
        Do("click 荒僻野地", "click 破茅屋", "click 婆婆");
        Assert.Equal("查看\n切磋\n互动\n询问\n", Do("show 场景物体操作模块"));
    }

    [Fact]
    public void AFightEndsWithTheMonsterDeadItsCorpseAndItsGateOpen()
    {
        NewGame();
        // Stats are pinned so the fight goes the same way each run; the asserts then need both
        // sides to land damage and the player to end below full hp but alive.
        Player.Instance.currenthp = Player.Instance.maxhp = 1000;
        Player.Instance.basicQili = 25;
        Player.Instance.basicHuti = 0;
        Assert.Contains("你朝泥鬼发动袭击，泥鬼大怒，朝你攻杀过来！", Do("click 烂泥塘", "click 泥鬼", "click 攻击"));
        // Until returns the whole fight log up to the death line, so the damage lines before it
        // can be matched too.
        string fight = Until("死亡了");
        Assert.Matches("你.+对泥鬼造成了\\d+伤害。", fight);
        Assert.Matches("泥鬼.+对你造成了\\d+伤害。", fight);
        Assert.Contains("泥鬼吐了一口鲜血，死亡了。", fight);
        Assert.Matches("你得到了\\d+的实战历练。", fight);
        Assert.True(Player.Instance.currenthp < 1000);
        // After the kill the player is back to idle, the corpse stands in the scene and the
        // ghost's gate lets the player through.
        Assert.Equal(Player.zhuantaiputong.idle, Player.Instance.state);
        Assert.Contains("泥鬼的尸体", Do("show 场景物体模块"));
        Assert.Contains("你来到了隐蔽山沟。", Do("click 隐蔽山沟"));
    }

    [Fact]
    public void AtNoHpThePlayerLiesNearDeathUntilTheVoidSoulRevivesHim()
    {
        NewGame();
        // With 1 hp the ghost's hits leave the player near death rather than ending the game.
        Player.Instance.currenthp = 1;
        Player.Instance.basicHuti = 0;
        Do("click 烂泥塘", "click 泥鬼", "click 攻击");
        Assert.Contains("陷入了濒死之中", Until("濒死"));
        Assert.Contains("<濒死>", Do("show 状态"));
        // Ten seconds in near death bring no damage lines, so the ghost stops attacking a
        // near-death player.
        Assert.DoesNotContain("对你造成了", Do("wait 10"));
        Do("click 荒僻野地", "click 田间小路", "click 山间小道", "click 石板桥", "click 村口", "click 传送法阵", "click 传送");
        Assert.Contains("你从濒死状态恢复过来。", Do("click 虚空灵魂", "click 复苏"));
        Assert.DoesNotContain("<濒死>", Do("show 状态"));
        // A second revive, once the player is no longer near death, is turned away.
        Assert.Contains("没事别来烦我", Do("click 复苏"));
    }

    [Fact]
    public void OnlyALuckyDashWithAShenfaGetsThePlayerOutOfAFight()
    {
        NewGame();
        // Skill 7 is stored and switched on through its button before any fight, as the dash needs
        // a running shenfa.
        Skillpanel.Instance.StoreSkill(7);
        Do("click 窜云步", "click 运功");
        // Outside a fight the flee button only asks where to go, and inside one plain walking away
        // is refused.
        Assert.Contains("你想要往哪里逃呀", Do("click 逃跑"));
        Do("click 烂泥塘", "click 泥鬼", "click 攻击");
        Assert.Contains("你没有办法离开，你正在战斗。", Do("click 荒僻野地"));
        string run = "";
        // The dash succeeds only by chance, so it is tried up to 50 times; if no try succeeds, the
        // asserts below fail.
        for (int i = 0; i < 50 && !run.Contains("找到一个空挡逃跑"); i++) run = Do("click 逃跑");
        // Even after a successful dash, clicking 破茅屋 moves nowhere, while 荒僻野地 then does, and the
        // five seconds after bring no hits.
        Assert.DoesNotContain("你来到了", Do("click 破茅屋"));
        string away = Do("click 荒僻野地", "wait 5");
        Assert.Contains("你来到了荒僻野地。", away);
        Assert.Contains("你逃离了泥鬼的纠缠。", away);
        Assert.DoesNotContain("对你造成了", away);
        Assert.Equal(Player.zhuantaiputong.idle, Player.Instance.state);
    }

    [Fact]
    public void ASparEndsWithTheNpcStandingAtAFifthOfItsHp()
    {
        NewGame();
        Assert.Contains("请赐教", Do("click 破茅屋", "click 婆婆", "click 切磋"));
        // A second spar click while one is running is refused.
        Assert.Contains("你正在忙别的事情，没有办法开始。", Do("click 切磋"));
        Assert.Contains("婆婆后退数步，面色铁青，拱手道：“果然英雄出少年！”", Until("果然英雄出少年"));
        CharacterUI granny = GameObject.Find("婆婆").GetComponent<CharacterUI>();
        // The granny stops with hp between 0 and a fifth of uimaxhp, e.g. 0 to 40 for a uimaxhp of
        // 200, and neither side keeps attacking.
        Assert.InRange(granny.currenthp, 0, granny.uimaxhp / 5);
        Assert.False(Player.Instance.attacking || granny.attacking);
        Assert.DoesNotContain("对婆婆造成了", Do("wait 10"));
        // Roles are swapped: the granny is healed to full and the player starts just above a fifth
        // of maxhp with basicHuti 0, so this time the player yields.
        granny.currenthp = granny.uimaxhp;
        Player.Instance.currenthp = Player.Instance.maxhp / 5 + 1;
        Player.Instance.basicHuti = 0;
        // The click's own output is joined to Until's, since the yield line may already come in
        // the click's step.
        Assert.Contains("你后退数步，气息紊乱，拱手道：“婆婆技高一筹，在下甘拜下风！”", Do("click 切磋") + Until("甘拜下风"));
        // The player keeps at least 1 hp, falls into no near death, and the spar state is cleared
        // on both sides.
        Assert.InRange(Player.Instance.currenthp, 1, Player.Instance.maxhp / 5);
        Assert.False(Player.Instance.iscompeting || granny.iscompeting || Player.Instance.idlelist.Contains("<濒死>"));
        Assert.DoesNotContain("对你造成了", Do("wait 10"));
    }

    [Fact]
    public void AMonstersStatusesAndRecoveryWorkOnItsOwnStats()
    {
        NewGame();
        Do("click 烂泥塘", "click 泥鬼");
        CharacterUI ghost = GameObject.Find("泥鬼").GetComponent<CharacterUI>();
        float speed = ghost.attackspeed;
        // Adding the stun to the ghost's own list sets its attackspeed to 1000 within one 0.02 s
        // frame, and removing it restores the speed read before.
        ghost.idlelist.Add("<昏迷>");
        Do("wait 0.02");
        Assert.Equal(1000, ghost.attackspeed);
        ghost.idlelist.Remove("<昏迷>");
        Do("wait 0.02");
        Assert.Equal(speed, ghost.attackspeed);
        // With basicLingdong 1000 against the ghost's uilingdong 0, reset each round along with
        // its statuses and the player's neiyuan of 100, the skill must stun on all ten tries.
        Player.Instance.basicLingdong = 1000;
        for (int i = 0; i < 10; i++)
        {
            ghost.idlelist.Clear();
            ghost.uilingdong = 0;
            Player.Instance.currentneiyuan = 100;
            Skillmanager.Instance.skillallforplayer("破石一击");
            Assert.Contains("<昏迷>", ghost.idlelist);
        }
        // The monster casting the recovery skill refills its own mp to 20% of uimaxmp, e.g.
        // (int)(57 * 0.2f) = 11, while the player's neiyuan of 10 is left as it was.
        ghost.currentmp = 0;
        Player.Instance.currentneiyuan = 10;
        Skillmanager.Instance.skillallformonster("一气归元", ghost);
        Assert.Equal((int)(ghost.uimaxmp * 0.2f), ghost.currentmp);
        Assert.Equal(10, Player.Instance.currentneiyuan);
    }

    [Fact]
    public void ACorpseIsSearchedOnceAndCrumblesAfterThirtySeconds()
    {
        NewGame();
        // Strong stats let the player win, and the drop lists are narrowed to one id each so the
        // search draws from a known pool.
        Player.Instance.basicQili = 200;
        Player.Instance.basicfuyun = 100;
        AI ghost = InventoryManager.Instance.GetaiByname("泥鬼");
        ghost.BootyItemId = new[] { 17 };
        ghost.BootyMaterialId = new[] { 12 };
        Do("click 烂泥塘", "click 泥鬼", "click 攻击");
        Until("死亡了");
        // The regex captures the dropped item's name, which must then be found in the knapsack.
        Match loot = Regex.Match(Do("click 泥鬼的尸体", "click 搜查"), "你搜查了泥鬼的尸体,掉落了看起来像是(.+)的东西，你把它装入了行囊里。");
        Assert.True(loot.Success);
        Assert.True(Knapsack.Instance.returnifeuqiment(loot.Groups[1].Value));
        // A second search is refused; Until then waits for the corpse to crumble and leave the
        // scene list.
        Assert.Contains("这里你已经搜刮过了。", Do("click 搜查"));
        Assert.Contains("泥鬼的尸体消失在天地间，化为一捧尘土...", Until("尸体消失"));
        Assert.DoesNotContain("泥鬼的尸体", Do("show 场景物体模块"));
    }

    [Fact]
    public void GrannyGivesTravelMoneyOnce()
    {
        NewGame();
        int coins = Player.Instance.CoinAmount;
        Assert.Contains("碎灵石，一脸茫然。", Do("click 破茅屋", "click 婆婆", "click 询问"));
        // The first ask pays 60 to 119 coins; the second allows a rise of at most 3, so a second
        // gift of 60 or more would fail it.
        Assert.InRange(Player.Instance.CoinAmount - coins, 60, 119);
        coins = Player.Instance.CoinAmount;
        Assert.DoesNotContain("碎灵石", Do("click 询问"));
        Assert.InRange(Player.Instance.CoinAmount - coins, 0, 3);
    }

    [Fact]
    public void TheSmithTakesBackHisHammerAndTheButcherTradesDogMeat()
    {
        NewGame();
        Do("click 田间小路", "click 山间小道", "click 石板桥", "click 村口", "click 铁匠铺");
        Assert.Contains("不知道谁能帮我找到", Do("click 金大锤", "click 询问"));
        // Items 31 and 134 go into the bag before asking again, which turns the smith's request
        // into leave to use the inner yard.
        Knapsack.Instance.StoreItem(31);
        Knapsack.Instance.StoreItem(134);
        Assert.Contains("后院的破熔炉你可以随便用了", Do("click 询问"));
        Assert.Contains("你来到了铁匠内院。", Do("click 铁匠内院"));
        Do("click 铁匠铺", "click 肉铺");
        // The butcher hands over the page, and 狗肉 is no longer in the bag afterwards.
        Assert.Contains("给你一份杀猪刀法残页", Do("click 屠三", "click 询问"));
        Assert.True(Knapsack.Instance.returnifeuqiment("杀猪刀法残页"));
        Assert.False(Knapsack.Instance.returnifeuqiment("狗肉"));
    }

    [Fact]
    public void TheNamelessBonesYieldTheirTreasureOnce()
    {
        NewGame();
        // The mission flag is set to 1 up front rather than earned in play.
        MissionData.Instance.missiondic["isdefeatgra"] = 1;
        Do(ToMine);
        Do("click 矿坑", "click 矿工棚");
        // The first search yields 王八心法 and 混沌灵气; the second finds only bones.
        Assert.Contains("你找到一本王八心法。", Do("click 无名尸骨", "click 搜寻"));
        Assert.True(Knapsack.Instance.returnifeuqiment("混沌灵气"));
        Assert.True(Knapsack.Instance.returnifeuqiment("王八心法"));
        Assert.Contains("这不过剩余一堆枯骨", Do("click 搜寻"));
    }

    [Fact]
    public void TheDoctorTrappedInTheMudCaveIsRescuedOnce()
    {
        NewGame();
        // Item 79 is stored and the boots 泥地靴 are equipped from the bag before the walk into the
        // mud cave.
        Knapsack.Instance.StoreItem(79);
        Do("click 背包", "click 泥地靴", "click 装备", "click 烂泥塘", "click 黄泥池", "click 黄泥洞", "click 钻入", "click 泥洞深处");
        // Asking frees the doctor: he leaves the scene and isfinddocter becomes 1; asking again
        // only gets thanks.
        Assert.Contains("赤脚大夫一溜烟似的跑了。", Do("click 赤脚大夫", "click 询问"));
        Assert.DoesNotContain("赤脚大夫", Do("show 场景物体模块"));
        Assert.Equal(1, MissionData.Instance.missiondic["isfinddocter"]);
        Assert.Contains("幸好有你救了我", Do("click 询问"));
    }

    [Fact]
    public void TheStatueGrantsThreeGiftsForACoinEach()
    {
        NewGame();
        Do(ToMine);
        Do("click 乱石岗", "click 噬金鼠洞", "click 钻入", "click 鼠道", "click 鼠王窝", "click 大风起兮的雕像");
        int coins = Player.Instance.CoinAmount;
        // Three alms each raise some stat by a number and cost exactly one coin each; a fourth is
        // refused.
        string gifts = Do("click 施舍", "click 施舍", "click 施舍");
        Assert.Equal(3, Regex.Matches(gifts, "你的.+增加了\\d+。").Count);
        Assert.Equal(coins - 3, Player.Instance.CoinAmount);
        Assert.Contains("这个雕像已经不能起作用了。", Do("click 施舍"));
    }

    [Fact]
    public void TheMudDitchRefillsOneMonsterEveryFiveSecondsUpToTwo()
    {
        NewGame();
        // High basicQili and basicHuti keep the player alive through the fight below.
        Player.Instance.basicQili = 1000;
        Player.Instance.basicHuti = 10000;
        // One monster stands at 5.5 s and two at 10.5 s.
        Do("wait 5.5");
        Assert.Single(MudMonsters());
        Do("wait 5");
        Assert.Equal(2, MudMonsters().Length);
        GameObject prey = MudMonsters()[0];
        // Twenty more seconds leave the count at two, and starting the fight keeps it there.
        Do("wait 20", "click " + prey.transform.parent.name, "click " + prey.name, "click 攻击");
        Assert.Equal(2, MudMonsters().Length);
        Until("死亡了");
        Until("尸体消失");
        // Once the corpse is gone one monster is left; 4.5 s later still one, and after 1 s more
        // two again, so the refill comes between 4.5 and 5.5 s after Until sees the corpse vanish.
        Assert.Single(MudMonsters());
        Do("wait 4.5");
        Assert.Single(MudMonsters());
        Do("wait 1");
        Assert.Equal(2, MudMonsters().Length);
    }
}
