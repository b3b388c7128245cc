/*
 * Spawns monsters on a timer: while spawning is allowed it accumulates time each frame, and once
 * past five seconds places a random monster prefab under a random spawn map until the maximum
 * count is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class managerformonster : MonoBehaviour
{
    public int maxmonsternumber;
    public int currentmonsternumber;

    public GameObject[] maphavemonster;  //显示哪些地方能生成对应的怪物
    public GameObject[] monsterlist;
    private float index;
    public bool canreproduce = true;

    public void putmonster()         //在怪物清单中寻找怪物生成
    {
        int mapindex = Random.Range(0, maphavemonster.Length);
        int monsterindex = Random.Range(0, monsterlist.Length);
        reproducemonster(monsterlist[monsterindex], maphavemonster[mapindex]);
        currentmonsternumber++;
        // Uses equality, so this switch-off happens when the count lands exactly on the maximum.
        if (currentmonsternumber== maxmonsternumber)
        {
            canreproduce = false;
        }
    }
    private void Start()
    {

    }
    public void reproducemonster(GameObject monsterget,GameObject map)
    {
        GameObject monster = Instantiate(monsterget);
        monster.transform.SetParent(map.transform);
        monster.transform.localPosition = Vector3.zero;    
        monster.name = monsterget.name;
        // Needs a Text somewhere in the prefab's children; it is set to the prefab name, as is the
        // clone's object name.
        monster.GetComponentInChildren<Text>().text = monsterget.name;
    }

    private void Update()
    {
        if(canreproduce)
        {
            index += Time.deltaTime;
        }        
        if (index>5&&currentmonsternumber<maxmonsternumber)
        {
            putmonster();
            // Resetting to zero gives roughly five seconds between spawns.
            index = 0;
        }
    }
}
