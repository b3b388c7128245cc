// Learning skills from books, the skill panel, casting.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the skill panel's learning and casting rules through the same clicks a player makes, and
/// checks both the log and the live objects that sit behind the panels.
/// </summary>
public class SkillTests : Play
{
    // Lets game time pass a tenth of a second at a time until the log shows text.
    string Until(string text, int seconds = 3000)
    {
        string printed = "";
        // Each step adds one 0.1 s wait, so the default of 3000 seconds allows at most 30000
        // steps. The loop stops as soon as the gathered output holds the text. Everything printed
        // is returned either way, so a text that never appears reaches the caller's Contains check
        // and fails there.
        for (int i = 0; i < seconds * 10 && !printed.Contains(text); i++) printed += Do("wait 0.1");
        return printed;
    }

    /// <summary>
    /// Returns the Skill behind the first on-screen skill item with that name, so a test can read
    /// or change the very object the game uses. First throws if no such item is shown, so the skill
    /// must already sit in a slot.
    /// </summary>
    static Skill Learned(string name) => Loop.Objects.Select(g => g.GetComponent<SkilitemUI>()).First(s => s != null && s.Item.Name == name).Item;

    [Fact]
    public void ABookIsComprehendedIntoTheSkillList()
    {
        NewGame();
        Knapsack.Instance.StoreItem(99);
        Assert.Contains("你聚精会神，开始领悟技能。", Do("click 背包", "click 王八心法", "click 领悟"));
        Assert.Contains("你已经领悟了王八心法!", Until("你已经领悟了"));
        Assert.Contains("王八心法", Do("show skilllist"));
        // Comprehension must leave the player idle; a player stuck in the busy state could not
        // walk or act after learning.
        Assert.Equal(Player.zhuantaiputong.idle, Player.Instance.state);
    }

    [Fact]
    public void AKnownSkillIsNotComprehendedAgainWhereverItSits()
    {
        NewGame();
        Knapsack.Instance.StoreItem(99);
        Knapsack.Instance.StoreItem(113);
        // Two skills are learned from the start, so every comprehension below has to be refused
        // because the skill is already known.
        Skillpanel.Instance.StoreSkill(1);
        Skillpanel.Instance.StoreSkill(16);
        Assert.Contains("你已经掌握了这门功法了。", Do("click 背包", "click 王八心法", "click 领悟"));
        // Equips the learned skill, so the next refusal is checked for a skill that has left the
        // plain list.
        Do("click 王八心法#2", "click 运功");
        Assert.Contains("你已经掌握了这门功法了。", Do("click 王八心法", "click 领悟"));
        Assert.Contains("你已经掌握了这门功法了。", Do("click 采矿术", "click 领悟"));
        Assert.Equal(Player.zhuantaiputong.idle, Player.Instance.state);
    }

    [Fact]
    public void AnEquippedXinfaBringsItsCastButtonAndBreathingUntilPutAway()
    {
        NewGame();
        Skillpanel.Instance.StoreSkill(1);
        string tip = Do("click 王八心法", "show tooltippositionskill");
        Assert.Contains("龟息术", tip);
        Assert.Contains("运功", tip);
        Assert.Contains("遗忘", tip);
        Do("click 运功");
        Assert.Contains("王八心法", Do("show allskill"));
        Assert.Contains("龟息术", Do("show 技能模块"));
        // Equality rather than Contains: the equipped art must offer exactly these three actions
        // in this order.
        Assert.Equal("停止\n吐纳\n疗伤\n", Do("show 可用操作模块"));
        tip = Do("click 王八心法", "show tooltippositionskill");
        Assert.Contains("收功", tip);
        Assert.Contains("修炼", tip);
        // Breakthrough is offered only at a bottleneck, which a freshly equipped art has not
        // reached.
        Assert.DoesNotContain("突破", tip);
        Do("click 收功");
        Assert.DoesNotContain("龟息术", Do("show 技能模块"));
        Assert.DoesNotContain("吐纳", Do("show 可用操作模块"));
        Assert.Contains("王八心法", Do("show skilllist"));
        Do("click 王八心法", "click 遗忘");
        Assert.DoesNotContain("王八心法", Do("show SkillPanel"));
    }

    [Fact]
    public void ASkillPutAwayForAnotherKeepsALearnedSlotWhenTheListIsFull()
    {
        NewGame();
        Skillpanel.Instance.StoreSkill(2);
        Do("click 王八拳", "click 运功");
        Skillpanel.Instance.StoreSkill(5);
        // Fills every common slot with another skill, so the list has no free room when the first
        // skill is swapped out.
        foreach (SKillSlot slot in Skillpanel.Instance.commonskilllotlist) slot.Storeskillitem(InventoryManager.Instance.GetskillById(1));
        Do("click 破石拳", "click 运功");
        Assert.Contains("破石拳", Do("show allskill"));
        // The swapped-out skill must still be listed somewhere even though the common list was
        // full.
        Assert.Contains("王八拳", Do("show skilllist"));
        Assert.Contains("破石一击", Do("show 技能模块"));
        Assert.DoesNotContain("王八乱打", Do("show 技能模块"));
    }

    [Fact]
    public void TrainingFillsLayersUpToABottleneckThatABreakthroughOpens()
    {
        NewGame();
        Skillpanel.Instance.StoreSkill(1);
        // Training turns stored spirit energy into proficiency, so it needs a stock to draw on.
        Player.Instance.lingyuan = 1000;
        Do("click 王八心法", "click 运功");
        Skill skill = Learned("王八心法");
        Assert.Contains("你开始修炼功法了。", Do("click 王八心法", "click 修炼"));
        Assert.Contains("点实战历练转化为功法熟练度。", Until("转化为功法熟练度"));
        Assert.True(skill.CurrentExp > 0);
        // Sets the layer and experience by hand to push the skill straight to a bottleneck instead
        // of training for a long time.
        skill.Currentcengshu = 2;
        skill.CurrentExp = 200;
        Assert.Contains("王八心法已经到达了修炼瓶颈，请先突破瓶颈！", Until("请先突破瓶颈"));
        Assert.Contains("3层", Do("show allskill"));
        Assert.Equal(Player.zhuantaiputong.idle, Player.Instance.state);
        Assert.Contains("突破", Do("click 王八心法", "show tooltippositionskill"));
        Do("click 突破");
        Assert.Contains("终于突破了王八心法的瓶颈", Until("终于突破了"));
        // The breakthrough moves the layer from the 2 set above to 4 and clears the bottleneck
        // flag.
        Assert.Equal(4, skill.Currentcengshu);
        Assert.False(skill.isatpingjing);
    }

    [Fact]
    public void ACastInAFightSpendsInnerForceHitsTheFoeAndCoolsDown()
    {
        NewGame();
        Skillpanel.Instance.StoreSkill(2);
        // Picking the foe without starting the attack lets no damage through, even after 8
        // seconds.
        Assert.DoesNotContain("对泥鬼造成了", Do("click 王八拳", "click 运功", "click 烂泥塘", "click 泥鬼", "click 王八乱打", "wait 8"));
        Player.Instance.currentneiyuan = 100;
        Do("click 攻击");
        CharacterUI ghost = GameObject.Find("泥鬼").GetComponent<CharacterUI>();
        Assert.Contains("你一招乱拳防不胜防,对泥鬼造成了", Do("click 王八乱打"));
        // Traced cost: inner force goes from 100 to 70, so this cast costs 30.
        Assert.Equal(70, Player.Instance.currentneiyuan);
        Assert.True(ghost.currenthp < ghost.uimaxhp);
        // A second cast at once prints nothing and spends nothing while the skill cools down.
        Assert.Equal("", Do("click 王八乱打"));
        Assert.Equal(70, Player.Instance.currentneiyuan);
        // 29 is one below the cost of 30, so after the 8 s cooldown the cast is refused and no
        // force is spent.
        Player.Instance.currentneiyuan = 29;
        string refused = Do("wait 8", "click 王八乱打");
        Assert.Contains("你的内元不够释放技能！", refused);
        Assert.DoesNotContain("乱拳", refused);
        Assert.Equal(29, Player.Instance.currentneiyuan);
    }

    [Fact]
    public void AHealingCastMendsTheCaster()
    {
        NewGame();
        Skillpanel.Instance.StoreSkill(1);
        Player.Instance.currenthp = 100;
        Assert.Contains("精神一震，恢复", Do("click 王八心法", "click 运功", "click 龟息术"));
        Assert.True(Player.Instance.currenthp > 100);
        // The healing cast leaves inner force at exactly 90.
        Assert.Equal(90, Player.Instance.currentneiyuan);
    }

    [Fact]
    public void ASureStrikeLandsWhereEveryComboBlowIsDodged()
    {
        NewGame();
        Skillpanel.Instance.StoreSkill(2);
        Skillpanel.Instance.StoreSkill(9);
        // With zero perception every blow of the combo misses, which sets the stage for the sure
        // strike still landing.
        Player.Instance.basicDongcha = 0;
        Do("click 王八拳", "click 运功", "click 天刀诀", "click 运功", "click 烂泥塘", "click 泥鬼", "click 攻击");
        string combo = Do("click 王八乱打");
        Assert.Contains("你根本摸不到泥鬼的身形！", combo);
        Assert.DoesNotContain("对泥鬼造成了", combo);
        Assert.Contains("你这一刀霸气无比,对泥鬼造成了", Do("click 天刀斩"));
    }
}
