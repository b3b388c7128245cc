/*
 * Plays area music on this object's AudioSource while a toggle is on. Each frame Update copies
 * Player's position, and playornot either picks a clip for the area the player is in and starts
 * playback if it is not already playing, or stops playback when the toggle is off.
 */
using UnityEngine;
using Newtonsoft.Json;//调用Newtonsoft插件
using Newtonsoft.Json.Linq;//动态添加
using LitJson;
using UnityEngine.UI;

public class ControlMusic : MonoBehaviour
{
	// Use this for initialization
	public AudioClip[] audiolist;//音乐列表
	/// <summary>
	/// Starts false, so no music plays until changeonandoff is first called.
	/// </summary>
	private bool isplay;//是否处于播放状态
	public Transform Player;//获取其位置
	private Vector3 position;
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		position = Player.position;
		playornot();
	}
	//根据玩家位置选择音乐
	private void chosemusic()
	{
		// Areas are rectangles tested in order, so the first match wins; a player at (0, 5) gets
		// audiolist[0]. Outside every rectangle the clip stays as it was.
		if (position.x>= -6 && position.x <= 1 && position.y >= 3 && position.y <= 11)
		{
			transform.GetComponent<AudioSource>().clip = audiolist[0];
		}
		else if (position.x>= 5 && position.x <= 17 && position.y >= -3 && position.y <= 9)
		{
			transform.GetComponent<AudioSource>().clip = audiolist[1];
		}
		else if (position.x>= 2 && position.x <= 8 && position.y >= -9 && position.y <= -3)
		{
			transform.GetComponent<AudioSource>().clip = audiolist[2];
		}
		else if (position.x>=10 && position.x <= 18 && position.y >= 10 && position.y <= 16)
		{
			transform.GetComponent<AudioSource>().clip = audiolist[3];
		}
		else if (position.x >= 19 && position.x <= 39 && position.y >= -6 && position.y <= 11)
		{
			transform.GetComponent<AudioSource>().clip = audiolist[4];
		}
		else if (position.x >= -24 && position.x <= -13 && position.y >= 5 && position.y <= 11)
		{
			transform.GetComponent<AudioSource>().clip = audiolist[5];
		}

	}
	//通过make music on 和make music off 按钮来设置其是否播放音乐
	public void changeonandoff ()
	{
		if(isplay)
		{
			isplay = false;
		}
		else
		{
            isplay = true;
		}
	}
	//单纯是判断是否播放音乐的，然后播放音乐
	private void playornot()
	{
		if (isplay)
		{
			chosemusic();
			if (!GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Play();
			}
		}
		else
		{
			if (GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Stop();
			}
		}
		
	}
}
