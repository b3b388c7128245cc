/*
 * Turns a slain monster into a searchable corpse. CropseneedDo must be called first to record the
 * map, names and loot, after which Update counts time until removal. ShowBooty rolls whether
 * anything drops and prepares the message shown on search, and ontouch builds a single 搜查 button
 * whose click hands that message, the item, this corpse, the level and the boosted chance to
 * AIButton.getitem.
 */
using UnityEngine;
using UnityEngine.UI;


public class Monstershiti : MonoBehaviour {
    //保存掉落物品
    private Item getitem;
    //点击按钮
    public GameObject AIbutton;
    //死亡时间计算
    float Deadtiem;
    public string fullname=string.Empty;
    //点击的时候显示给玩家的信息
    string content=string.Empty;
    //存放原有的名字
    string originname = string.Empty;
    //判断是否该死了
    bool isdying;
    //可能的机会
    int havechance;
    int monsterlevel;
    //制作怪物来使用的预制体
    public GameObject monsterprefab;
    public int times;
    //存储地图
    string mapname;
	// Use this for initialization
	void Start ()
    {
       
    }
	
	// Update is called once per frame
	void Update ()
    {
        DestroySelf();
    }
    private void DestroySelf()
    {
        if (isdying)
        {
            Deadtiem += Time.deltaTime;
            // After 30 seconds of summed frame time the corpse goes; the notice only appears when
            // the object 自己 is on the same map.
            if (Deadtiem >= 30)
            {
                if (Player.Instance.judgementisatsamemap(GameObject.Find("自己"), gameObject))
                {
                    clickmanager.Instance.talkfunction(fullname+"的尸体消失在天地间，化为一捧尘土...", "red");
                }
                Destroy(gameObject);
                // Destroy takes effect at the end of the frame, so these lines still run; on maps
                // other than 野外 the map's managerformonster counts one monster fewer and may spawn
                // again.
                if(mapname != "野外")
                {
                    GameObject.Find(mapname).GetComponent<managerformonster>().currentmonsternumber--;
                    GameObject.Find(mapname).GetComponent<managerformonster>().canreproduce = true;
                }
            }
        }
    }
    //此函数用于签订死亡规则及执行各种脚本
    public void CropseneedDo(string name,int chance,int harvestchance,int level,string shortname,AI sendai)
    {
        mapname = clickmanager.Instance.Themainmap.text;
        isdying = true;
        fullname = name;
        originname = shortname;
        ShowBooty(chance,harvestchance,level,sendai);
    }
    //计算掉落物品，和掉落概率
    void ShowBooty(int chance,int harvestchance,int level,AI getai)
    {
        //将玩家的幸运值储存起来
        harvestchance += Player.Instance.basicfuyun;
        // With a base of 10 and basicfuyun 5 this gives 55; Random.Range(1, 100) yields 1 to 99,
        // so rolls 1 to 54 drop, 54 chances in 99.
        harvestchance += 40;
        //设置随机物品利益
        int droproll = Random.Range(1, 100);
        if (harvestchance > droproll)
        {
            //掉落物品的方法是在装备和材料中随机找物品，可以避免相同的问题
            int ran = Random.Range(1, 4);
            // Random.Range(1, 4) gives 1, 2 or 3 with equal odds, choosing equipment, item or
            // material loot.
            if (ran == 1)
            {
                //根据等级和chance筛选出合适的装备
                getitem = Award.Instance.awardequipment(level, chance);
            }
            else if (ran == 2)
            {
                getitem = Award.Instance.awarditembyarry(getai.BootyItemId);
            }
            else if (ran == 3)
            {
                getitem = Award.Instance.awardmaterialbyarry(getai.BootyMaterialId);
            }
            // A null award gets the same empty-corpse message as a failed roll.
            if (getitem != null)
            {
                content = "你搜查了" + fullname + "的尸体,掉落了看起来像是" + getitem.Name + "的东西，你把它装入了行囊里。";
            }
            else
            {
                content = "你搜查了" + fullname + "的尸体,这里空空如也，没有任何有价值的东西。";
            }
        }
        else
        {
            getitem = null;
            content = "你搜查了" + fullname + "的尸体,这里空空如也，没有任何有价值的东西。";
        }
        monsterlevel = level;
        // Stores the boosted chance, not the caller's value, for the search button.
        havechance = harvestchance;
    }
    //此函数和AttentedMonster里面的ontouch相同，不过上面创建的AIbutton是获得物品用
    //故而生成的搜查按钮不再一样
    //当按下按钮的时候会生成按钮，主要是生成加入的按钮
    public void ontouch()
    {
        //摧毁上一次生成的按钮
        foreach (Transform thebutton in GameObject.Find("场景物体操作模块").transform)
        {
            // Clears all earlier buttons under the shared panel so only this corpse's search
            // button remains.
            Destroy(thebutton.gameObject);
        }
        Player.Instance.Objectget = this.gameObject;
        GameObject thismonsterck = GameObject.Instantiate<GameObject>(AIbutton);
        //为什么此方法必须放在Instantiate后面? 依我对unity的理解， 它的执行顺序是先初始化执行start
        //然后执行update。使用clone gameobject的方法会使它同时具有属性字段以及资源
        thismonsterck.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
        thismonsterck.transform.localPosition = Vector3.zero;
        thismonsterck.GetComponentInChildren<Text>().text = "搜查";
        // The listener reads content and getitem at click time, so it sees what ShowBooty set.
        thismonsterck.GetComponent<Button>().onClick.AddListener(() => {
            thismonsterck.GetComponent<AIButton>().getitem(content, getitem, this, monsterlevel, havechance);
        });
    }
}
