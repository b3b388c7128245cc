using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Plain data for one character, also shown in its details panel and loot list.
/// </summary>
public class AI {

	public AI()
	{
		// The parameterless constructor leaves ID at -1 and every other field at its default, so
		// the drop arrays are null until set.
		ID = -1;
	}

	public AI(int id,string name,AItype theaitype,string describtion,int jingli,int lingdong,int huti,int gedang,int kuangbao,int jingzhun,int maxhp,int maxmp,float attackspeed,string hudongcontent,int canattacked,int thejinjie,int[] bootyitemid,int[] bootymaterialid,int dengji)
	{
		ID = id;
		Name = name;
		Jingli = jingli;
		Lingdong = lingdong;
		Huti = huti;
		Gedang = gedang;
		Kuangbao = kuangbao;
		Jingzhun = jingzhun;
		Maxhp = maxhp;
		Maxmp = maxmp;
		Describtion = describtion;
		Theaitype = theaitype;
		Attackspeed = attackspeed;
		Hudongcontent = hudongcontent;
		// The canattacked argument is stored in Cansetaproray.
		Cansetaproray = canattacked;
		// Thejingjie is the value the character UI passes with Theaitype to get the 境界 text.
		Thejingjie = thejinjie;
		BootyItemId = bootyitemid;
		BootyMaterialId = bootymaterialid;
		Dengji = dengji;
	}

	public int ID
	{
		get;set;
	}

	public string Name
	{
		get; set;
	}

	public string Hudongcontent
	{
		get; set;
	}

	/// <summary>
	/// the power of live ,which could strengthen the hp
	/// </summary>
	/// <value>The jingli.</value>
	public int Jingli
	{
		get;set;
	}

	/// <summary>
	/// the speed of one aspect who could affect the attack speed of one person
	/// </summary>
	/// <value>The lingdong.</value>
	public int Lingdong
	{
		get;set;
	}

	/// <summary>
	/// the power of armor , which could strengthen the hp and change one person's defensive ability
	/// </summary>
	/// <value>The huti.</value>
	public int Huti
	{
		get;set;
	}
	/// <summary>
	/// the power of the outside equipment ,if one could embue the shield(护身罩)to strengthen the defensive ability ,then we could use it to resist the other power
	/// which could strengthen the hp 
	/// </summary>
	/// <value>The gedang.</value>
	public int Gedang
	{
		get;set;
	}
	/// <summary>
	/// the probility of the crit
	/// </summary>
	/// <value>The kuangbao.</value>
	public int Kuangbao
	{
		get;set;
	}
	/// <summary>
	/// the probality of one person to attack the other person successfully,which could up to plus to 100% independent.
	/// </summary>
	/// <value>The jingzhun.</value>
	public int Jingzhun
	{
		get;set;
	}
	/// <summary>
	/// the max hp of one person 
	/// need to be caculated
	/// all of the value are the randomdata according to the high of the attributes
	/// </summary>
	/// <value>The maxhp.</value>
	public int Maxhp
	{
		get;set;
	}
	/// <summary>
	/// the mana of one person who could use the spell in the attack action
	/// </summary>
	/// <value>The maxmp.</value>
	public int Maxmp
	{
		get;set;
	}


	public string Describtion
	{
		get;set;
	}

	public AItype Theaitype
	{
		get;
		set;
	}
	
	public float Attackspeed
	{
		get;
		set;
	}
	
	public int Cansetaproray
	{
		get;
		set;
	}

	public int Thejingjie
	{
		get;set;
	}

	//the drop
	public int[] BootyItemId
	{
		get;set;
	}

	/// <summary>
	/// Material ids, looked up through InventoryManager in the same way.
	/// </summary>
	public int[] BootyMaterialId
	{
		get;set;
	}

	public int Dengji
	{
		get;
		set;
	}
	/// <summary>
	/// what kind of AI the monster is 
	/// </summary>
	public enum AItype
	{
		beastmonster,
		npcmonster,
		perimonster,//this monster is used to attack the character to finish the action
		npcfriend,//this NPC could be cliked only
		npcformission,//this NPC is used to finish the quest for the character
	}

}
