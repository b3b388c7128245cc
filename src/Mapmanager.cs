/*
 * Moves the player into and out of instanced sub-maps. tomap spends one stamina through
 * reducetili, adds a 离开 button under 可用操作模块 and clones the map prefab that matches the name. It
 * then parents the map under position, saves the player's position and
 * clickmanager.Instance.beforegetanyting, and teleports the player. leftfunction undoes these
 * steps, so it must follow a successful tomap. showdescrible only prints text about a named map.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mapmanager : MonoBehaviour
{
    public GameObject[] maplist;
    public GameObject position;
    public GameObject operationbutton;
    private Vector3 beforeposition=Vector3.zero;
    private GameObject map;
    private GameObject beforegameobject;
    private GameObject leftbutton; 

    /// <summary>
    /// Set in Awake. If several Mapmanager components wake, the last one to run Awake becomes
    /// Instance, and Instance is null before any Awake has run.
    /// </summary>
    public static Mapmanager _instance;
    public static Mapmanager Instance
    {
        get
        {
            return _instance;
        }
    }
    private void Awake()
    {
        _instance = this;
    }
    /// <summary>
    /// mapname must be one of seven names: 黄泥洞 uses maplist[0], 牛宅内门 [1], 噬金鼠洞 [2], 青色藤蔓 [3], 水旋涡
    /// [4], 泥窝 [5] and 骸骨堆 [6], so maplist needs at least seven entries. The map, button and saved
    /// position are single fields, so each call overwrites them and leftfunction undoes only the
    /// latest entry.
    /// </summary>
    public void tomap(string mapname)
    {
        //体力扣除
        if (reducetili())
        {
            //出现可用操作面板显示
            leftbutton = Instantiate(operationbutton);
            leftbutton.transform.SetParent(GameObject.Find("可用操作模块").transform);
            leftbutton.transform.localPosition = new Vector3(0, 0, 0);
            leftbutton.GetComponentInChildren<Text>().text = "离开";
            leftbutton.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                leftfunction();
            });
            if (mapname== "黄泥洞")  
            {
                map = Instantiate(maplist[0]);
                clickmanager.Instance.movetoavirtalplace("黄泥洞口");
            }
            else if (mapname == "噬金鼠洞")
            {
                map = Instantiate(maplist[2]);
                clickmanager.Instance.movetoavirtalplace("噬金鼠洞口");
            }
            else if (mapname == "青色藤蔓")
            {
                map = Instantiate(maplist[3]);
                clickmanager.Instance.movetoavirtalplace("青色藤蔓尖端");
            }
            else if (mapname == "水旋涡")
            {
                map = Instantiate(maplist[4]);
                clickmanager.Instance.movetoavirtalplace("水旋中心");
            }
            else if (mapname == "泥窝")
            {
                map = Instantiate(maplist[5]);
                clickmanager.Instance.movetoavirtalplace("泥洞穴");
            }
            else if (mapname == "骸骨堆")
            {
                map = Instantiate(maplist[6]);
                clickmanager.Instance.movetoavirtalplace("白骨路");
            }
            else if (mapname == "牛宅内门")
            {
                map = Instantiate(maplist[1]);
                clickmanager.Instance.movetoavirtalplace("牛宅前厅");
            }
            map.transform.SetParent(position.transform);
            // Read after clickmanager has moved but before the next assignment overwrites the
            // player position. leftfunction later restores this value.
            beforeposition = Player.Instance.transform.position;
            map.transform.localPosition = new Vector3(0, 0, 0);
            Player.Instance.transform.position = new Vector3(-18,-9,-0.2f);
            beforegameobject= clickmanager.Instance.beforegetanyting;
        }
        else
        {
            clickmanager.Instance.talkfunction("你的体力已经为零，没有办法前去地图。","red");
        }
    } 

    /// <summary>
    /// Example: with currentili at 1, the call prints the cost, drops it to 0 and returns true. The
    /// next call returns false and changes nothing.
    /// </summary>
    private bool reducetili()
    {
        if (Player.Instance.currentili>0)
        {
            clickmanager.Instance.talkfunction("你扣除了<color=yellow>1</color>点体力。", "green");
            Player.Instance.currentili--;
            return true;
        }
        else
        { return false; }
    }
    public void leftfunction()
    {
        //还原位置
        Player.Instance.transform.position = beforeposition;
        Destroy(map);
        Destroy(leftbutton);
        clickmanager.Instance.movetoaplace(beforegameobject);
    }

    //地图显示描述
    public void showdescrible(string fubenname)
    {
        if (fubenname=="黄泥洞")
        {
            clickmanager.Instance.talkfunction("泥巴沟里的黄泥洞，相传黄泥大王藏身于此。洞里满是淤泥，如果没有一点保护措施，恐怕没有办法穿过淤泥。","yellow");
        }
        else if (fubenname == "噬金鼠洞")
        {
            clickmanager.Instance.talkfunction("废弃矿场的噬金鼠洞穴。噬金鼠的老巢，相传噬金鼠王藏身于此。洞里九曲十八弯，寻常人进入恐怕会迷昏了头脑，找不到出路，需要万分小心才是。", "yellow");
        }
        else if (fubenname == "青色藤蔓")
        {
            clickmanager.Instance.talkfunction("荒野之中一根通天藤蔓，直达妖树的顶端，相传是枯藤老妖的藏身所在。妖树高达百丈，如果身法不出众，不要爬上这藤蔓冒险。", "yellow");
        }
        else if (fubenname == "水旋涡")
        {
            clickmanager.Instance.talkfunction("青河溪里的诡异水旋涡，乃是此地的青溪水灵在作怪。青溪水灵实力深不可测，不要贸然前往，葬送了性命。", "yellow");
        }
        else if (fubenname == "牛宅内门")
        {
            clickmanager.Instance.talkfunction("云外村牛财主家的内门，进入牛财主家的宅院。牛财主平日里欺男霸女，养了一群打手，自身实力也不容小觑。", "yellow");
        }
    }
}
