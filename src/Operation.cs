/*
 * Drives the player's timed activities (adventuring, mining, work, herb gathering, fishing,
 * hunting, breathing practice, healing and several cultivation tasks) from one frame loop keyed on
 * Player.Instance.state. Each activity has a toggle method that checks requirements and moves the
 * player between idle and that state, and an "in" method that Update runs every frame while the
 * state holds. Every "in" method adds frame time to one shared round timer and hands off to a
 * settlement method when the round length is reached. The settlement methods roll
 * UnityEngine.Random and call Award, Player and clickmanager to grant rewards and print messages.
 * The skill, skillitemui and itemui fields carry the target chosen at start over to those
 * settlement calls.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Operation : MonoBehaviour {


	//单例对象
	public static Operation _instance;
	public static Operation Instance{
		get{
			return _instance;
		}
	}
	//计时器
	float operationindex;
	//远程文字提示间隔计时器
	float tiptime;
	//临时技能数据
	Skill skill;
	//临时技能面板对象
	SkilitemUI skillitemui;
	//临时物品面板对象
	ItemUI itemui;
	//全部包裹
	public Transform Allbagpart;
	//地图名字文字控件对象
	public Text Maintitletext;
	//探险花费时间
	float adventruetime=18f;
	//挖矿耗费时间
	float digtime=13f;
	//打工耗费时间
	float worktime=13f;
	//采药耗费时间
	float collectherbtime=13f;
	//钓鱼耗费时间
	float fishtime=13f;
	//狩猎耗费时间
	float hunttime=13f;
	//吐纳修炼耗费时间
	float tunatime=8f;
	//调息疗伤耗费时间
	float recovertime=7f;
	//突破技能耗费时间
	float tuposkilltime=13f;
	//修炼技能耗费时间
	float xiuliantime=13f;
	//炼化灵根耗费时间
	float lianhuatime=13f;
	//滋补丹田耗费时间
	float dantiantime=13f;
	//生机蕴养耗费时间
	float shengjitime=13f;
	//吸收灵宝耗费时间
	float xishoutime=8f;
	//领悟技能耗费时间
	float lingwutime=8f;
	/// <summary>
	/// Registers the singleton. Awake runs before any Start, so Start methods in other scripts can
	/// use Operation.Instance.
	/// </summary>
	void Awake(){
		//唯一单例对象
		_instance = this;
	}
	/// <summary>
	/// 每帧刷新进入各项状态刷新
	/// </summary>
	void Update(){
		//闲下来时轮次计时归零，下一件事从头计时
		if (Player.Instance.state == Player.zhuantaiputong.idle) {
			operationindex = 0;
		}
		// The states rule each other out, so at most one of the handlers below runs per frame. A
		// handler that sets the state to idle cannot trigger a second handler in the same frame,
		// because the idle check has already run.
		if (Player.Instance.state == Player.zhuantaiputong.advantrue) {
			inadventure ();
		}
		if (Player.Instance.state == Player.zhuantaiputong.wakuang) {
			indigore ();
		}
		if (Player.Instance.state == Player.zhuantaiputong.dagong) {
			inwork ();
		}
		if (Player.Instance.state == Player.zhuantaiputong.caiyao) {
			incollectherb ();
		}
		if (Player.Instance.state == Player.zhuantaiputong.diaoyu) {
			infish ();
		}
		if (Player.Instance.state == Player.zhuantaiputong.hunt) {
			inhunt ();
		}
		if (Player.Instance.state == Player.zhuantaiputong.tuna) {
			intuna ();
		}
		if (Player.Instance.state == Player.zhuantaiputong.liaoshang) {
			inrecover ();
		}
		if (Player.Instance.state == Player.zhuantaiputong.tuposkill) {
			intuposkill ();
		}
		if (Player.Instance.state == Player.zhuantaiputong.lianhua) {
			inlianhua ();
		}
		if (Player.Instance.state == Player.zhuantaiputong.dantian) {
			indantian ();
		}
		if (Player.Instance.state == Player.zhuantaiputong.shengji) {
			inshengji ();
		}
		if (Player.Instance.state == Player.zhuantaiputong.xishou) {
			inxishou ();
		}
		if (Player.Instance.state == Player.zhuantaiputong.lingwu) {
			inlingwu ();
		}
		if (Player.Instance.state == Player.zhuantaiputong.xiulian) {
			inxiulian ();
		}
	}
	/// <summary>
	/// 判断是否会技能且拥有装备
	/// </summary>
	/// <returns><c>true</c>, if isok was returned, <c>false</c> otherwise.</returns>
	/// <param name="skillname">技能名字</param>
	/// <param name="toolname">装备名字</param>
	public bool returnisok(string skillname,string toolname){
		// The skill is checked before the equipment, so a player lacking both only sees the
		// missing-skill message.
		if (Skillpanel.Instance.judgeifhaveskill (skillname)) {
			if (CharacterPanel.Instance.returnifeuqiment (toolname)) {
				return true;
			} else {
				clickmanager.Instance.talkfunction ("你没有装备"+toolname+"!", "red");
			}
		} else {
			clickmanager.Instance.talkfunction ("你还不会" + skillname + "!", "red");
		}
		return false;
	}
	/// <summary>
	/// 判断操作是否可行
	/// </summary>
	/// <returns><c>true</c>, if judgeable was ok, <c>false</c> otherwise.</returns>
	/// <param name="operation">想要进行的操作名</param>
	public bool judgeable(string operation){
		// Any operation name not listed returns false and prints nothing.
		switch (operation) {
		case "挖矿":
			return returnisok ("采矿术","鹤嘴锄");
		case "采药":
			return returnisok ("采集术","小铲子");
		case "钓鱼":
			return returnisok ("钓术","钓竿");
		case "打猎":
			return returnisok ("猎术","猎弓");
		case "锻造":
			return returnisok ("锻造术","小锤子");
		case "炼丹":
			return returnisok ("炼丹术","丹炉盖");
		}
		return false;
	}
	/// <summary>
	/// 探险操作方法。
	/// </summary>
	public void adeventrue(){
		
		//提示一下还有几块干粮
		clickmanager.Instance.talkfunction (string.Format("你身上还有{0}块干粮。",judgementfood()), "green");
		
		//刷新计时器
		tiptime = 0;
		
		//切换操作
		if (Player.Instance.state == Player.zhuantaiputong.idle) {
			//如果没有食物了弹出弹框，否则进入探险状态
			if (judgementfood() != 0) {
				// The food amount is read a second time here, so the start depends on the bag as
				// it is at the moment of the call.
				clickmanager.Instance.talkfunction(string.Format("你准备好了干粮，开始在{0}周边的野外进行进行四处探险！",Maintitletext.text), "green");
				Player.Instance.state = Player.zhuantaiputong.advantrue;
			} else {
				clickmanager.Instance.talkfunction("你身上没有任何口粮了，无法进行探险！", "red");
			}
			
		} else if (Player.Instance.state == Player.zhuantaiputong.advantrue) {
			
			// Toggling during an adventure stops it but still prints the food count above first.
			clickmanager.Instance.talkfunction(string.Format("你停止了在{0}的探险！",Maintitletext.text), "green");
			Player.Instance.state = Player.zhuantaiputong.idle;

		}
		
	}
	/// <summary>
	/// 探险状态方法
	/// </summary>
	public void inadventure(){
		//如果食物大于0
		if (judgementfood () != 0) {
			// The food check runs every frame. If the rations run out partway through a round, the
			// adventure ends at once and the round does not pay out.
			operationindex += Time.deltaTime;
			tiptime += Time.deltaTime;
			
			//每隔五秒的时候提示一下
			if (tiptime >= 5) {
				clickmanager.Instance.talkfunction(string.Format("你四处查看，在{0}周边的野外进行游历。",Maintitletext.text), "green");
				tiptime = 0;
			}
			
			//计时器什么时候探险
			if (operationindex >= adventruetime) {
				// Awards the round and then counts it toward food use. With rounds of 18 seconds
				// and a ration taken every 10 rounds, one ration lasts about 180 seconds of
				// adventuring.
				operationindex = 0;
				//机率，奖励进行
				judgeaward ();
				//探险次数计算体力消耗干粮
				foodreduce ();
			}
			
		} else {
			clickmanager.Instance.talkfunction("身上的粮食不够了,你停止了探索。", "red");
			Player.Instance.state = Player.zhuantaiputong.idle;
		}
	}
	/// <summary>
	/// 探险给的奖励，12狼，14宝箱，大于25地图，18钱袋
	/// </summary>
	public void judgeaward(){
		// The integer Range excludes its upper bound, so n is 1 to 29. Values 18, 12, 14 and 4
		// each have a 1 in 29 chance, 26 to 29 together have 4 in 29, and the other 21 values fall
		// through to the plain gain. For example, n = 27 reaches the new-map branch.
		int n = UnityEngine.Random.Range (1, 30);
		//出钱袋
		if (n == 18) {
			clickmanager.Instance.talkfunction ("你翻找瓦片，无意中捡到别人遗落的钱袋。", "yellow");
			Award.Instance.awardmoney (1, 20, 5);
		}
		//遇到狼
		else if (n == 12) {
			clickmanager.Instance.talkfunction ("你与一头野兽不期而遇，你和它大战一场！", "red");
			Award.Instance.awardexp (1, 20, Player.Instance.basicwudao);
		}
		//木箱子
		else if (n == 14) {
			clickmanager.Instance.talkfunction ("你运气太好了，发现一个遗落在野外的箱子！", "yellow");
			Award.Instance.getiteminitemsforchest (11, 12, 13);
		}
		//探索新地图
		else if (n >25) {
			// awardnewmap gets the current place name, then the inventory map view is refreshed.
			Award.Instance.awardnewmap (Maintitletext.text);
			InventoryManager.Instance.setmap ();

		}
		//灵物
		else if (n == 4) {
			clickmanager.Instance.talkfunction ("你无意中闯入一处灵气充溢的宝地！", "yellow");
			Award.Instance.awardmana (1,20, Player.Instance.basicmingwu);
		}//普通经验
		else {
			clickmanager.Instance.talkfunction ("你忙活了半天，没有什么收获。", "green");
			//战斗历练
			Player.Instance.shizhanglilian += Player.Instance.basicwudao;
			//灵气
			Player.Instance.lingyuan += Player.Instance.basicmingwu;
			clickmanager.Instance.talkfunction (string.Format ("出了一身臭汗，体质微微提升，实战历练增加了<color=yellow>{0}</color>，灵气增加了<color=yellow>{1}</color>",Player.Instance.basicwudao,Player.Instance.basicmingwu), "green");
		}
		
	}
	/// <summary>
	/// 判断干粮是否足够
	/// </summary>
	/// <returns>干粮数量</returns>
	private int judgementfood(){
		
		// Only the first slot holding an item named 干粮 counts, and its stack Amount is returned.
		// It returns 0 when no slot holds rations, which blocks or ends an adventure.
		foreach (Transform g in Allbagpart) {
			
			// The short-circuit skips empty slots before GetChild(0) is read.
			if (g.childCount > 0 && g.GetChild (0).GetComponent<ItemUI> ().Item.Name == "干粮") {
				return g.GetChild (0).GetComponent<ItemUI> ().Amount;
			}
		}
		return 0;
	}
	/// <summary>
	/// 消耗干粮
	/// </summary>
	private void foodreduce(){
		// The round count is kept in MissionData.missiondic under "advantruetime", so it lives
		// outside this component and survives between separate adventures.
		MissionData.Instance.missiondic ["advantruetime"]++;
		// A ration is only due on the round that brings the count to exactly 10.
		if (MissionData.Instance.missiondic ["advantruetime"] == 10) {
			foreach (Transform g in Allbagpart) {

				if (g.childCount > 0 && g.GetChild (0).GetComponent<ItemUI> ().Item.Name == "干粮") {
					Itemmanager.Instance.destroyitem (g.GetChild (0).GetComponent<ItemUI> ());
					// The count goes back to zero only inside the branch that finds a ration slot.
					MissionData.Instance.missiondic ["advantruetime"] = 0;
					 clickmanager.Instance.talkfunction ("消耗了一份干粮。", "red");
					// Stops after the first matching slot, so one ration is handed to
					// Itemmanager.destroyitem per due round.
					break;
				}
			}
		}
	}
	/// <summary>
	/// 挖矿操作方法
	/// </summary>
	public void digore(){
		
		//如果没有工作，进行挖矿操作
		if (Player.Instance.state == Player.zhuantaiputong.idle&&judgeable("挖矿")) {
			// judgeable runs only when the player is idle, because && short-circuits. If it fails,
			// the messages come from returnisok and the state stays idle.
			clickmanager.Instance.talkfunction("你挥舞锄头，开始挖矿了。", "green");
			Player.Instance.state = Player.zhuantaiputong.wakuang;
		} else if (Player.Instance.state == Player.zhuantaiputong.wakuang) {
			clickmanager.Instance.talkfunction("你放下了锄头，停止挖矿。", "green");
			Player.Instance.state = Player.zhuantaiputong.idle;
		}
	}
	/// <summary>
	/// 挖矿过程方法
	/// </summary>
	public void indigore(){
		operationindex += Time.deltaTime;
		tiptime += Time.deltaTime;		
		//每隔五秒的时候提示一下
		if (tiptime >= 5) {
			clickmanager.Instance.talkfunction("你挥汗如雨，又是一锄头下去，似乎碰到了什么东西。", "green");
			tiptime = 0;
		}
		
		//计时器什么时候挖矿
		if (operationindex >= digtime) {
			operationindex = 0;
			// Mining rounds have no end condition here. The state lasts until digore is toggled
			// again or stopidle is called.
			getore ();
		}
		
	}
	/// <summary>
	/// 挖矿奖励方法
	/// </summary>
	public void getore(){
		// n runs from 1 to 99, so the ore roll hits on n == 10 with odds of 1 in 99. On a hit
		// Award.getmaterial draws from the oreids pool.
		int n=UnityEngine.Random.Range(1,100);
		int[] oreids=new int[]{5,6,18,20,21};
		if (n == 10) {
			Award.Instance.getmaterial (oreids);
		} else {
			clickmanager.Instance.talkfunction("原来只是一块花岗岩，你扔开它，继续挖。", "yellow");
		}
		// Spirit energy is added on every round, whether or not ore was found.
		Player.Instance.lingyuan += Player.Instance.basicmingwu;
		clickmanager.Instance.talkfunction (string.Format("你调整气息，感觉到随着辛苦劳动，体内灵气有所增加，灵气增加了<color=yellow>{0}</color>。",Player.Instance.basicmingwu), "green");

	}
	/// <summary>
	/// 打工操作方法
	/// </summary>
	public void work(){
		//如果没有工作，进行打工操作
		if (Player.Instance.state == Player.zhuantaiputong.idle) {
			// Work needs no skill or tool check, unlike mining and the other gathering jobs.
			clickmanager.Instance.talkfunction("你开始干起了活。", "green");
			Player.Instance.state = Player.zhuantaiputong.dagong;
		} else if (Player.Instance.state == Player.zhuantaiputong.dagong) {
			clickmanager.Instance.talkfunction("你放下了手头的工作，长舒了一口气。", "green");
			// Pay is settled before the state is set to idle. Leaving work through stopidle skips
			// getmoney, so the round count stays in MissionData until the next time work is
			// toggled off.
			getmoney ();
			Player.Instance.state = Player.zhuantaiputong.idle;
		}
	}
	/// <summary>
	/// 打工过程方法
	/// </summary>
	public void inwork(){
		operationindex += Time.deltaTime;
		tiptime += Time.deltaTime;
		//每隔五秒的时候提示一下
		if (tiptime >= 5) {
			clickmanager.Instance.talkfunction("你忙忙碌碌，累的满头大汗。", "green");
			tiptime = 0;
		}
		//计时器什么时候打工
		if (operationindex >= worktime) {
			operationindex = 0;
			// Work gives nothing per round and only counts finished rounds. For example, about 40
			// seconds of work completes 3 rounds of 13 seconds.
			MissionData.Instance.missiondic ["worktime"] += 1;
		}
	}
	/// <summary>
	/// 获得工钱奖励
	/// </summary>
	public void getmoney(){
		// Pays for all finished rounds in one call, scaled by basiccaiyuan, then clears the count
		// so they cannot be paid twice. With zero finished rounds only a refusal message is shown.
		if (MissionData.Instance.missiondic ["worktime"] > 0) {
			Award.Instance.awardmoneyall (MissionData.Instance.missiondic ["worktime"], Player.Instance.basiccaiyuan);
			MissionData.Instance.missiondic ["worktime"] = 0;

		} else {
			clickmanager.Instance.talkfunction("你这急性子，还没干一会儿活就惦记着工钱，店掌柜气的一个子也没给你。", "green");
		}
	}
	/// <summary>
	/// 采药操作方法
	/// </summary>
	public void collectherb(){
		// Same start and stop pattern as digore: the requirement check only runs when idle.
		if (Player.Instance.state == Player.zhuantaiputong.idle&&judgeable("采药")) {
			clickmanager.Instance.talkfunction("你撸起袖子，想要从杂草丛中辨识出一株草药来。", "green");
			Player.Instance.state = Player.zhuantaiputong.caiyao;
		} else if (Player.Instance.state == Player.zhuantaiputong.caiyao) {
			clickmanager.Instance.talkfunction("你擦擦额头上的汗，收起了收集草药的小铲子。", "green");
			Player.Instance.state = Player.zhuantaiputong.idle;
		}
	}
	/// <summary>
	/// 采药过程方法
	/// </summary>
	public void incollectherb(){
		operationindex += Time.deltaTime;
		tiptime += Time.deltaTime;		
		//每隔五秒的时候提示一下
		if (tiptime >= 5) {
			clickmanager.Instance.talkfunction("你似乎发现了一株不一样的植物，光彩与一般植物不同，你连忙细细辨认。", "green");
			tiptime = 0;
		}
		
		//计时器什么时候采药
		if (operationindex >= collectherbtime) {
			operationindex = 0;
			getherb ();
		}
		
	}
	/// <summary>
	/// 采药奖励方法
	/// </summary>
	public void getherb(){
		// Same 1 in 99 odds as mining. The seed pool is the ids in seedids.
		int n=UnityEngine.Random.Range(1,100);

		// Award.getmaterialseed draws from this pool on a hit.
		int[] seedids=new int[]{1,2,3,4,5,6,7,8};
		if (n == 10) {
			Award.Instance.getmaterialseed (seedids);
		} else {
			clickmanager.Instance.talkfunction("你一拍脑袋，这不就是一株狗尾巴草吗，白忙活一场。", "yellow");
		}
		Player.Instance.lingyuan += Player.Instance.basicmingwu;
		clickmanager.Instance.talkfunction (string.Format("你调整气息，感觉到随着辛苦劳动，体内灵气有所增加，灵气增加了<color=yellow>{0}</color>。",Player.Instance.basicmingwu), "green");
		
	}
	/// <summary>
	/// 钓鱼
	/// </summary>
	public void fish(){
		//如果没有工作，进行钓鱼操作
		if (Player.Instance.state == Player.zhuantaiputong.idle&&judgeable("钓鱼")) {
			// Same start and stop pattern as digore, using the fishing skill and rod requirement.
			clickmanager.Instance.talkfunction("你披上一袭蓑衣，抛出鱼竿，开始钓鱼。", "green");
			Player.Instance.state = Player.zhuantaiputong.diaoyu;
		} else if (Player.Instance.state == Player.zhuantaiputong.diaoyu) {
			clickmanager.Instance.talkfunction("你收起鱼竿，背着一箩筐鱼满载而归。", "green");
			Player.Instance.state = Player.zhuantaiputong.idle;
		}
	}
	/// <summary>
	/// 钓鱼过程
	/// </summary>
	public void infish(){
		operationindex += Time.deltaTime;
		tiptime += Time.deltaTime;
		//每隔五秒的时候提示一下
		if (tiptime >= 5) {
			clickmanager.Instance.talkfunction("浮标一沉一浮，好像有鱼上钩了。", "green");
			tiptime = 0;
		}
		//计时器什么时候钓鱼
		if (operationindex >= fishtime) {
			operationindex = 0;
			getfish ();
		}
	}
	/// <summary>
	/// 钓鱼奖励
	/// </summary>
	public void getfish(){
		// Fishing odds are also 1 in 99 (n == 10 out of 1..99), and a hit calls getorematerial
		// with 46 and 50.
		int n=UnityEngine.Random.Range(1,100);
		if (n == 10) {
			Award.Instance.getorematerial (46, 50);
		} else {
			clickmanager.Instance.talkfunction("你刚中带柔，用力一拉鱼竿，结果只是一节枯木。", "yellow");
		}
		// As with mining and herbs, spirit energy is granted every round.
		Player.Instance.lingyuan += Player.Instance.basicmingwu;
		clickmanager.Instance.talkfunction (string.Format("你调整气息，感觉到随着辛苦劳动，体内灵气有所增加，灵气增加了<color=yellow>{0}</color>。",Player.Instance.basicmingwu), "green");
	}
	/// <summary>
	/// 打猎
	/// </summary>
	public void hunt(){
		//如果没有工作，进行打猎操作
		if (Player.Instance.state == Player.zhuantaiputong.idle&&judgeable("打猎")) {
			// Same start and stop pattern as digore, using the hunting skill and bow requirement.
			clickmanager.Instance.talkfunction("你悄悄潜伏在兽群周围，将猎弓拉满。", "green");
			Player.Instance.state = Player.zhuantaiputong.hunt;
		} else if (Player.Instance.state == Player.zhuantaiputong.hunt) {
			clickmanager.Instance.talkfunction("你将猎弓收入行囊，拖着猎物满载而归。", "green");
			Player.Instance.state = Player.zhuantaiputong.idle;
		}
	}
	/// <summary>
	/// 打猎过程
	/// </summary>
	public void inhunt(){
		operationindex += Time.deltaTime;
		tiptime += Time.deltaTime;
		//每隔五秒的时候提示一下
		if (tiptime >= 5) {
			clickmanager.Instance.talkfunction("你将猎弓对准一头正在食草的野兽，弓箭一触即发。", "green");
			tiptime = 0;
		}
		//计时器什么时候打猎
		if (operationindex >= hunttime) {
			operationindex = 0;
			gethunt ();
		}
	}
	/// <summary>
	/// 打猎奖励
	/// </summary>
	public void gethunt(){
		// n runs from 1 to 19, so n > 18 means only 19, a 1 in 19 chance. That is far more often
		// than the 1 in 99 of mining or fishing.
		int n=UnityEngine.Random.Range(1,20);
		if (n > 18) {
			// On a hit, Award.getmaterial picks from this list of 13 material ids.
			Award.Instance.getmaterial(new int[]{ 8, 10, 11, 13, 14, 17,22,24, 26, 27, 30,31,33 });
		} else {
			clickmanager.Instance.talkfunction("弓箭“嗖——”的一声，结果射了个空。", "yellow");
		}
		// Hunting adds combat practice (basicwudao) every round rather than spirit energy.
		Player.Instance.shizhanglilian += Player.Instance.basicwudao;
		clickmanager.Instance.talkfunction (string.Format("你抬了抬酸痛的手臂，对战斗有所领悟，实战历练增加了<color=yellow>{0}</color>。",Player.Instance.basicwudao), "green");
	}
	/// <summary>
	/// 修炼
	/// </summary>
	public void tuna(){
		// Breathing practice has no requirements and runs until toggled again or stopidle is
		// called.
		if (Player.Instance.state == Player.zhuantaiputong.idle) {
			clickmanager.Instance.talkfunction("你深吸一口气，盘腿坐下，开始吐纳天地灵气。", "green");
			Player.Instance.state = Player.zhuantaiputong.tuna;
		} else if (Player.Instance.state == Player.zhuantaiputong.tuna) {
			clickmanager.Instance.talkfunction("你眼睛忽然睁开，将全身灵气收入丹田，只觉得神清气爽。", "green");
			Player.Instance.state = Player.zhuantaiputong.idle;
		}
	}
	/// <summary>
	/// 修炼过程
	/// </summary>
	public void intuna(){
		operationindex += Time.deltaTime;
		tiptime += Time.deltaTime;
		//每隔五秒的时候提示一下
		if (tiptime >= 5) {
			clickmanager.Instance.talkfunction("天地灵气朝你慢慢汇集。", "green");
			tiptime = 0;
		}
		//计时器什么时候
		if (operationindex >= tunatime) {
			operationindex = 0;
			gettuna ();
		}
	}
	/// <summary>
	/// 修炼奖励
	/// </summary>
	public void gettuna(){
		// Adds both base stats as spirit energy. For example, basicmingwu 3 and basicwudao 5 give
		// 8 per 8-second round.
		Player.Instance.lingyuan += Player.Instance.basicmingwu+Player.Instance.basicwudao;
		clickmanager.Instance.talkfunction (string.Format("天地灵气顺着经脉流入你体内，灵气增加了<color=yellow>{0}</color>。",Player.Instance.basicmingwu+Player.Instance.basicwudao), "green");
	}
	/// <summary>
	/// 疗伤
	/// </summary>
	public void recover(){
		// Healing prints no periodic flavour message, so inrecover does not touch tiptime.
		if (Player.Instance.state == Player.zhuantaiputong.idle) {
			clickmanager.Instance.talkfunction("你席地而坐，运用灵力恢复气血和真气。", "green");
			Player.Instance.state = Player.zhuantaiputong.liaoshang;
		} else if (Player.Instance.state == Player.zhuantaiputong.liaoshang) {
			clickmanager.Instance.talkfunction("你感到全身洋溢着热流，身体得到和很好的恢复。", "green");
			Player.Instance.state = Player.zhuantaiputong.idle;
		}
	}
	/// <summary>
	/// 疗伤过程
	/// </summary>
	public void inrecover(){
		operationindex += Time.deltaTime;
		//计时器什么时候
		if (operationindex >= recovertime) {
			operationindex = 0;
			getrecover ();
		}
	}
	/// <summary>
	/// 疗伤奖励
	/// </summary>
	public void getrecover(){
		// Restores a fifth of the maximum HP per 7-second round. For example, TernalHp 250 gives
		// (int)(0.2f * 250) = 50, so 5 rounds from zero. A maximum below 5 truncates the step to
		// 0.
		if (Player.Instance.currenthp < CharacterPanel.Instance.TernalHp) {
			Player.Instance.currenthp += (int)(0.2f * CharacterPanel.Instance.TernalHp);
			clickmanager.Instance.talkfunction ("气血恢复了"+(int)(0.2f * CharacterPanel.Instance.TernalHp)+"。", "green");
			// Overshoot is clamped to the maximum, so the equality check below can succeed.
			if(Player.Instance.currenthp>CharacterPanel.Instance.TernalHp){
				clickmanager.Instance.talkfunction ("气血恢复了满了。", "yellow");
				Player.Instance.currenthp=CharacterPanel.Instance.TernalHp;
			}
		}
		// Inner energy uses the same 20% step and clamp against TernalMp.
		if (Player.Instance.currentneiyuan < CharacterPanel.Instance.TernalMp) {
			Player.Instance.currentneiyuan += (int)(0.2f*CharacterPanel.Instance.TernalMp);
			clickmanager.Instance.talkfunction ("真气恢复了"+(int)(0.2f*CharacterPanel.Instance.TernalMp)+"。", "green");
			if(Player.Instance.currentneiyuan>CharacterPanel.Instance.TernalMp){
				clickmanager.Instance.talkfunction ("真气恢复了满了。", "yellow");
				Player.Instance.currentneiyuan=CharacterPanel.Instance.TernalMp;
			}
		}
		// Healing ends by itself only when both values exactly equal their maximums, so a player
		// already full gets sent back to idle after the first round.
		if (Player.Instance.currenthp == CharacterPanel.Instance.TernalHp && Player.Instance.currentneiyuan==CharacterPanel.Instance.TernalMp) {
			Player.Instance.state = Player.zhuantaiputong.idle;
			clickmanager.Instance.talkfunction ("你的身体状体已经恢复到了巅峰。", "yellow");
		}
	}
	/// <summary>
	/// 突破技能
	/// </summary>
	public void tuposkill(SkilitemUI skillitemuiget){
		// tuposkill sets skillitemui only when starting. Toggling off keeps the old value, which
		// xiulian may later overwrite.
		if (Player.Instance.state == Player.zhuantaiputong.idle) {
			InventoryManager.Instance.tiptalk ("你开始突破技能。");
			clickmanager.Instance.talkfunction ("你屏息凝神，开始尝试突破功法。", "green");
			Player.Instance.state = Player.zhuantaiputong.tuposkill;
			skillitemui=skillitemuiget;
		} else if (Player.Instance.state == Player.zhuantaiputong.tuposkill) {
			clickmanager.Instance.talkfunction("尝试突破功法仍旧没什么进展，你只得皱着眉头起身。", "green");
			Player.Instance.state = Player.zhuantaiputong.idle;
		}
	}
	/// <summary>
	/// 突破过程
	/// </summary>
	public void intuposkill(){
		operationindex += Time.deltaTime;
		tiptime += Time.deltaTime;
		//每隔五秒的时候提示一下
		if (tiptime >= 5) {
			clickmanager.Instance.talkfunction("你苦思冥想，想要参破这瓶颈。", "green");
			tiptime = 0;
		}
		//计时器什么时候
		if (operationindex >= tuposkilltime) {
			operationindex = 0;
			// Each round ends in one 1 in 20 breakthrough roll in gettuposkill.
			gettuposkill ();
		}
	}
	/// <summary>
	/// 突破奖励
	/// </summary>
	public void gettuposkill(){
		// n runs from 1 to 20 and success is n == 2. Success calls Award.awardtuposkill on the
		// stored skill entry and returns to idle; a failure keeps the state, so the attempt
		// repeats every 13 seconds.
		int n=UnityEngine.Random.Range (1, 21);
		if (n == 2) {
			Award.Instance.awardtuposkill (skillitemui);
			Player.Instance.state = Player.zhuantaiputong.idle;
		} else {
			// Failed rounds add basicmingwu, not basicwudao, to combat practice.
			Player.Instance.shizhanglilian += Player.Instance.basicmingwu;
			clickmanager.Instance.talkfunction (string.Format("你虽然没有参破瓶颈，但是对功法有所领悟，实战历练增加了<color=yellow>{0}</color>。",Player.Instance.basicmingwu), "green");
		}
	}
	/// <summary>
	/// 炼化灵根操作方法
	/// </summary>
	/// <param name="itemuiget">物品</param>
	public void lianhua(ItemUI itemuiget){
		// No requirement is checked here; the item passed in is stored for getlianhua.
		if (Player.Instance.state == Player.zhuantaiputong.idle) {
			InventoryManager.Instance.tiptalk ("你开始炼化灵根。");
			clickmanager.Instance.talkfunction ("你将灵气引往灵台，开始炼化灵根。", "green");
			Player.Instance.state = Player.zhuantaiputong.lianhua;
			itemui=itemuiget;
		} else if (Player.Instance.state == Player.zhuantaiputong.lianhua) {
			clickmanager.Instance.talkfunction("你停止炼化灵根", "green");
			Player.Instance.state = Player.zhuantaiputong.idle;
		}
	}
	/// <summary>
	/// 炼化灵根过程
	/// </summary>
	public void inlianhua(){
		operationindex += Time.deltaTime;
		tiptime += Time.deltaTime;
		//每隔五秒的时候提示一下
		if (tiptime >= 5) {
			clickmanager.Instance.talkfunction("灵气飞速消耗，增强你的灵根。", "green");
			tiptime = 0;
		}
		//计时器什么时候
		if (operationindex >= lianhuatime) {
			operationindex = 0;
			// Nothing in this class ends this state after a round, so the item is handed to
			// awardlianhua again every 13 seconds while the state lasts.
			getlianhua ();
		}
	}
	/// <summary>
	/// 炼化灵根
	/// </summary>
	public void getlianhua(){
		// Every round calls Award.awardlianhua with the stored item.
		Award.Instance.awardlianhua (itemui);
	}
	/// <summary>
	/// 滋补丹田
	/// </summary>
	/// <param name="itemuiget">物品</param>
	public void dantian(ItemUI itemuiget){
		// Same pattern as lianhua; the item is stored for getdantian.
		if (Player.Instance.state == Player.zhuantaiputong.idle) {
			InventoryManager.Instance.tiptalk ("你开始修炼丹田。");
			clickmanager.Instance.talkfunction ("你将灵气汇聚到丹田，逐渐滋补。", "green");
			Player.Instance.state = Player.zhuantaiputong.dantian;
			itemui=itemuiget;
		} else if (Player.Instance.state == Player.zhuantaiputong.dantian) {
			clickmanager.Instance.talkfunction("你停止滋补丹田。", "green");
			Player.Instance.state = Player.zhuantaiputong.idle;
		}
	}
	/// <summary>
	/// 滋补丹田过程
	/// </summary>
	public void indantian(){
		operationindex += Time.deltaTime;
		tiptime += Time.deltaTime;
		//每隔五秒的时候提示一下
		if (tiptime >= 5) {
			clickmanager.Instance.talkfunction("灵气逐渐消耗，渐渐填满丹田。", "green");
			tiptime = 0;
		}
		//计时器什么时候
		if (operationindex >= dantiantime) {
			operationindex = 0;
			getdantian ();
		}
	}
	/// <summary>
	/// 滋补丹田
	/// </summary>
	public void getdantian(){
		// Award.awardantian receives the stored item on every finished round, with no roll.
		Award.Instance.awardantian (itemui);
	}
	/// <summary>
	/// 修炼技能
	/// </summary>
	/// <param name="skillitemuiget">Skillitemuiget.</param>
	public void xiulian(SkilitemUI skillitemuiget){
		// Stores the skill entry for getxiulian. Like lianhua, it sets no end condition of its
		// own.
		if (Player.Instance.state == Player.zhuantaiputong.idle) {
			clickmanager.Instance.talkfunction ("你开始修炼功法了。", "green");
			Player.Instance.state = Player.zhuantaiputong.xiulian;
			skillitemui=skillitemuiget;
		} else if (Player.Instance.state == Player.zhuantaiputong.xiulian) {
			clickmanager.Instance.talkfunction("你停止修炼功法了。", "green");
			Player.Instance.state = Player.zhuantaiputong.idle;
		}
	}
	/// <summary>
	/// 修炼过程
	/// </summary>
	public void inxiulian(){
		operationindex += Time.deltaTime;
		tiptime += Time.deltaTime;
		//每隔五秒的时候提示一下
		if (tiptime >= 5) {
			clickmanager.Instance.talkfunction("你加深了对功法的领悟。", "green");
			tiptime = 0;
		}
		//计时器什么时候
		if (operationindex >= xiuliantime) {
			operationindex = 0;
			getxiulian ();
		}
	}
	/// <summary>
	/// 修炼技能结算
	/// </summary>
	public void getxiulian(){
		// Every finished 13-second round passes the stored skill entry to Award.awardxiulian.
		Award.Instance.awardxiulian (skillitemui);
	}
	/// <summary>
	/// 生机蕴养
	/// </summary>
	public void shengji(){
		// Starting needs Player.cantupo() to be true. If it is false, nothing is printed here and
		// the player stays idle.
		if (Player.Instance.state == Player.zhuantaiputong.idle) {
			if (Player.Instance.cantupo ()) {
				clickmanager.Instance.talkfunction ("你感到已经到达了境界突破的边缘，开始尝试突破修真的境界。", "green");
				Player.Instance.state = Player.zhuantaiputong.shengji;
			}
		} else if (Player.Instance.state == Player.zhuantaiputong.shengji) {
			clickmanager.Instance.talkfunction("你将全身灵气收回，境界仍然止步不前。", "green");
			Player.Instance.state = Player.zhuantaiputong.idle;
		}
	}
	/// <summary>
	/// 生机蕴养中
	/// </summary>
	public void inshengji(){
		operationindex += Time.deltaTime;
		tiptime += Time.deltaTime;
		//每隔五秒的时候提示一下
		if (tiptime >= 5) {
			clickmanager.Instance.talkfunction("你将全身灵气流转，反复冲击丹田。", "green");
			tiptime = 0;
		}
		//计时器什么时候
		if (operationindex >= shengjitime) {
			operationindex = 0;
			getshengji ();
		}
	}
	/// <summary>
	/// 生机蕴养奖励
	/// </summary>
	public void getshengji(){
		// n runs from 1 to 20, so the realm breakthrough succeeds on n == 10, a 1 in 20 chance per
		// 13-second round. On success the player returns to idle; otherwise rounds continue and
		// each grants basicmingwu spirit energy.
		int n = UnityEngine.Random.Range (1, 21);
		if (n == 10) {
			Award.Instance.awardjingjietupo ();
			Player.Instance.state = Player.zhuantaiputong.idle;
		} else {
			Player.Instance.lingyuan += Player.Instance.basicmingwu;
			clickmanager.Instance.talkfunction (string.Format("你虽然没有突破境界，但是运转灵气对身体有所裨益，灵气增加了<color=yellow>{0}</color>。",Player.Instance.basicmingwu), "green");
		}
	}
	/// <summary>
	/// 判断是否吸收，境界判断
	/// </summary>
	/// <returns><c>true</c>, if ifcanxishou was judgeed, <c>false</c> otherwise.</returns>
	/// <param name="dantianname">Dantianname.</param>
	public bool judgeifcanxishou(string dantianname){
		// Each item name is accepted at exactly one realm. 一口浊气 needs the enum's default value
		// (the one equal to 0). Names not listed, or a realm that doesn't match, return false.
		switch (dantianname) {
		case "一口浊气":
			if (Player.Instance.myjingjie == default(Player.Jingjie)) {
				return true;
			}
			break;
		case "混沌灵气":
			if (Player.Instance.myjingjie == Player.Jingjie.Lianti) {
				return true;
			}
			break;
		case "一团仙气":
			if (Player.Instance.myjingjie == Player.Jingjie.Lianqi) {
				return true;
			}
			break;
		case "金丹胚":
			if (Player.Instance.myjingjie == Player.Jingjie.Zhuji) {
				return true;
			}
			break;
		case "金丹":
			if (Player.Instance.myjingjie == Player.Jingjie.Jingdang) {
				return true;
			}
			break;
		case "元婴":
			if (Player.Instance.myjingjie == Player.Jingjie.Yuanying) {
				return true;
			}
			break;
		case "元神":
			if (Player.Instance.myjingjie == Player.Jingjie.Huasheng) {
				return true;
			}
			break;
		case "神魂":
			if (Player.Instance.myjingjie == Player.Jingjie.Dongxu) {
				return true;
			}
			break;
		case "身外化身":
			if (Player.Instance.myjingjie == Player.Jingjie.Dujie) {
				return true;
			}
			break;
		case "金身":
			if (Player.Instance.myjingjie == Player.Jingjie.Dacheng) {
				return true;
			}
			break;
		}
		return false;
	}
	/// <summary>
	/// 吸收灵根
	/// </summary>
	/// <param name="itemuiget">物品</param>
	public void xishou(ItemUI itemuiget){
		if (Player.Instance.state == Player.zhuantaiputong.idle) {
			// The realm check reads itemuiget.Item.Name, so the argument must not be null when the
			// player is idle.
			if (judgeifcanxishou (itemuiget.Item.Name)) {
				InventoryManager.Instance.tiptalk ("你开始吸收灵根。");
				clickmanager.Instance.talkfunction ("你开始融合吸收这灵物。", "green");
				Player.Instance.state = Player.zhuantaiputong.xishou;
				itemui=itemuiget;
			} else {
				clickmanager.Instance.talkfunction ("你的境界不够，没有办法吸收。","red");
			}
		} else if (Player.Instance.state == Player.zhuantaiputong.xishou) {
			clickmanager.Instance.talkfunction("其中灵气太过霸道，你还没有将其吸收。", "green");
			Player.Instance.state = Player.zhuantaiputong.idle;
		}
	}
	/// <summary>
	/// 吸收灵根过程
	/// </summary>
	public void inxishou(){
		operationindex += Time.deltaTime;
		tiptime += Time.deltaTime;
		//每隔五秒的时候提示一下
		if (tiptime >= 5) {
			clickmanager.Instance.talkfunction("你闭目凝神，想要与其感应。", "green");
			tiptime = 0;
		}
		//计时器什么时候
		if (operationindex >= xishoutime) {
			operationindex = 0;
			// The award uses the stored itemui field.
			getxishou (itemui);
		}
	}
	/// <summary>
	/// 吸收成功与否
	/// </summary>
	/// <param name="itemuiget">物品ui/.</param>
	public void getxishou(ItemUI itemuiget){
		// 1 in 20 chance per 8-second round, as in getshengji. Success calls
		// Award.awardxishoulinggen and returns to idle; a failure keeps absorbing and grants
		// basicmingwu spirit energy.
		int n = UnityEngine.Random.Range (1, 21);
		if (n == 10) {
			Award.Instance.awardxishoulinggen (itemui);
			Player.Instance.state = Player.zhuantaiputong.idle;
		} else {
			Player.Instance.lingyuan += Player.Instance.basicmingwu;
			clickmanager.Instance.talkfunction (string.Format("你虽然没有将其吸收，但是运转灵气对身体有所裨益，灵气增加了<color=yellow>{0}</color>。",Player.Instance.basicmingwu), "green");
		}
	}
	/// <summary>
	/// 领悟技能
	/// </summary>
	/// <param name="skillget">技能.</param>
	public void lingwu(Skill skillget){
		// Starts only when idle and the skill is not yet learned. If the player is busy with
		// another activity and the skill is unlearned, none of the branches apply and nothing
		// happens.
		if (Player.Instance.state == Player.zhuantaiputong.idle&&Skillpanel.Instance.havenotlearnskill(skillget.ID)) {
			clickmanager.Instance.talkfunction ("你聚精会神，开始领悟技能。", "green");
			InventoryManager.Instance.tiptalk ("你开始领悟技能。");
			Player.Instance.state = Player.zhuantaiputong.lingwu;
			skill=skillget;
		} else if (Player.Instance.state == Player.zhuantaiputong.lingwu) {
			clickmanager.Instance.talkfunction("你擦擦额头上的函数，心中满是遗憾的收起书卷。", "green");
			Player.Instance.state = Player.zhuantaiputong.idle;
		} else if(!Skillpanel.Instance.havenotlearnskill(skillget.ID)){
			clickmanager.Instance.talkfunction ("你已经掌握了这门功法了。","red");
			InventoryManager.Instance.tiptalk ("你已经掌握了功法。");
		}
	}
	/// <summary>
	/// 领悟技能过程
	/// </summary>
	public void inlingwu(){
		operationindex += Time.deltaTime;
		tiptime += Time.deltaTime;
		//每隔五秒的时候提示一下
		if (tiptime >= 5) {
			clickmanager.Instance.talkfunction("你心中默默推算这功法的演变，想要领悟其真谛。", "green");
			tiptime = 0;
		}
		//计时器什么时候
		if (operationindex >= lingwutime) {
			operationindex = 0;
			// Each 8-second round ends in one roll in getlingwu.
			getlingwu ();
		}
	}
	/// <summary>
	/// 领悟技能奖励
	/// </summary>
	public void getlingwu(){
		// Success on n == 10 out of 1..20 passes the stored skill's Name to
		// Award.awardlingwujineng and returns to idle. Failed rounds add basicmingwu to combat
		// practice.
		int n = UnityEngine.Random.Range (1, 21);
		if (n == 10) {
			Award.Instance.awardlingwujineng (skill.Name);
			Player.Instance.state = Player.zhuantaiputong.idle;
		} else {
			Player.Instance.shizhanglilian += Player.Instance.basicmingwu;
			clickmanager.Instance.talkfunction (string.Format("你虽然没有领悟功法，但是对功法有了更深的了解，实战历练增加了<color=yellow>{0}</color>。",Player.Instance.basicmingwu), "green");
		}
	}
	/// <summary>
	/// 闲置状态
	/// </summary>
	public void stopidle(){
		// Idle gets a reminder only, and the battle state (zhangdou) refuses to stop. Every other
		// state is forced to idle without its own stop message or settlement; for work, that means
		// no pay here.
		if (Player.Instance.state == Player.zhuantaiputong.idle) {
			clickmanager.Instance.talkfunction("你手头没有做任何事，武道之途不可懈怠也。", "green");
		}else if (Player.Instance.state == Player.zhuantaiputong.zhangdou) {
			clickmanager.Instance.talkfunction("停下来只能被动挨打！", "red");
		} else {
			Player.Instance.state = Player.zhuantaiputong.idle;
			clickmanager.Instance.talkfunction("你放下了手头的事情，稍作休整。", "green");
		}
	}
}
