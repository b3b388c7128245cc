using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button handler for one character: getmonster must run before any other method here, since they
/// all read characterget and would throw while it is null.
/// </summary>
public class AIButton : MonoBehaviour
{


	private CharacterUI characterget;

	// Use this for initialization
	void Start()
	{
		

	}

	/// <summary>
	/// here we just get the CharacterUI component from the monster so that we could call it in the other function
	/// </summary>
	/// <param name="getmonster">Getmonster.</param>
	public void getmonster(CharacterUI getmonster)
	{
		characterget = getmonster;

		// Copies the character's data into the player so later fight code works on this target,
		// the same as clicking it in the scene.
		Player.Instance.monstergetdata = characterget.characterget;//the most important part , we transfer the information of the monster into the player,just like if we click the monster
	}

	/// <summary>
	/// if we clomp this button ,then we will have a attack event
	/// </summary>
	public void startattack()
	{
		// A real fight starts only from the idle state and not against a character already
		// fighting (a duel keeps the state idle); the state then becomes zhangdou so a second
		// press falls to the busy message.
		if(Player.Instance.state == Player.zhuantaiputong.idle && !characterget.attacking)
		{
			Player.Instance.state = Player.zhuantaiputong.zhangdou;
			Player.Instance.attacking = true;
			characterget.attacking = true;

			clickmanager.Instance.talkfunction(string.Format("你朝{0}发动袭击，{0}大怒，朝你攻杀过来！",characterget.characterget.Name),"red");

			// Both fight loops are started only after the attacking flags are set on each side.
			Player.Instance.IfIclickforplayer();//we start the attack robot for the player
			Player.Instance.IfIclickforohter();//we start the attack robot fot eht monster
		}
		else
		{
			clickmanager.Instance.talkfunction("你正在忙别的事情，没有办法开始。");
		}
		
	}

	/// <summary>
	/// try once attack event
	/// </summary>
	public void starttryattack()
	{
		// A duel checks the same idle state but never changes it, so it is marked only by the
		// iscompeting flags on both sides, and the character's attacking flag turns a second
		// press away.
		if(Player.Instance.state == Player.zhuantaiputong.idle && !characterget.attacking)
		{
			Player.Instance.attacking = true;
			characterget.attacking = true;
			Player.Instance.iscompeting = true;
			characterget.iscompeting = true;

			clickmanager.Instance.talkfunction(string.Format("你朝{0}鞠了一躬，笑道，“请赐教！”",characterget.characterget.Name), "green");
			clickmanager.Instance.talkfunction(string.Format("{0}笑道，那多有得罪了！",characterget.characterget.Name), "green");


			Player.Instance.IfIclickforplayer();//we start the attack robot for the player
			Player.Instance.IfIclickforohter();//we start the attack robot fot eht monster
		}
		else
		{
			clickmanager.Instance.talkfunction("你正在忙别的事情，没有办法开始。");
		}
		
	}

	/// <summary>
	/// this could help us to show some information about the human when we click the button
	/// </summary>
	public void showobjectinformation()
	{
		clickmanager.Instance.talkfunction(characterget.characterget.Name
		                                   +"\n"
		                                   +"境界:"
		                                   +characterget.returnjingjiebytype(characterget.characterget.Theaitype,characterget.characterget)
		                                   +"\n"
		                                   +characterget.characterget.Describtion,
		                                   "yellow"
		                                   );

		showwhatcanweget();
	}

	/// <summary>
	/// Lists the drop names joined by ".", skipping ids the inventory does not know; an empty list
	/// shows as "无".
	/// </summary>
	public void showwhatcanweget()
	{
		int[] itemid = characterget.characterget.BootyItemId;
		int[] materialid = characterget.characterget.BootyMaterialId;
		string itemname = string.Empty;
		for(int i = 0;i < itemid.Length;i++)
		{
			// Ids that return null are left out, so a table of only unknown ids also shows "无".
			if(InventoryManager.Instance.GetItemById(itemid[i]) != null)
			{
				itemname += InventoryManager.Instance.GetItemById(itemid[i]).Name+".";				
			}

		}

		string materialname = string.Empty;
		for(int j = 0;j < materialid.Length;j++)
		{
			if(InventoryManager.Instance.GetMaterialById(materialid[j]) != null)
			{
				materialname += InventoryManager.Instance.GetMaterialById(materialid[j]).Name + ".";
			}

		}

		if(itemname == string.Empty)
		{
			itemname = "无";
		}

		if(materialname == string.Empty)
		{
			materialname = "无";
		}
		clickmanager.Instance.talkfunction("物品掉落："+itemname,"yellow");
		clickmanager.Instance.talkfunction("材料掉落："+materialname,"yellow");
	}

	public void hudong()
	{
		clickmanager.Instance.talkfunction(characterget.characterget.Name+":"+characterget.characterget.Hudongcontent,"green");
	}

	/// <summary>
	/// this function could help us to get some items
	/// </summary>
	public void getitem(string content,Item item,Monstershiti shiti,int level,int havechance)
	{
		if(shiti.times == 0)//here we need to ensure that we could not click the same item again and again
		{
			if (item != null) {
				clickmanager.Instance.talkfunction (content, "green");
				Knapsack.Instance.StoreItem (item);
				shiti.times++;
			}
			else
			{
				clickmanager.Instance.talkfunction (content, "green");

				shiti.times++;
			}
		}
		else
		{
			clickmanager.Instance.talkfunction ("这里你已经搜刮过了。", "green");
		}
		
	}
}
