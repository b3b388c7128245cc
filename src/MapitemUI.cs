/*
 * Builds the contextual action buttons for a scene object when it is touched. Start caches the
 * object's name, and ontouch uses that cached name to pick which buttons to create. Each ontouch
 * call records the object on Player.Instance, prints a look message and empties the shared panel
 * named 场景物体操作模块. It then fills that panel with one or two copies of the iteminmap prefab, whose
 * click listeners forward to a singleton (Mapmanager, Operation, Controlpanel, Player or a
 * per-area data class) or to a GetfromChest component on this same object. A name that matches no
 * branch leaves the panel empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MapitemUI : MonoBehaviour
{
    /// <summary>
    /// Button prefab cloned for every action. Each branch reads a Button on the clone's root and a
    /// Text somewhere in its hierarchy right after Instantiate, so the prefab must provide both.
    /// </summary>
    public GameObject iteminmap;
    /// <summary>
    /// Set from the GameObject name in Start and compared against literal names in ontouch. Until
    /// Start has run it is null, so the look message has nothing after its opening text and no
    /// branch matches.
    /// </summary>
    private string thisitemname;

    // Start is called before the first frame update
    void Start()
    {
        // Because the name is cached here, a rename after Start is not seen by ontouch. A clone
        // made with Instantiate that keeps Unity's default name, which ends in (Clone), matches
        // none of the literal names below.
        findthisinlist();
    }
   /// <summary>
   /// Takes no parameters and reads only cached state. Every branch repeats the same steps: clone
   /// the prefab, parent it under the panel, reset its local position, set its label and add a
   /// click listener. Only the label text and the listener target differ, so a new interactable
   /// object needs its own else-if keyed on its exact GameObject name.
   /// </summary>
   public void ontouch()
    {
        // Overwritten on every touch, so Player.Instance.Objectget holds the most recently touched
        // object, whether or not that object produced any buttons.
        Player.Instance.Objectget = gameObject;
        clickmanager.Instance.talkfunction("你盯着" + thisitemname + "看。");
        // Clears the buttons left by the previous touch. Destroy is deferred to the end of the
        // frame, so the loop walks the children without the collection changing, and the old
        // buttons sit beside the new ones until the frame ends. GameObject.Find returns only
        // active objects, so the panel must exist and be active or the .transform access throws.
        foreach (Transform childobj in GameObject.Find("场景物体操作模块").transform)
        {
            Destroy(childobj.gameObject);
        }
        // Exact, case-sensitive match against the cached name. Every literal in the chain is
        // distinct, so at most one branch runs per touch.
        if (thisitemname=="黄泥洞")
        {
            // Instantiate with no parent creates the clone at the scene root, and the next line
            // moves it under the panel.
            GameObject button = Instantiate(iteminmap);
            // SetParent with its default argument keeps the world position. The localPosition
            // assignment that follows replaces it with the panel's origin.
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            // GetComponentInChildren also checks the root and returns the first Text it finds, so
            // if the prefab holds several Text components, only that first one gets the label.
            button.GetComponentInChildren<Text>().text = "钻入";
            // The delegate captures only the literal map name. Clicking it calls Mapmanager.tomap,
            // which spends one stamina point before entering that map.
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Mapmanager.Instance.tomap("黄泥洞");
            });
            // Second button for the same object. Together with the first, it pairs an enter action
            // with a 查看 action.
            GameObject button2 = Instantiate(iteminmap);
            button2.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button2.transform.localPosition = new Vector3(0, 0, 0);
            button2.GetComponentInChildren<Text>().text = "查看";
            button2.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                // Mapmanager.showdescrible prints text only for 黄泥洞, 噬金鼠洞, 青色藤蔓, 水旋涡 and 牛宅内门,
                // which are exactly the branches here that create a 查看 button.
                Mapmanager.Instance.showdescrible("黄泥洞");
            });
        }
        else if (thisitemname == "噬金鼠洞")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "钻入";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Mapmanager.Instance.tomap("噬金鼠洞");
            });
            GameObject button2 = Instantiate(iteminmap);
            button2.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button2.transform.localPosition = new Vector3(0, 0, 0);
            button2.GetComponentInChildren<Text>().text = "查看";
            button2.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Mapmanager.Instance.showdescrible("噬金鼠洞");
            });
        }
        else if (thisitemname == "青色藤蔓")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "抓住";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Mapmanager.Instance.tomap("青色藤蔓");
            });
            GameObject button2 = Instantiate(iteminmap);
            button2.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button2.transform.localPosition = new Vector3(0, 0, 0);
            button2.GetComponentInChildren<Text>().text = "查看";
            button2.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Mapmanager.Instance.showdescrible("青色藤蔓");
            });
        }
        else if (thisitemname == "水旋涡")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "跳入";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Mapmanager.Instance.tomap("水旋涡");
            });
            GameObject button2 = Instantiate(iteminmap);
            button2.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button2.transform.localPosition = new Vector3(0, 0, 0);
            button2.GetComponentInChildren<Text>().text = "查看";
            button2.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Mapmanager.Instance.showdescrible("水旋涡");
            });
        }
        else if (thisitemname == "泥窝")
        {
            // Only an enter button here. Mapmanager.showdescrible has no text for 泥窝 or 骸骨堆, so a
            // 查看 button would print nothing.
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "跳进";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Mapmanager.Instance.tomap("泥窝");
            });
        }
        else if (thisitemname == "骸骨堆")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "冲进";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Mapmanager.Instance.tomap("骸骨堆");
            });
        }
        else if (thisitemname == "牛宅内门")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "闯入";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Mapmanager.Instance.tomap("牛宅内门");
            });
            GameObject button2 = Instantiate(iteminmap);
            button2.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button2.transform.localPosition = new Vector3(0, 0, 0);
            button2.GetComponentInChildren<Text>().text = "查看";
            button2.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Mapmanager.Instance.showdescrible("牛宅内门");
            });
        }
        else if (thisitemname == "草蒲团")
        {
            // From this branch on, the listeners call other singletons instead of
            // Mapmanager.tomap, so these clicks do not go through its stamina deduction or map
            // loading.
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "升阶";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Operation.Instance.shengji();
            });
        }
        else if (thisitemname=="露天矿坑")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "采矿";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Operation.Instance.digore();
            });

        }
        else if (thisitemname=="菜地")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "种植";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Controlpanel.Instance.showandhidelingtian();
            });

        }
        else if (thisitemname == "老旧的丹炉")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "打开";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Controlpanel.Instance.showandhidedanglu();
            });

        }
        else if (thisitemname == "破旧的熔炉")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "打开";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Controlpanel.Instance.showandhideronglu();
            });

        }
        else if (thisitemname == "箱子")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "搜寻";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                // GetComponent runs at click time on this scene object, not on the button. The
                // object named 箱子 must carry a GetfromChest component, or the click throws a
                // NullReferenceException.
                GetComponent<GetfromChest>().getitem();
            });

        }
        else if (thisitemname == "破箱子")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "打开";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Controlpanel.Instance.showandhidechest();
            });

        }
        else if (thisitemname == "探险台")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "探险";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Operation.Instance.adeventrue();
            });

        }
        else if (thisitemname == "柜台")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "打工";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Operation.Instance.work();
            });

        }
        else if (thisitemname=="野外灵地")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "采药";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Operation.Instance.collectherb();
            });
        }
        else if (thisitemname == "兽群")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "打猎";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Operation.Instance.hunt();
            });
        }
        else if (thisitemname == "钓鱼台")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "钓鱼";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Operation.Instance.fish();
            });
        }
        else if (thisitemname == "合成台")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "打开";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Controlpanel.Instance.showandhidehecheng();
            });
        }
        else if (thisitemname == "传送法阵")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "传送";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Player.Instance.moveposition();
            });
        }
        else if (thisitemname == "钱袋")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "打开";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                // Same click-time lookup as the 箱子 branch, but it calls getmoney instead of
                // getitem.
                GetComponent<GetfromChest>().getmoney();
            });
        }
        else if (thisitemname == "长藤")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "滑动";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                // Dataformap here and Dataforshijingshu further down are separate singletons, each
                // with its own movetootherplace.
                Dataformap.Instance.movetootherplace();
            });
        }
        else if (thisitemname == "妖树灵像")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "打破";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                // Unlike most listeners, this one passes the scene object itself, captured through
                // the gameObject property. The receiver gets the touched object, not the button.
                Dataformap.Instance.setshuyaoboss(gameObject);
            });
        }
        else if (thisitemname == "鼠洞")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "钻";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Dataforshijingshu.Instance.movetootherplace();
            });
        }
        else if (thisitemname == "血水神柱")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "击碎";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                // Also passes this scene object, as the 妖树灵像 branch does.
                Dataforxueshui.Instance.destroyzhuzi(gameObject);
            });
        }
        else if (thisitemname == "稻草堆")
        {
            GameObject button = Instantiate(iteminmap);
            button.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            button.transform.localPosition = new Vector3(0, 0, 0);
            button.GetComponentInChildren<Text>().text = "休息";
            button.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Operation.Instance.recover();
            });
        }
    }

    /// <summary>
    /// Start calls this once, and ontouch never calls it. Because it is public, it can be called
    /// again to refresh the cached name after a rename.
    /// </summary>
    public void findthisinlist()
    {
        thisitemname = gameObject.name;
    }
}
