/*
 * Drives the bag panel through typed commands to check tooltips, discarding, using potions, pills,
 * chests and books, quick use, equipping, and the character sheet and status lines. Each test
 * starts a new game, stores items directly by id and opens the bag. It then compares the text
 * printed on screen, or the player's fields, with values read beforehand.
 */
using Xunit;

public class ItemTests : Play
{
    // A new game with these items in the bag, and the bag panel open.
    void Bag(params int[] ids)
    {
        NewGame();
        foreach (int id in ids) Knapsack.Instance.StoreItem(id);
        Do("click 背包");
    }

    [Fact]
    public void TooltipShowsTheItemAndTheButtonsOfItsType()
    {
        Bag(140, 127);
        string cloth = Do("click 粗布衣", "show tooltippositionbag");
        // Id 140 shows as 粗布衣: its price line, its +2 护体 and both the discard and equip buttons
        // appear.
        foreach (string part in new[] { "粗布衣", "(装备)", "购买价格：20 出售价格：10", "护体+2", "丢弃", "装备" }) Assert.Contains(part, cloth);
        string potion = Do("click 止血散", "show tooltippositionbag");
        foreach (string part in new[] { "止血散", "(消耗品)", "丢弃", "使用", "快捷" }) Assert.Contains(part, potion);
        // The whole tooltip text is searched, so the equip word must appear nowhere in a
        // consumable's tooltip.
        Assert.DoesNotContain("装备", potion);
        // 一口浊气 was not stored by Bag, so the new game's bag must already hold it.
        Assert.Contains("吸收", Do("click 一口浊气", "show tooltippositionbag"));
    }

    [Fact]
    public void DiscardThrowsAwayTheWholeStack()
    {
        // The three copies of id 17 form one stack, and a single discard removes all of them.
        Bag(17, 17, 17);
        Assert.Contains("你丢弃了干粮.", Do("click 干粮", "click 丢弃"));
        Assert.DoesNotContain("干粮", Do("show Allbagpart"));
    }

    [Fact]
    public void PotionHealsAndOneIsUsed()
    {
        Bag(127, 127);
        Player.Instance.currenthp = 50;
        Assert.Contains("你使用了一颗止血散。", Do("click 止血散", "click 使用"));
        // Hp starts at 50, so the potion must restore between 35 and 49 points.
        Assert.InRange(Player.Instance.currenthp, 85, 99);
        // One of the two potions remains; a slot prints its name, a newline and its count.
        Assert.Contains("止血散\n1", Do("show Allbagpart"));
    }

    [Fact]
    public void PillRaisesAStatChestGivesEquipmentBookOpensItsText()
    {
        Bag(87, 11, 119);
        int qili = Player.Instance.basicQili;
        Assert.Contains("你使用了一颗强力丹。", Do("click 强力丹", "click 使用"));
        Assert.InRange(Player.Instance.basicQili, qili + 5, qili + 10);
        Assert.Contains("你打开了一个破木匣。", Do("click 破木匣", "click 使用"));
        // The chest's contents aren't named, so any occupied slot holding Equipment passes.
        Assert.Contains(Knapsack.Instance.slotList, s => s.transform.childCount > 0 && s.GetItemType() == Item.ItemType.Equipment);
        Assert.DoesNotContain("破木匣", Do("show Allbagpart"));
        Assert.Contains("你打开了丹方手札。", Do("click 丹方手札", "click 使用"));
        Assert.Contains("接命丹：青茅草+鱼腥草+车前草", Do("show 书页"));
        // Unlike the chest, the book stays in the bag after it is opened.
        Assert.Contains("丹方手札", Do("show Allbagpart"));
    }

    [Fact]
    public void QuickButtonUsesTheItemAndASecondPressRemovesIt()
    {
        Bag(127, 127);
        Player.Instance.currenthp = 50;
        Assert.Contains("提示：你把止血散设置为快捷。", Do("click 止血散", "click 快捷"));
        Assert.Contains("止血散", Do("show 技能模块"));
        // Once the quick entry is set, clicking the name uses a potion without pressing 使用.
        Assert.Contains("你使用了一颗止血散。", Do("click 止血散"));
        Assert.True(Player.Instance.currenthp > 50);
        // Pressing 快捷 again, without clicking the item first, removes the entry.
        Assert.Contains("提示：你取消了止血散的快捷。", Do("click 快捷"));
        Assert.DoesNotContain("止血散", Do("show 技能模块"));
    }

    [Fact]
    public void EquippingWearsTheItemRaisesTheSheetAndSwapsTheWornOne()
    {
        Bag(140, 47);
        int huti = Stat("护体"), gedang = Stat("格挡"), zhanli = Stat("战力");
        Do("click 粗布衣", "click 装备");
        Assert.Contains("粗布衣", Do("show StatePanel"));
        Assert.Equal(huti + 2, Stat("护体"));
        Assert.Equal(zhanli + 2, Stat("战力"));
        Do("click 狗皮大衣", "click 装备");
        // Equipping 狗皮大衣 while 粗布衣 is worn swaps the two: 粗布衣 goes back to the bag.
        Assert.Contains("粗布衣", Do("show Allbagpart"));
        Assert.DoesNotContain("狗皮大衣", Do("show Allbagpart"));
        // These totals are measured against the sheet before anything was worn, so 粗布衣's +2 no
        // longer counts once it is swapped out.
        Assert.Equal(huti + 5, Stat("护体"));
        Assert.Equal(gedang + 3, Stat("格挡"));
    }

    [Fact]
    public void SheetHudAndStatusLinesFollowThePlayer()
    {
        NewGame();
        string hud = Do("show 人物信息");
        Assert.Contains("韩立<凡人>", hud);
        Assert.Contains("战力:" + Stat("战力"), hud);
        Assert.Contains("气血:\t\t\t\t200/200", hud);
        Assert.Contains("状态:<空闲>", Do("show 状态"));
        // Tags added to idlelist print after the absorbing tag, giving <吸收中><破防>.
        Player.Instance.idlelist.Add("<破防>");
        Do("click 背包", "click 一口浊气", "click 吸收");
        Assert.Contains("状态:<吸收中><破防>", Do("show 状态"));
        // While the player is absorbing with <破防>, 护体 and 格挡 read 0 and attack speed reads 3.
        Assert.Equal(0, Stat("护体"));
        Assert.Equal(0, Stat("格挡"));
        Assert.Equal(3, Stat("攻击速度"));
        Player.Instance.idlelist.Add("<重伤>");
        // After <重伤> is added, a short wait lets the sheet refresh, and attack speed becomes 10.
        Do("wait 0.02");
        Assert.Equal(10, Stat("攻击速度"));
    }
}
