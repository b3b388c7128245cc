/*
 * Checks that the catalogues loaded at start hold each id, name and kind the game's scripts rely
 * on, and that these entries agree with one another. Each test reads the shared InventoryManager
 * instance on a fresh scene that the Play base class builds. The helpers turn inclusive id ranges
 * into sequences and find items or materials by exact name. Recipes are parsed from the text of
 * src/Itemmanager.cs and then matched against the formula JSON assets loaded through Resources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The catalogues the start loads hold every id and name the scripts name.
public class DataTests : Play
{
    static InventoryManager Data => InventoryManager.Instance;
    /// <summary>
    /// Expands inclusive (from, to) pairs into one sequence: (87, 95) yields the nine ids 87 to 95,
    /// and (32, 32) yields 32 alone.
    /// </summary>
    static IEnumerable<int> Ids(params (int from, int to)[] ranges) => ranges.SelectMany(r => Enumerable.Range(r.from, r.to - r.from + 1));
    /// <summary>
    /// Returns the first item whose Name matches exactly, or null, so a caller that casts or
    /// dereferences the result throws on a missing name.
    /// </summary>
    static Item Named(string name) => Data.itemList.FirstOrDefault(i => i.Name == name);
    /// <summary>
    /// Materials can only be looked up by id, so this scans ids 1 to 200 and skips null lookups; a
    /// name outside that range yields null.
    /// </summary>
    static Item MaterialNamed(string name) => Ids((1, 200)).Select(Data.GetMaterialById).FirstOrDefault(m => m != null && m.Name == name);

    [Fact]
    public void EveryItemTheCodeNamesIsThereOfTheRightKind()
    {
        // Only these ranges must resolve; the ids between them are not checked. The message names
        // the id that failed.
        foreach (int id in Ids((1, 2), (11, 14), (17, 19), (28, 30), (32, 32), (34, 34), (37, 37), (60, 61), (70, 70), (79, 79), (87, 95), (97, 125), (127, 128), (134, 140)))
            Assert.True(Data.GetItemById(id) != null, "item " + id);
        // IsType demands exactly Consumable, so a subclass would fail here as well.
        Assert.All(Ids((32, 32), (119, 124)), id => Assert.IsType<Consumable>(Data.GetItemById(id)));
        // Each book from 98 to 118 must teach a skill of its own name: the item is cast to Book
        // and its ReturnId is looked up as a skill. If the skill is missing, ?. gives null and the
        // names differ.
        foreach (int id in Ids((98, 118)))
            Assert.Equal(Data.GetItemById(id).Name, Data.GetskillById(((Book)Data.GetItemById(id)).ReturnId)?.Name);
        Assert.Equal("王八心法", Data.GetItemById(99).Name);
        // A Capacity above 1 lets copies stack, and the discard and chest tests count on that
        // stacking.
        Assert.True(Named("干粮").Capacity > 1);
        Assert.All(new[] { "后院钥匙", "狗肉" }, name => Assert.NotNull(Named(name)));
        Assert.All(new[] { "鹤嘴锄", "小铲子", "钓竿", "猎弓", "小锤子", "丹炉盖", "泥地靴" }, name => Assert.IsType<Equipment>(Named(name)));
        string[] roots = { "一口浊气", "混沌灵气", "一团仙气", "金丹胚", "金丹", "元婴", "元神", "神魂", "身外化身", "金身" };
        Assert.All(roots, name => Assert.IsType<linggen>(Named(name)));
        // At least one of the ten roots must be of kind Qi. The cast holds because the line above
        // proved that each root is a linggen.
        Assert.Contains(roots, name => ((linggen)Named(name)).Leixing == linggen.linggenleixing.Qi);
        Assert.Equal("混沌灵气", Data.GetItemById(19).Name);
    }

    [Fact]
    public void EveryMaterialSeedAndSkillTheCodeNamesIsThere()
    {
        foreach (int id in Ids((1, 6), (8, 8), (10, 14), (17, 22), (24, 24), (26, 27), (30, 31), (33, 33), (45, 50), (54, 54)))
            Assert.True(Data.GetMaterialById(id) != null, "material " + id);
        Assert.Equal("杀猪刀法残页", Data.GetMaterialById(54).Name);
        Assert.Equal(Material.MaterialType.book, ((Material)Data.GetMaterialById(54)).Typeofmaterial);
        // Each of seeds 1 to 8 must point through AchievementID at a material of type herb.
        foreach (int id in Ids((1, 8)))
            Assert.Equal(Material.MaterialType.herb, ((Material)Data.GetMaterialById(((Seed)Data.GetSeedById(id)).AchievementID)).Typeofmaterial);
        Assert.All(Ids((1, 19)), id => Assert.NotNull(Data.GetskillById(id)));
        Assert.All(new[] { "采矿术", "采集术", "钓术", "猎术", "锻造术", "炼丹术" }, name => Assert.Equal(Skill.SkillType.Zashu, ((Skill)Data.GetskillByName(name)).Theskilltype));
        // Gathers every skill with an id from 1 to 100. OfType drops the null lookups, so gaps in
        // the ids are allowed.
        List<Skill> skills = Ids((1, 100)).Select(Data.GetskillById).OfType<Skill>().ToList();
        string[] casts = { "龟息术", "王八乱打", "杀猪三刀", "厚土泽天", "破石一击", "刺目一爪", "窜云式", "雀落枝头", "天刀斩", "水毒入体", "六道水轮回", "一气归元", "无极神吸", "天火劫" };
        foreach (string cast in casts)
            Assert.Contains(skills, s => s.ZhaoshiName == cast);
        // Every skill that is not Zashu must use one of the fourteen ZhaoshiName values above, so
        // adding a new combat skill means adding it to casts.
        Assert.All(skills.Where(s => s.Theskilltype != Skill.SkillType.Zashu), s => Assert.Contains(s.ZhaoshiName, casts));
        Assert.Contains(skills, s => s.Theskilltype == Skill.SkillType.Xinfa);
        Assert.Contains(skills, s => s.Theskilltype == Skill.SkillType.Shengfa);
    }

    [Fact]
    public void EveryCharacterTheCodeNamesIsThereWithDropsThatExist()
    {
        // The names are split on single spaces, so no character name here may contain a space.
        foreach (string name in "赤脚大夫 金大锤 屠三 无名尸骨 虚空灵魂 婆婆 大风起兮的雕像 王大娘 穷秀才 李大力 张猎户 宝盒商人 金二锤 流浪武者 老猎人 王丹青 黄泥怪 绿泥妖 泥鬼 黄泥大王 牛家杂丁 牛家管家 牛财主 噬金鼠王 水猴子 魔灵鲛人 青溪水灵 枯藤老妖 守矿老人 大黑狗 雪狸猫 林中小妖".Split(' '))
        {
            AI who = Data.GetaiByname(name);
            Assert.True(who != null, name);
            // The value -1 marks an empty drop slot and is skipped; every other id must resolve in
            // its own catalogue.
            Assert.All(who.BootyItemId.Where(id => id != -1), id => Assert.NotNull(Data.GetItemById(id)));
            Assert.All(who.BootyMaterialId.Where(id => id != -1), id => Assert.NotNull(Data.GetMaterialById(id)));
            // At least one slot across both drop lists must be filled.
            Assert.True(who.BootyItemId.Concat(who.BootyMaterialId).Any(id => id != -1), name + " drops nothing");
        }
    }

    [Fact]
    public void EveryPlaceHasADescription()
    {
        // GetComponentsInChildren includes each map's own Transform, so the map roots are checked
        // along with everything under them.
        IEnumerable<GameObject> dungeons = Mapmanager.Instance.maplist.SelectMany(map => map.GetComponentsInChildren<Transform>().Select(t => t.gameObject));
        string[] places = Loop.Objects.Concat(dungeons).Where(g => g.tag == "map").Select(g => g.name)
            .Concat(new[] { "黄泥洞口", "噬金鼠洞口", "青色藤蔓尖端", "水旋中心", "泥洞穴", "白骨路", "牛宅前厅" }).ToArray();
        Assert.Contains("妖树树冠", places);
        // Each place's description must differ from this fixed sentence, which stands for a place
        // with no description of its own.
        Assert.All(places, place => Assert.NotEqual("这里的景色还是原来的模样，一点都没有变化。", Data.returndescription(place)));
    }

    [Fact]
    public void EveryRecipeTheBooksListHasItsFormula()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "src", "Itemmanager.cs"))) dir = Path.GetDirectoryName(dir);
        string code = File.ReadAllText(Path.Combine(dir, "src", "Itemmanager.cs"));
        // Matches quoted text of the form result：part+part, where the string may end in a literal
        // \n. For example, "接命丹：青茅草+鱼腥草+车前草\n" gives result 接命丹 and the trimmed parts 青茅草, 鱼腥草 and
        // 车前草.
        var recipes = Regex.Matches(code, "\"([^\"：]+)：([^\"]+?)(\\\\n)?\"").Select(m => (result: m.Groups[1].Value, parts: m.Groups[2].Value.Split('+').Select(p => p.Trim()).ToArray())).ToList();
        // Any other quoted string in that file that holds a full-width colon would also match and
        // change this count.
        Assert.Equal(30, recipes.Count);
        foreach (var (result, parts) in recipes)
        {
            // The result's kind picks two things: the material type its parts need (herb for a
            // Consumable, ore otherwise) and the formula asset to search.
            bool pill = Named(result) is Consumable;
            Assert.True(pill || Named(result) is Equipment, result);
            Item[] needs = parts.Select(MaterialNamed).ToArray();
            Assert.All(needs, (m, i) => Assert.True(m != null && ((Material)m).Typeofmaterial == (pill ? Material.MaterialType.herb : Material.MaterialType.ore), parts[i]));
            JArray formulas = JArray.Parse(Resources.Load<TextAsset>(pill ? "Formulasdanyao" : "Formulaszhuanbei").text);
            // A formula matches when its ResID is the result's ID and its positive slot ids,
            // sorted, equal the recipe's material ids, sorted. Slot order therefore doesn't
            // matter, and unused slots hold 0 or less.
            Assert.Contains(formulas, f => (int)f["ResID"] == Named(result).ID
                && new[] { (int)f["Item1ID"], (int)f["Item2ID"], (int)f["Item3ID"] }.Where(id => id > 0).OrderBy(id => id).SequenceEqual(needs.Select(m => m.ID).OrderBy(id => id)));
        }
    }
}
