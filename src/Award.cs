/*
 * Grants the game's rewards and runs its story events. Most methods roll a value with
 * UnityEngine.Random, change Player fields, Knapsack, Chest or Skillpanel contents, or MissionData
 * flags, and report the result as a coloured line through clickmanager.talkfunction. Other scripts
 * reach the component through the static Instance set in Awake. Several bonuses share one formula:
 * a 1–29 roll plus level × multiplier × a stat, with the multiplier looked up from a fixed
 * havechance table. One-time events read and set integer flags in MissionData.missiondic, 0 before
 * and 1 after, so a repeat call gets the fallback dialogue, and recoveries add first and then
 * clamp to the maxima read from CharacterPanel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Award : MonoBehaviour
{
	
	/// <summary>
	/// Inspector-assigned reference used by the money, attribute, realm and event methods; the
	/// spirit and experience methods write through Player.Instance instead, so both must point at
	/// the same player.
	/// </summary>
	public Player player;
	/// <summary>
	/// Holds whichever Award ran Awake last, and is null until some Award has woken.
	/// </summary>
	public static Award _instance;
	public static Award Instance{ get { return _instance; } }

	void Awake()
	{
		_instance = this;
	}
	//奖励灵气
	public void awardmana(int level,int havechance,int savvy)
	{
		// Integer Random.Range excludes its upper bound, so the base roll is 1 to 29.
		int number = UnityEngine.Random.Range(1,30);
		float multiplier = 0;
		// Only the six listed chances set a multiplier; any other value leaves it at 0, so the
		// reward is just the base roll.
		switch(havechance)
		{
		case 70:multiplier=4;break;
		case 60:multiplier=3;break;
		case 40:multiplier=2;break;
		case 30:multiplier=1.5f;break;
		case 20:multiplier=1;break;
		case 10:multiplier=0.5f;break;
		}
		// The float product is truncated. Example: level 3, havechance 30 (×1.5), savvy 1, roll 7
		// gives 7 + 4.5 = 11.5, stored as 11.
		int allget = (int)(number+level*multiplier*savvy);
		Player.Instance.lingyuan+=allget;
		clickmanager.Instance.talkfunction(string.Format("体内的灵气提升了<color=yellow>{0}</color>！", allget),"green");
		
	}
	//奖励经验
	public void awardexp(int level,int havechance,int kongfu)
	{
		int number = UnityEngine.Random.Range(1,30);
		float multiplier = 0;
		switch(havechance)
		{
		case 70:multiplier=4;break;
		case 60:multiplier=3;break;
		case 40:multiplier=2;break;
		case 30:multiplier=1.5f;break;
		case 20:multiplier=1;break;
		case 10:multiplier=0.5f;break;
		}
		// Unlike the spirit and money rewards, an unlisted chance falls back to 0.8 here. Example:
		// havechance 50, level 10, kongfu 2 adds 16 to the roll.
		if(multiplier==0)
			multiplier=0.8f;
		int allget = (int)(number+level*multiplier*kongfu);
		Player.Instance.shizhanglilian+=allget;
		clickmanager.Instance.talkfunction(string.Format("你得到了<color=yellow>{0}</color>的实战历练。", allget),"green");
		
	}
	//奖励装备
	public Item awardequipment(int dengji,int chance)
	{
		// The player's basicmingwu is added to the caller's chance before the equipment roll.
		int lucky = chance+Player.Instance.basicmingwu;
		return RandomEquipment.Instance.getEquipment(dengji,lucky);
	}
	//箱子发奖

	public Item awarditembyarry(int[] itemarray)
	{
		// Each array slot is equally likely. The array must hold at least one entry, and a slot
		// holding -1 yields a null result meaning no item.
		int number = UnityEngine.Random.Range(0,itemarray.Length);
		int itemid = itemarray[number];
		Item award = null;
		if(itemid!=-1)
			award = InventoryManager.Instance.GetItemById(itemid);

		return award;
	}
	/// <summary>
	/// Same slot roll as awarditembyarry, but the id is looked up as a material.
	/// </summary>
	public Item awardmaterialbyarry(int[] materialarray)
	{
		int number = UnityEngine.Random.Range(0,materialarray.Length);
		int materialid = materialarray[number];
		Item award = null;
		if(materialid!=-1)
			award = InventoryManager.Instance.GetMaterialById(materialid);
		return award;
	}
	//矿石奖励
	public void getorematerial(int left,int right)
	{
		// Adding 1 to right makes both bounds inclusive: left 3 and right 5 can give 3, 4 or 5 as
		// the material id.
		int number = UnityEngine.Random.Range(left,right+1);
		Knapsack.Instance.StoreMaterial(number);
		clickmanager.Instance.talkfunction(string.Format("你获得了{0}。",InventoryManager.Instance.GetMaterialById(number).Name),"yellow");
	}
	public void getitemintiems(int id)
	{
		Knapsack.Instance.StoreItem(id);

	}
	public void getiteminitemsforchest(int commonid,int uncommonid,int rareid)
	{
		// The roll is 1 to 100. 86 to 100 stores rareid (15%), 61 to 85 stores uncommonid (25%)
		// and 1 to 60 stores commonid (60%).
		int number = UnityEngine.Random.Range(1,101);
		if(number>85)
			Knapsack.Instance.StoreItem(rareid);
		else if(number>60)
			Knapsack.Instance.StoreItem(uncommonid);
		else
			Knapsack.Instance.StoreItem(commonid);
	}
	/// <summary>
	/// Picks one seed id uniformly from the array, stores it and names it; the array must not be
	/// empty.
	/// </summary>
	public void getmaterialseed(int[] materialarray)
	{
		int number = UnityEngine.Random.Range(0,materialarray.Length);
		Knapsack.Instance.StoreSeed(materialarray[number]);
		clickmanager.Instance.talkfunction(string.Format("你获得了{0}。",InventoryManager.Instance.GetSeedById(materialarray[number]).Name),"yellow");
	}
	//辅助材料奖励，几乎一样的概率
	public void getmaterial(int[] materialarray)
	{
		// Each id in the array has an equal chance; a repeated id raises its own share.
		int number = UnityEngine.Random.Range(0,materialarray.Length);
		Knapsack.Instance.StoreMaterial(materialarray[number]);
		clickmanager.Instance.talkfunction(string.Format("你获得了{0}。",InventoryManager.Instance.GetMaterialById(materialarray[number]).Name),"yellow");
	}
	//打工获得钱
	public void awardmoneyall(int times,int lucky)
	{
		// The base roll is 1–29 and grows linearly with work count. Example: times 4, lucky 5 adds
		// 20 to the roll.
		int number = UnityEngine.Random.Range(1,30);
		number+=lucky*times;
		player.CoinAmount += number ;
		// Format slot {1} is the work count and {0} the money, matching the argument order.
		clickmanager.Instance.talkfunction(string.Format("你总共工作了{1}次，得到了<color=yellow>{0}</color>的金钱。", number,times),"green");
	}
		//打工，随机获得金钱
	public void awardmoney(int level,int havechance,int lucky)
	{
		// Same formula and chance table as awardmana, with lucky as the stat. An unlisted chance
		// pays only the 1–29 roll.
		int number = UnityEngine.Random.Range(1,30);
		float multiplier = 0;
		switch(havechance)
		{
		case 70:multiplier=4;break;
		case 60:multiplier=3;break;
		case 40:multiplier=2;break;
		case 30:multiplier=1.5f;break;
		case 20:multiplier=1;break;
		case 10:multiplier=0.5f;break;
		}
		
		int allget = (int)(number+level*multiplier*lucky);
		player.CoinAmount +=allget ;
		clickmanager.Instance.talkfunction(string.Format("你得到了<color=yellow>{0}</color>的金钱",allget),"green");
	}
		//地图上走能走到其他未知地方，产出奖励
	public void awardnewmap(string mainmapname)
	{
		// Only the two named map names are handled; any other name does nothing.
		switch(mainmapname)
		{
		case "泥巴沟":
			// A flag of 0 means undiscovered, so only the first visit announces the discovery and
			// sets it to 1.
			if(MissionData.Instance.missiondic["isfindyunwai"]==0)
			{
				clickmanager.Instance.talkfunction("你发现了云外村！","yellow");
				MissionData.Instance.missiondic["isfindyunwai"]=1;
			}
			else
				clickmanager.Instance.talkfunction("你到达了云外村，可惜你早就发现了这里。","yellow");
			break;
		case "云外村":
			// Range(1,5) yields 1 to 4, one value for each of the four areas tested below.
			int newmap = UnityEngine.Random.Range(1,5);
			//0.25 kuanggong 0.25 dahuangye 0.25 qinghexi 0.25 shilihuangshan
			if(newmap==1)
			{
				if (MissionData.Instance.missiondic["isfindfeiqi"] == 0)
				{
					clickmanager.Instance.talkfunction("你发现了废弃矿场！", "yellow");
					MissionData.Instance.missiondic["isfindfeiqi"]=1;
				}
				else
					clickmanager.Instance.talkfunction("你到达了废弃矿场，可惜你早就发现了这里。", "yellow");
			}
			else if(newmap==2)
			{
				if (MissionData.Instance.missiondic["isfinddahuang"] == 0)
				{
					clickmanager.Instance.talkfunction("你发现了大荒野！", "yellow");
					MissionData.Instance.missiondic["isfinddahuang"]=1;
				}
				else
					clickmanager.Instance.talkfunction("你到达了大荒野，可惜你早就发现了这里。", "yellow");
			}
			else if(newmap==3)
			{
				if (MissionData.Instance.missiondic["isfindqinghe"] == 0)
				{
					clickmanager.Instance.talkfunction("你发现了青河溪！", "yellow");
					MissionData.Instance.missiondic["isfindqinghe"]=1;
				}
				else
					clickmanager.Instance.talkfunction("你到达了青河溪，可惜你早就发现了这里。", "yellow");
			}
			else if(newmap==4)
			{
				if(MissionData.Instance.missiondic["isfindshili"]==0)
				{
					clickmanager.Instance.talkfunction("你发现了十里荒山！", "yellow");
					MissionData.Instance.missiondic["isfindshili"]=1;
				}
				else
					clickmanager.Instance.talkfunction("你到达了十里荒山，可惜你早就发现了这里。", "yellow");
			}

			break;
		default:break;
		}
	}
	//奖励恢复气血值
	public void recoverlife(int number)
	{
		// A player already at full health gets nothing and sees no message.
		if(Player.Instance.currenthp<CharacterPanel.Instance.TernalHp)
		{
			Player.Instance.currenthp+=number;
			clickmanager.Instance.talkfunction("你恢复了"+number+"点气血。","green");
			// The add happens first and is clamped afterwards. Example: hp 90 of 100 healed by 30
			// reaches 120, shows both messages and ends at 100.
			if(Player.Instance.currenthp>CharacterPanel.Instance.TernalHp)
			{
				clickmanager.Instance.talkfunction("气血恢复了满了。","yellow");
				Player.Instance.currenthp = CharacterPanel.Instance.TernalHp;
			}
		}
	}
	//奖励恢复气血值
	public void recoverlifeformonster(int number,CharacterUI monster)
	{
		// Same add-then-clamp as recoverlife, but against the CharacterUI's own maxima, and a
		// message only when the clamp fires.
		if(monster.currenthp<monster.uimaxhp)
		{
			monster.currenthp+=number;
			if(monster.currenthp>monster.uimaxhp)
			{
				clickmanager.Instance.talkfunction(monster.characterget.Name+"气血恢复了满了。","yellow");
				monster.currenthp = monster.uimaxhp;
			}
		}
	}
	//奖励恢复真气值
	public void recoverzhenqi(int number)
	{
		// Mirrors recoverlife for inner energy, using currentneiyuan and TernalMp.
		if(Player.Instance.currentneiyuan<CharacterPanel.Instance.TernalMp)
		{
			Player.Instance.currentneiyuan+=number;
			clickmanager.Instance.talkfunction("你恢复了"+number+"点内元。","green");
			if(Player.Instance.currentneiyuan>CharacterPanel.Instance.TernalMp)
			{
				clickmanager.Instance.talkfunction("真气恢复了满了。","yellow");
				Player.Instance.currentneiyuan = CharacterPanel.Instance.TernalMp;
			}
		}
	}
	//恢复全部气血和内元
	public void recoverall()
	{
		// Passing the full maxima means any value below max reaches the clamp, so both bars end
		// full.
		recoverlife(CharacterPanel.Instance.TernalHp);
		recoverzhenqi(CharacterPanel.Instance.TernalMp);
	}
	//领悟突破瓶颈
	public void awardtuposkill(SkilitemUI skillitemui)
	{
		// The bottleneck flag is cleared before the level goes up by one, so training can continue
		// afterwards.
		skillitemui.Item.isatpingjing = false;
		skillitemui.Item.leveladd1();
		clickmanager.Instance.talkfunction("你闭关多日，终于突破了"+skillitemui.Item.Name+"的瓶颈，功法层数加一，可以继续修炼。","yellow");
	}
	//吸收灵根
	public void awardxishoulinggen(ItemUI itemuiget)
	{
		// The linggen is equipped from the item before its UI object is removed. Unity's Destroy
		// takes effect later in the frame, so the message can still read the item's name.
		linggenpanel.Instance.PutOn(itemuiget.Item);
		GameObject.Destroy(itemuiget.gameObject);
		clickmanager.Instance.talkfunction("你成功将"+itemuiget.Item.Name+"吸收!","yellow");
		
	}
	//奖励属性
	public void awardshuxing(string shuxing,int number)
	{
		string shuxingpinming = string.Empty;
		// An unknown key changes nothing, but the message below still prints, with an empty
		// attribute name.
		switch(shuxing)
		{
		case "qili":player.basicQili+=number;shuxingpinming="气力";break;
		case "lingdong":player.basicLingdong+=number;shuxingpinming="灵动";break;
		case "dongcha":player.basicDongcha+=number;shuxingpinming="洞察";break;
		case "huti":player.basicHuti+=number;shuxingpinming="护体";break;
		case "gedang":player.basicGedang+=number;shuxingpinming="格挡";break;
		case "kuangbao":player.basicKuangbao+=number;shuxingpinming="狂暴";break;
		case "qixue":player.maxhp+=number;shuxingpinming="最大气血";break;
		case "neiyuan":player.maxneiyuan+=number;shuxingpinming="最大内元";break;
		case "lingyuan":player.lingyuan+=number;shuxingpinming="灵气";break;
		case "lilian":player.shizhanglilian+=number;shuxingpinming="实战历练";break;
		default:break;
		}
		clickmanager.Instance.talkfunction("你的"+shuxingpinming+"增加了"+number+"。","green");
	}
	//奖励属性
	public void awardshuxing(int shuxing,int number)
	{
		string shuxingpinming = string.Empty;
		// Numeric form of the string overload covering only the six combat attributes, 1 to 6.
		// Other codes change nothing yet still print a message.
		switch(shuxing)
		{
		case 1:player.basicQili+=number;shuxingpinming="气力";break;
		case 2:player.basicLingdong+=number;shuxingpinming="灵动";break;
		case 3:player.basicDongcha+=number;shuxingpinming="洞察";break;
		case 4:player.basicHuti+=number;shuxingpinming="护体";break;
		case 5:player.basicGedang+=number;shuxingpinming="格挡";break;
		case 6:player.basicKuangbao+=number;shuxingpinming="狂暴";break;

		default:break;
		}
		clickmanager.Instance.talkfunction("你的"+shuxingpinming+"增加了"+number+"。","green");
	}
//奖励境界突破
	public void awardjingjietupo()
	{
		//凡人
		if(player.myjingjie==Player.Jingjie.Fanren) 
		{
			// The else-if chain advances exactly one realm per call, from Fanren through Lianti
			// and Lianqi to Zhuji; a player at Zhuji or beyond gets nothing.
			player.basicQili+=20;
			player.basictili++;
			player.basicDongcha +=20;
			player.maxhp+=200;
			player.myjingjie = Player.Jingjie.Lianti;
			clickmanager.Instance.talkfunction("你正冲击丹田，忽而感到丹田一热，一股热浪涌向全身，四肢百骸都浸润在暖流之中——","green");
			clickmanager.Instance.talkfunction("你踏入炼体境界。气力+20，洞察+20，最大体力+1，最大气血+200。","yellow");
			
		}
		//炼体
		else if(player.myjingjie==Player.Jingjie.Lianti)
		{
			// The second step adds guard and protection, plus the first maximum inner energy.
			player.basicQili+=30;
			player.basictili++;
			player.basicDongcha +=30;
			player.basicGedang+=30;
			player.basicHuti+=30;
			player.maxhp+=100;
			player.maxneiyuan+=200;
			player.myjingjie = Player.Jingjie.Lianqi;
			clickmanager.Instance.talkfunction("你正冲击丹田，忽而感到丹田一热，一股热浪涌向全身，四肢百骸都浸润在暖流之中——","green");
			clickmanager.Instance.talkfunction("你踏入炼气境界。气力+30，洞察+30，格挡+30，护体+30，最大气血+100，最大内元+200，最大体力+1","yellow");
			
		}
		//炼气
		else if(player.myjingjie==Player.Jingjie.Lianqi)
		{
			// The third step raises all six combat attributes by 40 and stamina by 2.
			player.basicKuangbao+=40;
			player.basicLingdong+=40;
			player.basicQili+=40;
			player.basicDongcha+=40;
			player.basicGedang+=40;
			player.basicHuti+=40;
			player.basictili+=2;
			player.maxhp+=250;
			player.maxneiyuan+=250;
			player.myjingjie = Player.Jingjie.Zhuji;
			clickmanager.Instance.talkfunction("你正冲击丹田，忽而感到丹田一热，一股热浪涌向全身，四肢百骸都浸润在暖流之中——","green");
			clickmanager.Instance.talkfunction("你踏入筑基境界。全战斗属性+40，最大气血+250，最大内元+250，最大体力+2","yellow");
			
		}
	}
	//奖励领悟技能
	public void awardlingwujineng(string skillname)
	{
		// The message is shown before the skill is stored in Skillpanel.
		clickmanager.Instance.talkfunction("你已经领悟了"+skillname+"!","yellow");
		Skillpanel.Instance.StoreSkill(skillname);
	}
	//奖励灵根炼化
	public void awardlianhua(ItemUI linggenitemui)
	{
		// Each step needs basicwudao lingyuan, so lingyuan never goes below zero.
		if(Player.Instance.lingyuan>=Player.Instance.basicwudao)
		{
			// Example: lingyuan 10 and basicwudao 10 passes here and leaves 0. The same amount
			// becomes linggen experience, and SetItem redraws the slot.
			clickmanager.Instance.talkfunction("你消耗了"+Player.Instance.basicwudao+"点灵气，融入灵根。","yellow");
			Player.Instance.lingyuan-=Player.Instance.basicwudao;
			(linggenitemui.Item as linggen).GetExp(Player.Instance.basicwudao);
			(linggenitemui.Item as linggen).Update();
			linggenitemui.SetItem(linggenitemui.Item,1);
		}
		else
		{
			Player.Instance.state = Player.zhuantaiputong.idle;
			clickmanager.Instance.talkfunction("你体内的灵气已经消耗殆尽，无法炼化灵根。","red");
			
		}
	}
	//奖励灵田填充经验
	public void awardantian(ItemUI linggenitemui)
	{
		// The test needs strictly more than basicwudao, so with lingyuan 10 and basicwudao 10 this
		// takes the idle branch.
		if(Player.Instance.lingyuan-Player.Instance.basicwudao>0)
		{
			clickmanager.Instance.talkfunction("你消耗了"+Player.Instance.basicwudao+"点灵气，填入丹田。","yellow");
			Player.Instance.lingyuan-=Player.Instance.basicwudao;
			(linggenitemui.Item as linggen).GetExp(Player.Instance.basicwudao);
			(linggenitemui.Item as linggen).Update();
			linggenitemui.SetItem(linggenitemui.Item,1);
		}
		else
		{
			Player.Instance.state = Player.zhuantaiputong.idle;
			clickmanager.Instance.talkfunction("你体内的灵气已经消耗殆尽。","red");
		}
	}
		//奖励功法
	public void awardxiulian(SkilitemUI skillitemui)
	{
		// The same strict lingyuan test gates skill training. On success basicwudao becomes skill
		// experience, the skill updates and its UI slot is redrawn.
		if(Player.Instance.lingyuan-Player.Instance.basicwudao>0)
		{
			skillitemui.Item.setExp(Player.Instance.basicwudao);
			skillitemui.Item.Update();
			skillitemui.SetItem(skillitemui.Item);
		}
		else
		{
			Player.Instance.state = Player.zhuantaiputong.idle;
			clickmanager.Instance.talkfunction("你体内的实战历练已经消耗殆尽。","red");
		}
	}
	//事件类奖励
	public void recoverformbinsi()
	{
		// Find returns the matching string or null, so this tests whether the near-death tag is in
		// idlelist.
		if(player.idlelist.Find(a=>a=="<濒死>")!=null)
		{
			player.idlelist.Remove("<濒死>");
			clickmanager.Instance.talkfunction("虚空灵魂：怎么回事小老弟，怎么搞成这个样子？","green");
			clickmanager.Instance.talkfunction("虚空灵魂朝你眉心一点，你从濒死状态恢复过来。","yellow");
			// These go through the normal recovery paths, so the 10 points apply only below max
			// and are clamped.
			recoverlife(10);
			recoverzhenqi(10);
			clickmanager.Instance.talkfunction("气血和真气恢复了少许。","yellow");
		}
		else
		{
			clickmanager.Instance.talkfunction("虚空灵魂：武道之途要潜心修炼，没事别来烦我。");
		}
	}

	//废弃矿场事件
	public void isfindbody()
	{
		//第一次给些小道具
		if(MissionData.Instance.missiondic["isgetfromshiti"]==0)
		{
			// Items 19 and 99 go straight into the Knapsack; the flag set below makes this a
			// once-only reward.
			getitemintiems(19);
			getitemintiems(99);
			clickmanager.Instance.talkfunction("一团<color=yellow>混沌灵气</color>从尸骨中飞散出来。你找到一本<color=yellow>王八心法</color>。");

			MissionData.Instance.missiondic["isgetfromshiti"]=1;
		}
		else
		{
			clickmanager.Instance.talkfunction("这不过剩余一堆枯骨，你还想要得到什么呢？","green");
		}
	}
	//刚开始的历练瓶子，上古筑基材料测试
	public void firstitems()
	{
		// One id from 28 to 30 goes into the Chest with five fixed ids. There is no flag check
		// here, so each call stores another full set.
		int first = UnityEngine.Random.Range(28,31);
		Chest.Instance.StoreItem(first);
		Chest.Instance.StoreItem(127);
		Chest.Instance.StoreItem(128);
		Chest.Instance.StoreItem(32);
		Chest.Instance.StoreItem(17);
		Chest.Instance.StoreItem(140);
		Knapsack.Instance.StoreItem(18);
	}
	//婆婆给些小钱
	public void firstgetmoney()
	{
		//第一次给些小钱
		if(MissionData.Instance.missiondic["isgivemoney"]==0)
		{
			// The first gift is 60 to 119 coins, and the flag below makes it happen once.
			int shenglingshi = UnityEngine.Random.Range(60,120);
			player.CoinAmount +=shenglingshi;
			clickmanager.Instance.talkfunction("你朝老婆婆问好，不料老婆婆忽然哭泣起来。","green");
			clickmanager.Instance.talkfunction("婆婆：那边说话的是谁，是不是我的小阿福？","yellow");
			clickmanager.Instance.talkfunction("你连忙道：不是，不是，我不是什么阿福——","green");
			clickmanager.Instance.talkfunction("婆婆哭道:你想要离开这小地方，想要成为修真者，婆婆再也不拦你，婆婆让你走，拿走，这是盘缠——","yellow");
			clickmanager.Instance.talkfunction("你得到"+shenglingshi+"碎灵石，一脸茫然。","green");
			MissionData.Instance.missiondic["isgivemoney"]=1;
		}
		else
		{
			// The later roll is 1 to 19: a 3 (1 in 19) pays 1–3 coins, 15 to 19 (5 in 19) gives a
			// warning line, and the other 13 values give the no-money line.
			int random = UnityEngine.Random.Range(1,20);
			if(random==3)
			{
				int coins = UnityEngine.Random.Range(1,4);
				player.CoinAmount+=coins;
				clickmanager.Instance.talkfunction("婆婆：阿福啊——婆婆这里还有"+coins+"个铜板的零钱,你去给自己买点好吃的","yellow");
			}
			else if(random>=15)
			{
				clickmanager.Instance.talkfunction("婆婆：这南边的黄泥洞你可别乱走，洞里有妖怪。","green");
			}
			else
			{
				clickmanager.Instance.talkfunction("婆婆：阿福啊——婆婆老了，一分钱也没有了。","green");
			}
		}
	}

	/// <summary>
	/// The branch depends on holding the hammer and on the isgivehamer flag. Holding it with the
	/// flag at 0 sets the flag; lacking it with the flag at 0 repeats the request; once the flag is
	/// 1, only thanks follow.
	/// </summary>
	public void ishavehammer()
	{
		//没给
		if(Knapsack.Instance.returnifeuqiment("小锤子")&&MissionData.Instance.missiondic["isgivehamer"]==0)
			{
				MissionData.Instance.missiondic["isgivehamer"]=1;
				clickmanager.Instance.talkfunction("金大锤：没想到你真的帮我找回来了，既然如此这把小锤子就送给你了，后院的破熔炉你可以随便用了。","yellow");
			}
			//没给
		else if(!Knapsack.Instance.returnifeuqiment("小锤子")&&MissionData.Instance.missiondic["isgivehamer"]==0)
				{
					clickmanager.Instance.talkfunction("金大锤：我丢弃了一把小锤子在矿场里，那可是我当初才学打铁就带在身上的,不知道谁能帮我找到","yellow");
				}	//给了背包里没了
		else
				{
					clickmanager.Instance.talkfunction("金大锤：嘿嘿，你这小子真不错！","green");
				}
	}
	/// <summary>
	/// On the first call the flag is set and the given CharacterUI's GameObject is destroyed; later
	/// calls only show dialogue.
	/// </summary>
	public void issongdoctor(CharacterUI characterui)
	{
		if(MissionData.Instance.missiondic["isfinddocter"]==0)
		{
			MissionData.Instance.missiondic["isfinddocter"]=1;
			clickmanager.Instance.talkfunction("赤脚大夫：救命啊——救命啊，我被困在这里了！还好有你来救我了，我是这一代的赤脚医生，溜了，溜了。","yellow");
			clickmanager.Instance.talkfunction("赤脚大夫一溜烟似的跑了。","yellow");
			GameObject.Destroy(characterui.gameObject);
		}
		else
		{
			clickmanager.Instance.talkfunction("赤脚大夫：幸好有你救了我，那妖怪把我困在那里，我都要吓尿了。","yellow");
		}
	}

	public void isgivemeaat()
	{
		// The reward needs both checks: the item must be present and removeitems must report
		// success.
		if(Knapsack.Instance.returnifeuqiment("狗肉"))
		{
				if(Knapsack.Instance.removeitems("狗肉",1))
				{		
						clickmanager.Instance.talkfunction("屠三：哈哈，这下子我有口福了,给你一份杀猪刀法残页。","yellow");
						// A one-element array makes getmaterial always pick id 54, and it prints
						// that material's name.
						int[] materialarray = {54};
						Instance.getmaterial(materialarray);
				}
		}
		else
		{
				clickmanager.Instance.talkfunction("屠三：这两天村里的野狗叫的很凶，你要是给我带点狗肉来，我就教你一点祖传的杀猪刀法。","yellow");
		}
	}
}
