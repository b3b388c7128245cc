/*
 * Item subclass that adds a material category and three integer fields; the constructor passes the
 * shared fields to Item and stores the rest.
 */
using UnityEngine;

/// <summary>
/// 材料
/// </summary>
public class Material : Item
{
    public int Tocompletenumber { get; set; }
    public enum MaterialType
    {
        herb,
        ore,
        fish,
        book
    }
    public MaterialType Typeofmaterial { get; set; }
    public int TocompleteId { get; set; }
    public int Iswangzhen { get; set; }
    /// <summary>
    /// Note the parameter order: tocompletenumber comes before tocompleteid.
    /// </summary>
    public Material(int id, string name, ItemType type, ItemQuality quality, string des, int capacity, int buyPrice, int sellPrice, int tocompletenumber, int tocompleteid, MaterialType typeofmarterial, int iswangzhen) : base(id, name, type, quality, des, capacity, buyPrice, sellPrice)
    {
        this.TocompleteId = tocompleteid;
        this.Tocompletenumber = tocompletenumber;
        this.Typeofmaterial = typeofmarterial;
        this.Iswangzhen = iswangzhen;
    }
}
