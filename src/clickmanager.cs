/*
 * Drives tile-to-tile movement on a 3D map and owns the message log. Every frame, Update trims the
 * log, names the region from the player's position and handles left clicks. A click on an adjacent
 * tile tagged map, made while the player is idle or fleeing and allowed by canenter, runs the move
 * steps: the previous tile gets its objects back from thingsparent, the operation panel is
 * cleared, the new tile's children are pulled into thingsparent, the header and description are
 * updated, and the player is placed on the tile. simulationmove and movetoaplace repeat these
 * steps for moves made from code, and movetoavirtalplace runs only the display and cleanup part.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class clickmanager : MonoBehaviour {
    public float MoveSpeed = 10f;
    public GameObject player;
    public Text Whathappenshow;
    public Text Themainmap;
    public GameObject Scrollbarget;
    public GameObject Themaplooklike;

    /// <summary>
    /// Holds the current tile's objects while the player stands there. setchild fills it, and
    /// setchild2 empties it back into a tile.
    /// </summary>
    public GameObject thingsparent;
    /// <summary>
    /// The tile whose children now sit in thingsparent. It is null before the first move, so that
    /// move has nothing to return.
    /// </summary>
    public GameObject beforegetanyting;

    /// <summary>
    /// The region name from the previous frame. It starts empty, so the first region check always
    /// logs an arrival.
    /// </summary>
    private string Mainmap = string.Empty;
    private static clickmanager _instance;

    public static clickmanager Instance {
        get {
            return _instance;
        }
    }

    private void Start() {
        // Start runs after Awake, so this clears any tile assigned in the Inspector before the
        // first frame.
        beforegetanyting = null;
    }

    private void Awake() {
        _instance = this;
        // Instance is assigned just before this, and the greeting goes into the log as soon as the
        // component wakes.
        talkfunction("你神识一动，忽然再度闯入了这修仙异界。");
    }

    private void Update() {
        // The trim and the region check run on every frame, not just on clicks.
        istoomuchword();
        Wheretheplayeris(player.transform.position);
        if (Input.GetMouseButtonDown(0)) {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Physics.Raycast hits 3D colliders only, and only objects tagged map count as tiles.
            if (Physics.Raycast(ray, out hit) && hit.collider.tag == "map") {
                // Ignoring any z gap, the current tile gives 0 and a tile one unit away along x or
                // y gives 1, so both pass the 1.1 cutoff. A diagonal neighbour gives 2 and fails.
                float distance = (player.transform.position - hit.collider.transform.position).sqrMagnitude;
                Vector3 toplayer = hit.collider.transform.position;
                // Only an adjacent tile; fleeing (judgementistaopao()) lets the move through in any
                // state.
                if (distance < 1.1f && (Player.Instance.state == Player.zhuantaiputong.idle || Player.Instance.judgementistaopao())) {
                    // canenter may also print a refusal line or consume a key before returning.
                    if (canenter(hit.collider.name)) {
                        Player.Instance.Objectget = null;
                        // The old tile's objects go back before beforegetanyting is overwritten.
                        // Doing these steps the other way round would send them to the new tile.
                        if (beforegetanyting != null) {
                            setchild2(beforegetanyting);
                        }
                        beforegetanyting = hit.collider.gameObject;
                        // Destroy takes effect at the end of the frame, so destroying children
                        // while walking the transform skips none of them.
                        foreach (Transform childs in GameObject.Find("场景物体操作模块").transform) {
                            Destroy(childs.gameObject);
                        }
                        talkfunction("你来到了" + hit.collider.name + "。", "grey");
                        setchild(hit.collider.gameObject);
                        Scrollbarget.gameObject.GetComponent<Scrollbar>().value = 0f;
                        // The region goes first, then the tile name, then the description on the
                        // next line. For example, "云外村-----tile" followed by the tile's text.
                        Themaplooklike.GetComponent<Text>().text = string.Format("{2}-----{0}\n{1}",
                            hit.collider.name, InventoryManager.Instance.returndescription(hit.collider.name), Themainmap.text);
                        // x and y come from the tile, and the player keeps its own z.
                        // currentpositon on the next line is built from that same z.
                        player.transform.position = new Vector3(toplayer.x, toplayer.y, player.transform.position.z);
                        player.GetComponent<Player>().currentpositon = new Vector3(toplayer.x, toplayer.y, player.transform.position.z);
                    }
                } else if (distance < 1.1f && Player.Instance.state != Player.zhuantaiputong.idle) {
                    string yizhong = string.Empty;
                    // A state with no case leaves yizhong empty, so the message shows a blank
                    // activity.
                    switch (Player.Instance.state) {
                        case (Player.zhuantaiputong.idle):
                            break;
                        case (Player.zhuantaiputong.wakuang):
                            yizhong += "挖矿";
                            break;
                        case (Player.zhuantaiputong.diaoyu):
                            yizhong += "钓鱼";
                            break;
                        case (Player.zhuantaiputong.caiyao):
                            yizhong += "采药";
                            break;
                        case (Player.zhuantaiputong.zhangdou):
                            yizhong += "战斗";
                            break;
                        case (Player.zhuantaiputong.tuna):
                            yizhong += "吐纳";
                            break;
                        case (Player.zhuantaiputong.liaoshang):
                            yizhong += "疗伤";
                            break;
                        case (Player.zhuantaiputong.dagong):
                            yizhong += "打工";
                            break;
                        case (Player.zhuantaiputong.xiulian):
                            yizhong += "修炼";
                            break;
                        case (Player.zhuantaiputong.advantrue):
                            yizhong += "冒险";
                            break;
                        case (Player.zhuantaiputong.hunt):
                            yizhong += "打猎";
                            break;
                        case (Player.zhuantaiputong.tuposkill):
                            yizhong += "突破";
                            break;
                        case (Player.zhuantaiputong.lianhua):
                            yizhong += "炼化灵根";
                            break;
                        case (Player.zhuantaiputong.die):
                            yizhong += "死亡了";
                            break;
                        case (Player.zhuantaiputong.dantian):
                            yizhong += "修炼丹田";
                            break;
                        case (Player.zhuantaiputong.shengji):
                            yizhong += "突破境界";
                            break;
                        case (Player.zhuantaiputong.xishou):
                            yizhong += "吸收灵物";
                            break;
                        case (Player.zhuantaiputong.lingwu):
                            yizhong += "领悟技能";
                            break;
                    }
                    talkfunction("你没有办法离开，你正在" + yizhong + "。", "red");
                }
            } else if (Physics.Raycast(ray, out hit) && hit.collider.name == "Player") {
                talkfunction("你想要去哪里呢？", "grey");
            }
        }
    }

    private void istoomuchword() {
        // The length counts rich-text tags too. Past 1000 characters the whole log is replaced by
        // a single scene-change line, so all earlier messages are lost.
        if (Whathappenshow.text.Length > 1000) {
            Whathappenshow.text = "忽而天地风景一变。\n";
        }
    }

    public void Wheretheplayeris(Vector3 position) {
        // Boxes are checked in order with inclusive bounds, so where two boxes overlap the first
        // one wins. For example, (6, -3) lies in both 云外村 and 废弃矿场 and is named 云外村. Anything
        // outside every box is 野外.
        if (position.x >= -6f && position.x <= 1f && position.y >= 3f && position.y <= 11f) {
            Themainmap.text = "泥巴沟";
        } else if (position.x >= 5f && position.x <= 17f && position.y >= -3f && position.y <= 9f) {
            Themainmap.text = "云外村";
        } else if (position.x >= 2f && position.x <= 8f && position.y >= -9f && position.y <= -3f) {
            Themainmap.text = "废弃矿场";
        } else if (position.x >= 10f && position.x <= 18f && position.y >= 10f && position.y <= 16f) {
            Themainmap.text = "大荒野";
        } else if (position.x >= -24f && position.x <= -13f && position.y >= 5f && position.y <= 11f) {
            Themainmap.text = "虚空界";
        } else if (position.x >= 19f && position.x <= 39f && position.y >= -6f && position.y <= 11f) {
            Themainmap.text = "十里荒山";
        } else {
            Themainmap.text = "野外";
        }
        // The name is logged only when it changes and then remembered, so standing still adds
        // nothing to the log.
        if (Mainmap != Themainmap.text) {
            talkfunction(string.Format("<color=green>你来到了{0}。</color>", Themainmap.text));
        }
        Mainmap = Themainmap.text;
    }

    private void setchild(GameObject tile) {
        // Children are copied into a list first, because reparenting them while walking the
        // transform would change the collection being walked.
        List<GameObject> children = new List<GameObject>();
        foreach (Transform son in tile.transform) {
            children.Add(son.gameObject);
        }
        foreach (GameObject child in children) {
            child.transform.SetParent(thingsparent.transform);
        }
    }

    private void setchild2(GameObject tile) {
        List<GameObject> children = new List<GameObject>();
        foreach (Transform son in thingsparent.transform) {
            // The child named 自己 stays in thingsparent, and everything else goes back to the tile.
            if (son.transform.name != "自己") {
                children.Add(son.gameObject);
            }
        }
        foreach (GameObject child in children) {
            child.transform.SetParent(tile.transform);
        }
    }

    /// <summary>
    /// Picks an entry phrase from current HP as a share of max HP: above 90%, above 60%, above 40%,
    /// or the last phrase. With 50 of 100 HP, 50 is not above 60 but is above 40, so the third
    /// phrase is returned.
    /// </summary>
    private string randomjinrufunction() {
        if (Player.Instance.currenthp > 0.9f * Player.Instance.maxhp) {
            return "你漫不经心的来到";
        }
        else if (Player.Instance.currenthp > 0.6f * Player.Instance.maxhp) {
            return "你谨慎的踏入";
        }
        else if (Player.Instance.currenthp > 0.4f * Player.Instance.maxhp) {
            return "你忙乱的闯入";
        } else {
            return "你慌不择路的跑到";
        }
    }

    public void talkfunction(string content) {
        // Each write adds a newline and sets Scrollbarget back to 0.
        Whathappenshow.text += content + "\n";
        Scrollbarget.gameObject.GetComponent<Scrollbar>().value = 0f;
    }
    public void talkfunction(string content, string color) {
        // color goes inside a rich-text color tag, so it can be a colour name such as red or a hex
        // code.
        Whathappenshow.text += string.Format("<color={0}>{1}</color>", color, content) + "\n";
        Scrollbarget.gameObject.GetComponent<Scrollbar>().value = 0f;
    }

    /// <summary>
    /// Decides entry by tile name, and any name not listed is allowed. Most gates check a
    /// MissionData flag. 黄泥池 needs 泥地靴 equipped, 后院 spends one 后院钥匙 on every entry, and 虚空裂隙 always
    /// refuses. Each refusal logs a red reason.
    /// </summary>
    private bool canenter(string mapname) {
        switch (mapname) {
            case ("隐蔽山沟"): {
                if (MissionData.Instance.judgemission("iskillnigui")) {
                    return true;
                } else {
                    talkfunction("泥鬼拦住了你，看来不经过一番苦战你是没有办法过去的。", "red");
                    return false;
                }
            }
            case ("大榆树"): {
                if (MissionData.Instance.judgemission("iskilldog")) {
                    return true;
                } else {
                    talkfunction("一条威风凛凛的大黑狗冲了出来，朝你狂吠不止！", "red");
                    return false;
                }
            }
            case ("矿坑"): {
                if (MissionData.Instance.judgemission("isdefeatgra")) {
                    return true;
                } else {
                    talkfunction("守矿老人拦住了呢，小伙子我还说的不够明白吗，实力不够，是不能进入矿场的。" +
                        "要是你有这个自信，不妨和我过过招。", "red");
                    return false;
                }
            }
            case ("铁匠内院"): {
                if (MissionData.Instance.judgemission("isgivehamer")) {
                    return true;
                } else {
                    talkfunction("金大锤道，这是我私人宅院，不能让你进去！", "red");
                    return false;
                }
            }
            case ("药师铺子"): {
                if (MissionData.Instance.judgemission("isfinddocter")) {
                    return true;
                } else {
                    talkfunction("这里大门紧紧的锁着，如果主人没回来，你肯定没办法进入。", "red");
                    return false;
                }
            }
            case ("菜圃"): {
                if (MissionData.Instance.judgemission("iskilllimao")) {
                    return true;
                } else {
                    talkfunction("一只雪狸猫张牙舞爪的扑向你，把你视作闯入家园的入侵者!", "red");
                    return false;
                }
            }
            case ("牛宅内院"): {
                if (MissionData.Instance.judgemission("iskillguanjia")) {
                    return true;
                } else {
                    talkfunction("牛家管家喝住了你，站住，什么人？敢在这里瞎晃悠！", "red");
                    return false;
                }
            }
            case ("灵气土地"): {
                if (MissionData.Instance.judgemission("iskillperi")) {
                    return true;
                } else {
                    talkfunction("林中小妖眼神冰冷的盯着你，似乎叫你赶快离开。", "red");
                    return false;
                }
            }
            case ("黄泥池"): {
                if (CharacterPanel.Instance.returnifeuqiment("泥地靴")) {
                    return true;
                } else {
                    talkfunction("这里一地淤泥，你根本没有办法行走。", "red");
                    return false;
                }
            }
            case ("小妖山头"): {
                if (MissionData.Instance.judgemission("iscanpass")) {
                    return true;
                } else {
                    talkfunction("黄毛小妖拦住了你，站住，大王说了不能过就是不能过！", "red");
                    return false;
                }
            }
            case ("后院"): {
                if (Knapsack.Instance.removeitems("后院钥匙", 1)) {
                    talkfunction("你使用了一把后院钥匙。", "green");
                    return true;
                } else {
                    talkfunction("你身上没有后院的钥匙，没有办法进入。", "red");
                    return false;
                }
            }
            case ("虚空裂隙"): {
                talkfunction("这是一片无法穿越的虚空裂隙，有着致命的伤害。", "red");
                return false;
            }
            default: {
                return true;
            }
        }
    }

    /// <summary>
    /// Moves the player to a world position without a click. It projects the position onto the
    /// screen, raycasts back to find the tile there, then runs the click's move steps without the
    /// adjacency, state or canenter checks.
    /// </summary>
    public void simulationmove(Vector3 getposition) {
        Debug.Log("localposition" + getposition);
        Vector3 screenposition = Camera.main.WorldToScreenPoint(getposition);
        Debug.Log("screenposition" + screenposition);
        Ray ray = Camera.main.ScreenPointToRay(screenposition);
        RaycastHit hit;
        // The player stands in front of the tile it is on; the ray goes through it to the tile.
        player.GetComponent<Collider>().enabled = false;
        bool found = Physics.Raycast(ray, out hit);
        player.GetComponent<Collider>().enabled = true;
        // If nothing is hit, the player stays put and only a debug line is written.
        if (found) {
            Player.Instance.Objectget = null;
            if (beforegetanyting != null) {
                setchild2(beforegetanyting);
            }
            beforegetanyting = hit.collider.gameObject;

            foreach (Transform childs in GameObject.Find("场景物体操作模块").transform) {
                Destroy(childs.gameObject);
            }
            talkfunction("你来到了" + hit.collider.name + "。", "grey");
            setchild(hit.collider.gameObject);
            Scrollbarget.gameObject.GetComponent<Scrollbar>().value = 0f;
            Themaplooklike.GetComponent<Text>().text = string.Format("{2}-----{0}\n{1}",
                hit.collider.name, InventoryManager.Instance.returndescription(hit.collider.name), Themainmap.text);

            // Unlike a click, this uses the full getposition, z included.
            player.transform.position = getposition;
            player.GetComponent<Player>().currentpositon = getposition;
        } else {
            Debug.Log("没有找到，目标位置。");
        }
    }

    public void movetoaplace(GameObject place) {
        // A null place, including a destroyed tile object, only logs a message and changes
        // nothing.
        if (place != null) {
            Player.Instance.Objectget = null;
            if (beforegetanyting != null) {
                setchild2(beforegetanyting);
            }
            beforegetanyting = place;
            foreach (Transform childs in GameObject.Find("场景物体操作模块").transform) {
                Destroy(childs.gameObject);
            }
            talkfunction("你来到了" + place.name + "。", "grey");
            setchild(place);
            Scrollbarget.gameObject.GetComponent<Scrollbar>().value = 0f;
            Themaplooklike.GetComponent<Text>().text = string.Format("{2}-----{0}\n{1}",
                place.name, InventoryManager.Instance.returndescription(place.name), Themainmap.text);

            // Only position is updated here. Player.currentpositon keeps its earlier value.
            player.transform.position = new Vector3(place.transform.position.x, place.transform.position.y, player.transform.position.z);
        } else {
            Instance.talkfunction("你需要去的的地方已经一片虚无。", "red");
        }
    }

    /// <summary>
    /// Shows a named place that has no tile object. The log, header and description change and the
    /// operation panel is cleared, but the player does not move.
    /// </summary>
    public void movetoavirtalplace(string mapname) {
        talkfunction("你来到了" + mapname+ "。", "grey");
        Themaplooklike.GetComponent<Text>().text = string.Format("{2}-----{0}\n{1}",
               mapname, InventoryManager.Instance.returndescription(mapname), Themainmap.text);
        Scrollbarget.gameObject.GetComponent<Scrollbar>().value = 0f;

        foreach (Transform childs in GameObject.Find("场景物体操作模块").transform) {
            Destroy(childs.gameObject);
        }

        Player.Instance.Objectget = null;
        // The previous tile gets its objects back while beforegetanyting still points to it, so a
        // later move finds thingsparent already empty.
        if (beforegetanyting != null) {
            setchild2(beforegetanyting);
        }

    }
}
