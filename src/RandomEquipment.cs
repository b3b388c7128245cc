/*
 * Builds one random equipment item per getEquipment call by running a fixed pipeline over shared
 * instance fields. It picks a slot, which also sets Name, then rolls a tier that decides which of
 * the six stats stay nonzero. It adds level-scaled rolls to the surviving stats, applies a quality
 * multiplier, and derives buy and sell prices from a weighted stat sum. Each step reads what the
 * previous one wrote, so the order matters, and the stats are reset to 1 afterwards for the next
 * call.
 */
using UnityEngine;

/*该脚本掌控随机装备的生成程序*/

public class RandomEquipment : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; the Instance getter searches for a GameObject named InventoryManager only
    /// while this is still null.
    /// </summary>
    public static RandomEquipment _instance;
    public static RandomEquipment Instance
    {
        get {
            if (_instance == null)
            {
                _instance = GameObject.Find("InventoryManager").GetComponent<RandomEquipment>();
            }
            return _instance;
        }
    }
    private int ID; 
    public Item.ItemType Type {get;set;}

    public Item.ItemQuality Quality { get; set; }
   
    
    public Equipment.EquipmentType EquipType { get; set; }

    public Equipment.EquipmentPinJi EquipPJ { get; set; }

    private int isspecial;

    //随机赋予装备名字
    private string Name = "我实现了。"; 

    //默认卖店价格
    private int SellPrice=1;
    //默认买店价格
    private int BuyPrice=1;

    //描述
    private string Description="这是一件装备。";

    //精力
    private int Jingli=1;

    //灵动
    private int Lingdong=1;

    //精准
    private int Jingzhun=1;

    //格挡
    private int Gedang=1;

    //狂暴
    private int Kuangbao=1;

    //护体
    private int Huti=1;

    private int capacity=1;

    private void Awake()
    {
        _instance = this;
    }
    //随机数值函数
    private int randomnumber(int dengji,int shuxin)
    {
        if (shuxin>0)
        {
            int roll = UnityEngine.Random.Range(0, 10);
            shuxin += roll*dengji;
        }
        return shuxin;
    }
    //赋予购买价格
    private int randombuyprice()
    {
        // Kuangbao counts ten times, Jingli and Lingdong twice, the rest once; with every stat at
        // 1 the price is 2+2+1+1+10+1 = 17.
        return 2 * Jingli + 2 * Lingdong + Huti + Gedang+10*Kuangbao+Jingzhun;
    }
    //随机装备的主要函数
    public Item getEquipment(int dengji,int chance)
    {
        Type = Item.ItemType.Equipment;
        EquipType = returnrandomequipment();
        RandomPingzhi();
       
        
        // Must follow RandomPingzhi and precede the randomnumber calls: it zeroes the stats the
        // tier excludes, and randomnumber only grows stats above 0. It relies on every stat being
        // 1 on entry.
        numberApropray(EquipPJ);

        Jingli=randomnumber(dengji, Jingli);
        Lingdong=randomnumber(dengji, Lingdong);
        
        Gedang = randomnumber(dengji, Gedang);
       
        Huti = randomnumber(dengji, Huti);

        Jingzhun= randomnumber(dengji, Jingzhun);

        Kuangbao = randomnumber(dengji, Kuangbao);
       
        // Quality scales the already rolled stats, so it sits after them and before pricing:
        // Jingli 11 at Epic becomes (int)(11*1.3) = 14.
        RandomQuality(chance);
        // Integer division rounds down: a buy price of 17 gives a sell price of 8.
        SellPrice = randombuyprice() / 2;
        BuyPrice = randombuyprice();
        Description = "这是一件装备。";
        ID = 0;

        Equipment equipment = new Equipment(ID, Name, Type, Quality, Description, capacity, BuyPrice, 
        SellPrice, Jingli, Lingdong,Jingzhun,Huti,Gedang,Kuangbao,
        EquipType,EquipPJ,isspecial);

        // Without this, stats zeroed for this item would stay 0 and surviving stats would start
        // from this item's values on the next call.
        resetnumber();

        return equipment;
    }
    //数值归一
    private void resetnumber()
    {
        Jingli=1;

        Lingdong=1;

    
        Kuangbao = 1;
      
        Jingzhun = 1;
        Huti=1;
        Gedang=1;
    }

    //随机在装备列表当中挑选。
    public Equipment.EquipmentType returnrandomequipment()
    {
        // Range(1,10) excludes 10, so cases 1 to 9 each have a 1 in 9 chance and the default
        // branch is not reached.
        switch(UnityEngine.Random.Range(1,10))
        {
            case 1:
                Name="腰带";
                return Equipment.EquipmentType.Belt; 
                

            case 2:
                Name = "鞋子";
                return Equipment.EquipmentType.Boots; 
              

            case 3:
                Name = "护腕";
                return Equipment.EquipmentType.Bracer;

            case 4:
                Name = "胸甲";
                return Equipment.EquipmentType.Chest;

            case 5:
                Name = "帽子";
                return Equipment.EquipmentType.Head;

            case 6:
                Name = "裤子";
                return Equipment.EquipmentType.Leg; 
                
            case 7:
                Name = "项链";
                return Equipment.EquipmentType.Neck; 
            
            case 8:
                Name ="戒指" ;
                return Equipment.EquipmentType.Ring;

            case 9:
                Name = "肩甲";
                return Equipment.EquipmentType.Shoulder;

            default:
                return Equipment.EquipmentType.None;
        }
    }

    //基本数值变动函数
    private void NewApropary(float multiplier)
    {
        // Each cast truncates toward zero: 1 * 0.6 becomes 0 for Damaged, and 13 * 1.1 becomes 14.
        Jingli =(int) (Jingli * multiplier);
        Lingdong = (int)(Lingdong * multiplier);
        Jingzhun=(int)(Jingzhun*multiplier);
        Gedang = (int)(Gedang * multiplier);

        Kuangbao = (int)(Kuangbao * multiplier);
      

        Huti = (int)(Huti * multiplier);
    }
    //掌控装备品级的函数
    public void RandomQuality(int chance)
    {
        // The level is 1 to 100 before chance is added, and the first threshold passed wins. With
        // chance 0 the odds are 2% Artifact, 6% Legendary, 12% Epic, 20% Rare, 50% Common and 10%
        // Damaged. Chance 10 lifts the minimum to 11, ruling out Damaged.
        int level=UnityEngine.Random.Range(1, 101);
        level=level+chance;
        if(level>98)
        {
            NewApropary(2);
            Quality=Item.ItemQuality.Artifact;
            
            return;
        }
        if (level>92)
        {
            NewApropary(1.6f);
            Quality = Item.ItemQuality.Legendary;
          
            return;
        }
        if (level>80)
        {
            NewApropary(1.3f);
            Quality = Item.ItemQuality.Epic;
    
            return;
        }
        if (level>60)
        {
            NewApropary(1.1f);
            Quality = Item.ItemQuality.Rare;
            
            return;
        }
        if (level>10)
        {
            NewApropary(1);
            Quality = Item.ItemQuality.Common;
          
            return;
        }
            NewApropary(0.6f);
            Quality = Item.ItemQuality.Damaged;
           
    }

    //随装备不同，赋予不同的数值。
    public void numberApropray(Equipment.EquipmentPinJi pingji)
    {
        // Higher tiers keep more stats. FANGQI keeps only Jingli, FAQI adds Jingzhun, BAOQI adds
        // Huti, XIANQI adds Kuangbao and LINQI adds Lingdong. SHENQI zeroes nothing.
        switch(pingji)
        {
            case Equipment.EquipmentPinJi.FANGQI:
                Jingzhun = 0;
                Huti = 0;
                Kuangbao = 0;
                Lingdong = 0;
                Gedang = 0;
               break;
            case Equipment.EquipmentPinJi.FAQI:
                Huti = 0;
                Kuangbao = 0;
                Lingdong = 0;
                Gedang = 0;
              
                break;
            case Equipment.EquipmentPinJi.BAOQI:
                Kuangbao = 0;
                Lingdong = 0;
                Gedang = 0;
               
                break;
            case Equipment.EquipmentPinJi.XIANQI:
               
                Lingdong = 0;
                Gedang = 0;
                break;
            case Equipment.EquipmentPinJi.LINQI:
               
                Gedang = 0;
                break;
            case Equipment.EquipmentPinJi.SHENQI:
             
                break;
            default:
               
                break;
        }


    }

    //赋予装备品阶的函数
    public void RandomPingzhi()
    {
        // The roll is 1 to 100. The odds are 40% FANGQI, 30% FAQI, 10% BAOQI, 12% XIANQI, 6% LINQI
        // and 2% SHENQI.
        int number=UnityEngine.Random.Range(1, 101);
        if (number>98)
        {
            EquipPJ = Equipment.EquipmentPinJi.SHENQI;
            return;
        }
        if (number>92)
        {
            EquipPJ = Equipment.EquipmentPinJi.LINQI;
            return;
        }
        if (number>80)
        {
            EquipPJ = Equipment.EquipmentPinJi.XIANQI;
            return;
        }
        if (number>70)
        {
            EquipPJ = Equipment.EquipmentPinJi.BAOQI;
            return;
        }
        if (number>40)
        {
            EquipPJ = Equipment.EquipmentPinJi.FAQI;
            return;
        }
        EquipPJ = Equipment.EquipmentPinJi.FANGQI;

    }
}
