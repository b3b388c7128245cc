/*
 * Swaps the player between where it stands and a point at the 虚无法阵 object, 0.1 lower in z, using
 * the button label as the toggle state.
 */
using UnityEngine;
using UnityEngine.UI;

public class csbutton : MonoBehaviour {

	private GameObject Player;

	private Vector3 currenposition;

	private Vector3 targetposition;

	// Use this for initialization
	void Start () {
		Player = GameObject.Find("Player");

		Vector3 tempvec3 = GameObject.Find("虚无法阵").transform.position;

		targetposition = new Vector3(tempvec3.x,tempvec3.y,tempvec3.z - 0.1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void changgeposition()
	{
		// 入神 saves the position before moving; any label other than 入神 or 出神 does nothing.
		if(GetComponentInChildren<Text>().text == "入神")
		{
			currenposition = Player.transform.position;
			Player.transform.position = targetposition;
			GetComponentInChildren<Text>().text = "出神";

			move.Instance.SendMessage("talkfunction","唰——的一声，你身形一晃，落入了虚空法阵之中。");
		}
		else if(GetComponentInChildren<Text>().text == "出神")
		{
			// currenposition is set only in the 入神 branch, so the label must start as 入神.
			Player.transform.position = currenposition;
			GetComponentInChildren<Text>().text = "入神";

			move.Instance.SendMessage("talkfunction","唰——的一声，你身形一晃，再度回到了现实的世界里。");
		}

	}
}
