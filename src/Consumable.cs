/*
 * Defines a consumable item, which adds nothing to the Item base fields and only overrides
 * ToString.
 */
using System;
using UnityEngine;
//消耗品的类
public class Consumable:Item
{
	public Consumable (int id, string name,ItemType type,ItemQuality quality, string des, int capacity, int buyPrice, int sellPrice)
		:base(id,name,type,quality,des,capacity,buyPrice,sellPrice)
	{

		
	}

	
	/// <summary>
	/// Joins ID, type, quality, description, capacity and prices with no separators, leaving out
	/// Name.
	/// </summary>
	public override string ToString ()
	{
		string tostring=string.Empty;
		
		tostring+=this.ID.ToString();
		tostring+=this.Type;
		tostring+=this.Quality;
		tostring+=this.Description;
		tostring+=this.Capacity;
		tostring+=this.BuyPrice;
		tostring+=this.SellPrice;
		
		return tostring;
	}
}
