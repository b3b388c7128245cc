/*
 * A learnable skill item whose stats grow as its level rises. Experience arrives through GetExp or
 * setExp. Update calls Practiseskill, which compares the experience with a threshold of 100 ×
 * 1.15^level. When the threshold is met, it raises the level, resets experience, sets the
 * bottleneck flag on every third level and adds Chengzhang to each positive stat while below the
 * maximum. setExp refuses experience at the maximum or at a bottleneck, and GetToolTipText renders
 * the current state as Unity rich text.
 */
using System;using System.Collections.Generic;using UnityEngine;

/// <summary>
/// 武功
/// </summary>
public class Skill : Item
{
    /// <summary>
    /// 武功类型
    /// 攻击类（拳脚，武器）
    /// 防御类（心法，身法）
    /// 防护类（护体，被动）
    /// 杂技
    /// </summary>
    public int Jingli { get; set; }
    public int Lingdong { get; set; }
    public int Jingzhun { get; set; }
    public int Huti { get; set; }
    public int Gedang { get; set; }
    public int Kuangbao { get; set; }
    public int Hp { get; set; }
    public int Mp { get; set; }
    public enum SkillType
    {
        Quanjiao,
        Wuqi,
        Xinfa,
        Shengfa,
        Fanhu,
        Beidong,
        Zashu
    }
    public SkillType Theskilltype { get; set; }
    public int MAXcengshu { get; set; }
    /// <summary>
    /// Chengzhang is the amount added per level to every stat that is already positive; Hp and Mp
    /// never grow.
    /// </summary>
    public int Chengzhang { get; set; }
    public int CD { get; set; }
    public string ZhaoshiName { get; set; }
    public string Zhaoshides { get; set; }
    public Skill(int id, string name, ItemType type, ItemQuality quality, string des, int capacity, int buyPrice, int sellPrice,
        int jingli,int lingdong,int jingzhun,int huti,int gedang,int kuangbao,SkillType skilltype, int maxcengshu,int chengzhang,int cd,string zhaoshiname,int hp,int mp,string zhaoshides) : base(id, name, type, quality, des, capacity, buyPrice, sellPrice)
    {
        this.Jingli = jingli;
        this.Lingdong = lingdong;
        this.Jingzhun = jingzhun;
        this.Huti = huti;
        this.Gedang = gedang;
        this.Kuangbao = kuangbao;
        this.Theskilltype = skilltype;
        this.MAXcengshu = maxcengshu;
        this.Chengzhang = chengzhang;
        this.CD = cd;
        this.ZhaoshiName = zhaoshiname;
	    this.Hp = hp;
	    this.Mp = mp;
        this.Zhaoshides = zhaoshides;
    }
    /// <summary>
    /// Levels start at 1, so the first threshold is 115.
    /// </summary>
    public int Currentcengshu = 1;

    public int CurrentExp;
    public int NextcengExp;
    /// <summary>
    /// Set by tuposkill; while true, setExp adds no experience.
    /// </summary>
    public bool isatpingjing;
    /// <summary>
    /// 增加属性
    /// </summary>
    public void Addproperty()
    {
        // Each check runs after the level has been raised, so the step that reaches MAXcengshu
        // adds nothing: with a maximum of 5, going from 4 to 5 leaves the stats unchanged. Stats
        // at zero or below stay there.
        if (Jingli > 0 && Currentcengshu < MAXcengshu)
        {
	        this.Jingli += Chengzhang;
        }
        if (Lingdong > 0 && Currentcengshu < MAXcengshu)
        {
	        this.Lingdong += Chengzhang;
        }
        if (Gedang > 0 && Currentcengshu < MAXcengshu)
        {
	        this.Gedang += Chengzhang;
        }
        if (Kuangbao > 0 && Currentcengshu < MAXcengshu)
        {
	        this.Kuangbao += Chengzhang;
        }
        if (Jingzhun > 0 && Currentcengshu < MAXcengshu)
        {
	        this.Jingzhun += Chengzhang;
        }
        if (Huti > 0 && Currentcengshu < MAXcengshu)
        {
	        this.Huti += Chengzhang;
        }
    }
    public void Update()
    {
        // Levels change only when this is called; GetExp alone never raises the level.
        Practiseskill();
    }
    public void leveladd1()
    {
        // Raises the level by one without touching experience or the bottleneck flag.
        Currentcengshu++;
        Addproperty();
    }
    /// <summary>
    /// 练习功法
    /// </summary>
    public void Practiseskill()
    {
        // The int cast truncates: level 1 needs 115, level 2 needs 132 (from 132.25) and level 3
        // needs 152. The threshold is refreshed here, so the tooltip shows 0 until this has run
        // once.
        NextcengExp = (int)(100*Mathf.Pow(1.15f,Currentcengshu));
        // Only one level is gained per call and surplus experience is dropped; for example, 130
        // experience at level 1 gives level 2 with 0 experience.
        if (CurrentExp >= NextcengExp)
        {
            Currentcengshu = Currentcengshu + 1;
            tuposkill();
            CurrentExp = 0;
	        Addproperty();
        }
    }
    /// <summary>
    /// 突破武功
    /// </summary>
    public void tuposkill()
    {
        // Levels divisible by three, such as 3, 6 and 9, set the bottleneck flag; nothing in this
        // class sets it back to false.
        if (Currentcengshu % 3 == 0)
        {
            isatpingjing = true;
        }
    }
    public void GetExp(int exp)
    {
        CurrentExp += exp;
    }
    public void setExp(int number)
    {
        // If the level ever exceeds MAXcengshu without a bottleneck, none of the branches match
        // and the call does nothing.
        if (Currentcengshu < MAXcengshu && !isatpingjing)
        {
            GetExp(number);
            // The player's lingyuan is reduced by basicwudao rather than by number, so the cost
            // does not depend on the experience granted.
            Player.Instance.lingyuan -= Player.Instance.basicwudao;
            clickmanager.Instance.talkfunction("你消耗了"+number+"点实战历练转化为功法熟练度。","yellow");
        }
        else if (Currentcengshu == MAXcengshu && !isatpingjing)
        {
            // Reaching the maximum or a bottleneck also puts the player back to the idle state.
            clickmanager.Instance.talkfunction(this.Name + "已经修炼圆满！");
            Player.Instance.state = Player.zhuantaiputong.idle;
            return;
        }
        else if (isatpingjing)
        {
            clickmanager.Instance.talkfunction(this.Name + "已经到达了修炼瓶颈，请先突破瓶颈！");
            Player.Instance.state = Player.zhuantaiputong.idle;
            return;
        }
    }
    //返回属性
    private string returnshuxing()
    {
        // Entries are appended with no separator, so Jingli 5 and Huti 3 give "气力+5护体+3"; a skill
        // with no positive stats yields an empty string.
        string shuxing = string.Empty;
        if (Jingli > 0)
        {
            shuxing += "气力+" + Jingli;
        }
        if (Lingdong > 0)
        {
            shuxing += "灵动+" + Lingdong;
        }
        if (Jingzhun > 0)
        {
            shuxing += "精准+" + Jingzhun;
        }
        if (Gedang > 0)
        {
            shuxing += "格挡+" + Gedang;
        }
        if (Huti > 0)
        {
            shuxing += "护体+" + Huti;
        }
        if (Kuangbao > 0)
        {
            shuxing += "狂暴+" + Kuangbao;
        }
        if (Hp > 0)
        {
	        shuxing += "气血+" + Hp;
        }
        if (Mp > 0)
        {
	        shuxing += "真气+" + Mp;
        }
        return shuxing;
    }
    public override string GetToolTipText()
    {
        string sktype = string.Empty;
        switch (Theskilltype)
        {
            case SkillType.Quanjiao:
                sktype = "拳脚";
                break;
            case SkillType.Wuqi:
                sktype = "武器";
                break;
            case SkillType.Xinfa:
                sktype = "心法";
                break;
            case SkillType.Shengfa:
                sktype = "身法";
                break;
            case SkillType.Fanhu:
                sktype = "防护";
                break;
            case SkillType.Beidong:
                sktype = "被动";
                break;
            case SkillType.Zashu:
                sktype = "杂术";
                break;
        }

        string color = string.Empty;
        string pinji = string.Empty;
        // A quality outside these six leaves both color and grade empty.
        switch (Quality)
        {
            case ItemQuality.Damaged:
                color = "grey";
                pinji = "招式";
                break;
            case ItemQuality.Common:
                color = "white";
                pinji = "武功";
                break;
            case ItemQuality.Rare:
                pinji = "绝学";
                color = "navy";
                break;
            case ItemQuality.Epic:
                pinji = "仙法";
                color = "magenta";
                break;
            case ItemQuality.Legendary:
                pinji = "灵技";
                color = "orange";
                break;
            case ItemQuality.Artifact:
                pinji = "神通";
                color = "red";
                break;
        }
        // Placeholders follow argument position: {2} colours the name, {11} is the grade, {6} to
        // {8} show the level with current and needed experience, and {9}:{10} give the move name
        // and its description.
        string msg = string.Format(
            "<color={2}>{0}</color>\n" + "品级:{11}\n" + "<color=yellow>{1}</color>\n" + "<color=white>功法类型：{3}\n" + "最大层数:{5}\n" + "当前层数:{6}({7}/{8})\n" + "{4}\n" + "</color>" + "<color=yellow>{9}:{10}</color>",
            Name, Description, color, sktype, returnshuxing(), MAXcengshu, Currentcengshu, CurrentExp, NextcengExp, this.ZhaoshiName, this.Zhaoshides, pinji);
        return msg;
    }
}
