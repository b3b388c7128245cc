/*
 * Holds the fields shared by every item kind and builds the rich-text tooltip that shows them.
 * Subclasses add their own fields and can override GetToolTipText.
 */
using UnityEngine;

public class Item  {
    /// <summary>
    /// Each quality maps to a fixed hex color in GetToolTipText.
    /// </summary>
    public enum ItemQuality { Damaged,Common, Rare, Epic, Legendary, Artifact };
    public enum ItemType { Consumable, Equipment, Material, LinggenEquipment, SkillEquipment, Seed, Book};

    //id
    public int ID { get; set; }
    // name
    public string Name { get; set; }
    // item type
    public ItemType Type { get; set; }
    // item quality
    public ItemQuality  Quality { get; set; }
    // description
    public string Description { get; set; }
    // capacity
    public int Capacity { get; set; }
    // 购买价格
    public int BuyPrice { get; set; }
    // 出售价格
    public int SellPrice { get; set; }

    /// <summary>
    /// Leaves ID at -1. Strings stay null and prices and capacity stay zero.
    /// </summary>
    public Item()
    {
        ID = -1;
    }

    public Item(int id, string name, ItemType type, ItemQuality quality, string des, int capacity, int buyPrice, int sellPrice)
    {
        this.ID = id;
        this.Name = name;
        this.Type = type;
        this.Quality = quality;
        this.Description = des;
        this.Capacity = capacity;
        this.BuyPrice = buyPrice;
        this.SellPrice = sellPrice;
    }

    /// <summary>
    /// Builds the tooltip from two switches: one picks the type label, the other the hex color for
    /// the quality. A type with no case leaves the label empty.
    /// </summary>
    public virtual string GetToolTipText()
    {
        string color = string.Empty;
        string type = string.Empty;
        switch(Type)
        {
            case ItemType.Consumable:
                type = "消耗品";
                break;
            case ItemType.Equipment:
                type = "装备";
                break;
            case ItemType.Material:
                type = "材料";
                break;
            case ItemType.LinggenEquipment:
                type = "灵根";
                break;
            case ItemType.SkillEquipment:
                type = "技能";
                break;
            case ItemType.Seed:
                type = "种子";
                break;
            case ItemType.Book:
                type = "书";
                break;
        }

        switch (Quality)
        {
            case ItemQuality.Damaged:
                color = "#4F4F4F";
                break;
            case ItemQuality.Common:
                color = "#DCDCDC";
                break;
            case ItemQuality.Rare:
                color = "#00FFFF";
                break;
            case ItemQuality.Epic:
                color = "#8B008B";
                break;
            case ItemQuality.Legendary:
                color = "#FF0000";
                break;
            case ItemQuality.Artifact:
                color = "#FF4500";
                break;
            default:
                Debug.Log("没有匹配的颜色！");
                break;
        }

        // Placeholders are numbered out of order: {4} is the color, {5} the type label, {1} and
        // {2} the buy and sell prices, {3} the description. The result uses Unity rich-text color
        // tags.
        string text = string.Format("<color={4}>{0}</color>\n({5})\n<color=black>购买价格：{1} 出售价格：{2}</color>\n<color=white>{3}</color>",  Name,BuyPrice,SellPrice, Description, color,type);
        return text;
    }
}
