/*
 * Item subclass carrying a plant time and an achievement id, set through the constructor or the
 * public setters.
 */
using UnityEngine;

    public class Seed : Item
    {
	public int Planttime { get; set; }
	public int AchievementID { get; set; }
    public Seed(int id, string name, ItemType type, ItemQuality quality, string des, int capacity, int buyPrice, int sellPrice,int planttime,int achievementid) : base(id, name, type, quality, des, capacity, buyPrice, sellPrice)
    {
	    this.Planttime = planttime;
	    this.AchievementID = achievementid;
    }
}
