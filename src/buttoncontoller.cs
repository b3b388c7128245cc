using UnityEngine;
using UnityEngine.UI;
public class buttoncontoller : MonoBehaviour {
	
	/// <summary>
	/// Deletes every saved PlayerPrefs key before adding a random skill and item. Random.Range with
	/// ints excludes the upper bound, so the item id is 1 to 125.
	/// </summary>
	public void getitem()
	{
		int knapskllength = UnityEngine.Random.Range(11,15);
		int skillid = UnityEngine.Random.Range(1,20);
		int itemid = UnityEngine.Random.Range(1,126);
		int shitinum = 10;
		PlayerPrefs.DeleteAll();

		//store the skill into the panel
		Skillpanel.Instance.StoreSkill(skillid);
		//store the items into the knapsack
		Knapsack.Instance.StoreItem(itemid);
		
	}
}
