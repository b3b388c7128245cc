/*
 * Defines a book item: an Item that, besides the shared base fields, carries a book type code and
 * a ReturnId whose meaning depends on that type.
 */
using System;
using UnityEngine;



public class Book:Item
{
	public Book (int id, string name, ItemType type,ItemQuality quality, string des, int capacity, int buyPrice, int sellPrice,int booktype,int returnid)
		:base(id,name,type,quality,des,capacity,buyPrice,sellPrice)
	{


		BookType=booktype;
		ReturnId=returnid;
	}


	public int BookType
	{
		get;
		set;
	}
	/// <summary>
	/// this will depend on the booktype
	/// </summary>
	/// <value>The return identifier.</value>
	public int ReturnId
	{
		get;
		set;
	}

	/// <summary>
	/// Joins ID, type, quality, description, capacity and prices with no separators; Name, BookType
	/// and ReturnId are left out.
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
