/*
 * Models a wearable item: an Item extended with six stat bonuses, a slot type, a grade and a
 * uniqueness flag, all set once through the constructor. GetToolTipText builds on the base
 * tooltip, adding the grade, the slot name, a line of positive bonuses from returnshuxing, and a
 * 独一无二 marker when Isspecial is 1. Both enums are nested in this class, so callers write
 * Equipment.EquipmentType and Equipment.EquipmentPinJi.
 */
using UnityEngine;

public class Equipment : Item
{
	public Equipment (int id, string name, ItemType type, ItemQuality quality, string des, int capacity,int buyPrice, int sellPrice,
	                  int jingli,int lingdong,int jingzhun,int huti,int gedang,int kuangbao,
	                  EquipmentType equipType, EquipmentPinJi equippj,int isspecial)
		:base(id,name,type,quality,des,capacity,buyPrice,sellPrice)
	{
		
		Jingli=jingli;
		Lingdong = lingdong;
		Jingzhun = jingzhun;
		Huti = huti;
		Gedang = gedang ;
		Kuangbao= kuangbao;
		EquipType=equipType;
		EquipPJ = equippj;
		Isspecial = isspecial;
		

	}
	
	
	public int Jingli
	{
		get;
		set;
	}
	public int Lingdong
	{
		get;
		set;
	}
	public int Jingzhun
	{
		get;
		set;
	}
	public int Huti
	{
		get;
		set;
	}
	public int Gedang
	{
		get;
		set;
	}
	public int Kuangbao
	{
		get;
		set;
	}
	public EquipmentType EquipType
	{
		get;
		set;
		
	}

	public EquipmentPinJi EquipPJ
	{
		get;
		set;
	}

	public int Isspecial
	{
		get;
		set;
	}

	/// <summary>
	/// here we return the things of the equipment
	/// </summary>
	/// <returns>The shuxing.</returns>
	private string returnshuxing()
	{
		// Only positive bonuses appear, run together with no separator; for example Jingli 5 and
		// Huti 3 give 气力+5护体+3, and all-zero stats give an empty string.
		string tempcontent = string.Empty;
		if(Jingli > 0)
		{
			tempcontent+="气力+"+Jingli;
		}
		if(Lingdong > 0)
		{
			tempcontent+="灵动+"+Lingdong;
		}
		if(Jingzhun > 0)
		{
			tempcontent+="精准+"+Jingzhun;
		}
		if(Gedang > 0)
		{
			tempcontent+="格挡+"+Gedang;
		}
		if(Huti > 0)
		{
			tempcontent+="护体+"+Huti;
		}
		if(Kuangbao > 0)
		{
			tempcontent+="狂暴+"+Kuangbao;
		}
		
		return tempcontent;
	}
	
	/// <summary>
	/// we return the new detail about the things of the character
	/// </summary>
	/// <returns>The tool tip text.</returns>
	public override string GetToolTipText()
	{
		string basecontent = base.GetToolTipText();
		
		string thebuwei=string.Empty;
		string thepingji=string.Empty;
		string thespecial = string.Empty;
		
		// EquipmentType.None matches no case, so its slot text stays empty.
		switch(EquipType)
		{
		case EquipmentType.Head:
			thebuwei="头部";
			break;
		case EquipmentType.Neck:
			thebuwei="项链";
			break;
		case EquipmentType.Chest:
			thebuwei="胸部";
			break;
		case EquipmentType.Ring:
			thebuwei="戒指";
			break;
		case EquipmentType.Leg:
			thebuwei="腿部";
			break;
		case EquipmentType.Bracer:
			thebuwei="护腕";
			break;
		case EquipmentType.Boots:
			thebuwei="靴子";
			break;
		case EquipmentType.Shoulder:
			thebuwei="护肩";
			break;
		case EquipmentType.Belt:
			thebuwei="腰带";
			break;
		case EquipmentType.OffHand:
			thebuwei="副手";
			break;
		case EquipmentType.MainHand:
			thebuwei="主手";
			break;
		}
		
		
		// Every grade has a case, so thepingji stays empty only for a value outside the enum.
		switch(EquipPJ)
		{
		case EquipmentPinJi.FANGQI:
			thepingji="凡器";
			break;
		case EquipmentPinJi.BAOQI:
			thepingji="宝器";
			break;
		case EquipmentPinJi.XIANQI:
			thepingji="仙器";
			break;
		case EquipmentPinJi.LINQI:
			thepingji="灵器";
			break;
		case EquipmentPinJi.SHENQI:
			thepingji="神器";
			break;
		case EquipmentPinJi.FAQI:
			thepingji="法器";
			break;
		}

		// Any Isspecial other than 1 leaves the last tooltip line empty.
		if(Isspecial == 1)
		{
			thespecial = "独一无二";
		}
		
		// The placeholders are not in argument order: {3} grade follows the base text, then {1}
		// slot, {2} stats and {4} the marker, each on its own line.
		string content = string.Format("{0}\n"+"品级:"
		                               +"{3}\n"+"类型:{1}\n" +
		                               "{2}\n{4}", basecontent,thebuwei,
		                               returnshuxing(),thepingji,thespecial
		                               );
		
		return content;
	}

	/// <summary>
	/// the equiment position
	/// </summary>
	public enum EquipmentType
	{
		/// <summary>
		/// None is first, so it is the default value of an unset EquipmentType.
		/// </summary>
		None,
		Head,
		Neck,
		Chest,
		Ring,
		Leg,
		Bracer,
		Boots,
		Shoulder,
		Belt,
		OffHand,
		MainHand
	}
	/// <summary>
	/// the equipment quality,it has close connect to the quality
	/// </summary>
	public enum EquipmentPinJi
	{
		/// <summary>
		/// FAQI is declared second, so the underlying values run FANGQI 0, FAQI 1, BAOQI 2, XIANQI
		/// 3, LINQI 4, SHENQI 5.
		/// </summary>
		FANGQI,//普通,凡品
		FAQI,//灵气，法器
		BAOQI,//精良，珍宝
		XIANQI,//史诗，仙器
		LINQI,//传说，灵器
		SHENQI//神话，神器
	}
}
