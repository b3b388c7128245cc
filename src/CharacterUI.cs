/*
 * Drives one scene character: it finds its AI record by the object's name, scales that record's
 * stats by a random rarity tier, builds the clickable action menu, and fights the player. Start
 * copies the base stats into the ui fields, and NewApropary scales them into the private ...static
 * copies. Every FixedUpdate then rebuilds the live stats from those copies through UpdateApropray,
 * applying the status tags held in idlelist. While attacking is set, FixedUpdate counts time
 * toward attackspeed and calls attack or a named skill. It ends a sparring match at 20% hp, or on
 * death pays rewards and swaps the object for a corpse. Helper methods supply the dodge, block,
 * crit and damage-variance rolls and the text for attack phrases and realm tiers.
 */
using UnityEngine;

public class CharacterUI : MonoBehaviour
{
    /// <summary>
    /// The AI record this object represents, fetched by findthisinlist from the object's name.
    /// Start, ontouch and every combat method read it, so it must be set before any of them runs.
    /// </summary>
    public AI characterget;

    /// <summary>
    /// Button prefab cloned for each action in the menu ontouch builds. It must carry an AIButton,
    /// a Button and a child Text.
    /// </summary>
    public GameObject AIbutton;

    public GameObject objectget;

    /// <summary>
    /// Set in Awake by every instance, so Instance refers to whichever CharacterUI awoke last, not
    /// to any particular character.
    /// </summary>
    public static CharacterUI _instance;

    //添加怪与怪变异名称
    private string Monsteradd = string.Empty;

    /// <summary>
    /// Read by recoverlife. While true, regeneration ticks do nothing.
    /// </summary>
    public bool beattacked;

    /// <summary>
    /// Turns on the combat branch of FixedUpdate. It is cleared when a spar ends, when the
    /// character dies, or when the player and this object stop sharing a map.
    /// </summary>
    public bool attacking;

    /// <summary>
    /// Seconds attackindex must reach before the next attack, so a higher value is slower. It is
    /// copied from the AI record, then reset each FixedUpdate by UpdateApropray, where some status
    /// tags force fixed values such as 1000.
    /// </summary>
    public float attackspeed = 5;

    /// <summary>
    /// Marks a sparring match. While it is set, the character yields at 20% hp instead of fighting
    /// to death.
    /// </summary>
    public bool iscompeting;

    /// <summary>
    /// Seconds accumulated since the last attack. It returns to zero only when an attack actually
    /// fires.
    /// </summary>
    private float attackindex;

    /// <summary>
    /// Stays at this default when no rarity roll is made; otherwise SetApropray sets it to 25 to 90
    /// by tier. It is passed to the reward call and to the corpse.
    /// </summary>
    private int harvestchance = 5;

    /// <summary>
    /// Overwritten by the AI record's Dengji in Start, then sent to the reward and corpse code.
    /// </summary>
    private int Level = 10;

    /// <summary>
    /// Raised whenever combat runs and lowered by recoverlife once hp and mp are both full. It
    /// gates the 2-second regeneration timer.
    /// </summary>
    private bool isrecovering;

    private float recoverindex;

    /// <summary>
    /// Seconds since the last poison tick. judgezhongdu resets it on each tick and whenever the
    /// poison tag is absent.
    /// </summary>
    private float zhongdutime;

    public bool ishunmi;

    public bool iszhongdu;

    public bool isliuxue;

    public bool isshiming;

    public bool ishunluan;

    public bool iszhongshang;

    public bool isqingshang;

    public bool isxuruo;

    /// <summary>
    /// Fear flag read by attack(): while set, the character skips its hit and only posts a message.
    /// Fear is kept as a field, while the statuses in UpdateApropray are tags in idlelist.
    /// </summary>
    public bool iskongju;

    public bool ispofang;

    public bool isweikun;
    // 尸体
    public GameObject shiti;
    // 面板三围
    public int currentmp;
    /// <summary>
    /// Live hp, which can drop below zero because beattack, bleed and poison subtract without
    /// clamping. FixedUpdate's hp checks handle values at or below zero.
    /// </summary>
    public int currenthp;
    /// <summary>
    /// Max hp after rarity scaling. It is the base for the 20% yield line, the 5% bleed and poison
    /// ticks, and the 20% regeneration.
    /// </summary>
    public int uimaxhp;
    public int uimaxmp;
    public int uiqili;
    public int uilingdong;
    public int uijingzhun;
    public int uigedang;
    public int uihuti;
    public int uikuangbao;

    public float mianshang;

    //属性静态化
    private int uiqilistatic;
    /// <summary>
    /// Together with uiqilistatic above, these hold the rarity-scaled base stats that NewApropary
    /// writes. UpdateApropray restores the live ui stats from them every physics step, so status
    /// penalties never compound across steps.
    /// </summary>
    private int uilingdongstatic;
    private int uijingzhunstatic;
    private int uigedangstatic;
    private int uihutistatic;
    private int uikuangbaostatic;
    /// <summary>
    /// Extra value handed to the corpse. SetApropray sets it to -10 to 60 by tier, and it stays 0
    /// when no rarity roll runs.
    /// </summary>
    private int chance;
    /// <summary>
    /// Combat-power total recomputed by UpdateApropray from the post-status stats plus max hp and
    /// max mp.
    /// </summary>
    public int ternalzhanli;

    /// <summary>
    /// Status tags such as "&lt;中毒&gt;", matched by exact string with the angle brackets included.
    /// The list is created empty in Start.
    /// </summary>
    public System.Collections.Generic.List<string> idlelist;

    public static CharacterUI Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Looks up the AI record whose name equals this object's transform name, so renaming the scene
    /// object changes the lookup key.
    /// </summary>
    public void findthisinlist()
    {
        string name = transform.name;
        characterget = InventoryManager.Instance.GetaiByname(name);
    }

    //鼠标触摸
    public void ontouch()
    {

        // Builds the action menu when this character is touched. It marks the character as the
        // player's target, logs a line, clears the shared panel, and adds buttons. The view and
        // interact buttons are always added; the attack or spar button depends on AI type and
        // Cansetaproray; the remaining buttons depend on the AI name.
        Player.Instance.Objectget = this.gameObject;

        clickmanager.Instance.talkfunction("你盯着" + this.gameObject.name + "看。");

        // Clears the previous target's buttons first, so the panel only shows actions for this
        // character.
        foreach (Transform child in GameObject.Find("场景物体操作模块").transform)
        {

            Destroy(child.gameObject);
        }

        // Each button goes under the panel at local position zero. getmonster tells it which
        // CharacterUI it acts on before its click handler is wired.
        GameObject thismonsterck = Instantiate(AIbutton);
        thismonsterck.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
        thismonsterck.transform.localPosition = Vector3.zero;
        thismonsterck.GetComponentInChildren<UnityEngine.UI.Text>().text = "查看";
        thismonsterck.GetComponent<AIButton>().getmonster(this);
        thismonsterck.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            thismonsterck.GetComponent<AIButton>().showobjectinformation();
        });

        // A friendly NPC with Cansetaproray 0 gets a spar button. Any non-friend with
        // Cansetaproray 0 or 1 gets an attack button from one of the two branches below. A friend
        // with Cansetaproray 1, or any character with another value, gets neither.
        if (characterget.Theaitype == AI.AItype.npcfriend && characterget.Cansetaproray == 0)
        {
            GameObject thismonsterqc = Instantiate(AIbutton);
            thismonsterqc.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonsterqc.transform.localPosition = Vector3.zero;
            thismonsterqc.GetComponent<AIButton>().getmonster(this);
            thismonsterqc.GetComponentInChildren<UnityEngine.UI.Text>().text = "切磋";
            thismonsterqc.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                thismonsterqc.GetComponent<AIButton>().starttryattack();
            });
        }
        else if (characterget.Theaitype != AI.AItype.npcfriend && characterget.Cansetaproray == 1)
        {
            GameObject thismonstergj = Instantiate(AIbutton);
            thismonstergj.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonstergj.transform.localPosition = Vector3.zero;
            thismonstergj.GetComponent<AIButton>().getmonster(this);
            thismonstergj.GetComponentInChildren<UnityEngine.UI.Text>().text = "攻击";
            thismonstergj.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                thismonstergj.GetComponent<AIButton>().startattack();
            });
        }
        else if (characterget.Theaitype != AI.AItype.npcfriend && characterget.Cansetaproray == 0)
        {
            GameObject thismonstergj = Instantiate(AIbutton);
            thismonstergj.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonstergj.transform.localPosition = Vector3.zero;
            thismonstergj.GetComponent<AIButton>().getmonster(this);
            thismonstergj.GetComponentInChildren<UnityEngine.UI.Text>().text = "攻击";
            thismonstergj.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                thismonstergj.GetComponent<AIButton>().startattack();
            });
        }

        GameObject thismonsterhd = Instantiate(AIbutton);
        thismonsterhd.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
        thismonsterhd.transform.localPosition = Vector3.zero;
        thismonsterhd.GetComponent<AIButton>().getmonster(this);
        thismonsterhd.GetComponentInChildren<UnityEngine.UI.Text>().text = "互动";
        thismonsterhd.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            thismonsterhd.GetComponent<AIButton>().hudong();
        });

        // The vendor's item and material ids go to Vendor when the menu is built, not when the
        // trade button is clicked; the click handler only calls showandhideshangren. This name
        // matches two checks, so it gets both a trade and an ask button.
        if (characterget.Name == "赤脚大夫")
        {
            int[] itemids = new int[5] { 1, 2, 119, 127, 128 };
            int[] materialids = new int[0];
            Vendor.Instance.getitemarry(itemids, materialids);
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "交易";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Controlpanel.Instance.showandhideshangren();
            });
        }

        //赤脚大夫
        if (characterget.Name == "赤脚大夫")
        {
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "询问";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Award.Instance.issongdoctor(this);
            });
        }

        // Same pattern as above: the stock is loaded now, and a second check on the same name adds
        // an ask button.
        if (characterget.Name == "金大锤")
        {
            int[] itemids = new int[5] { 120, 121, 122, 123, 124 };
            int[] materialids = new int[4] { 1, 2, 3, 4 };
            Vendor.Instance.getitemarry(itemids, materialids);
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "交易";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Controlpanel.Instance.showandhideshangren();
            });
        }

        if (characterget.Name == "金大锤")
        {
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "询问";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Award.Instance.ishavehammer();
            });
        }


        // From here on, each name adds a single name-specific button. Vendors pass their arrays
        // straight to getitemarry, with an empty array where they have nothing of that kind.
        if (characterget.Name == "屠三")
        {
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "询问";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Award.Instance.isgivemeaat();
            });
        }

        if (characterget.Name == "无名尸骨")
        {
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "搜寻";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Award.Instance.isfindbody();
            });
        }

        if (characterget.Name == "虚空灵魂")
        {
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "复苏";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Award.Instance.recoverformbinsi();
            });
        }

        if (characterget.Name == "婆婆")
        {
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "询问";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Award.Instance.firstgetmoney();
            });
        }

        if (characterget.Name == "大风起兮的雕像")
        {
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "施舍";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Dataforshijingshu.Instance.givemoneytome();
            });
        }

        if (characterget.Name == "王大娘")
        {
            int[] itemids = new int[8] { 17, 34, 37, 60, 61, 70, 79, 125 };
            int[] materialids = new int[1] { 45 };
            Vendor.Instance.getitemarry(itemids, materialids);
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "交易";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Controlpanel.Instance.showandhideshangren();
            });
        }

        if (characterget.Name == "穷秀才")
        {
            int[] itemids = new int[6] { 113, 114, 115, 116, 117, 118 };
            int[] materialids = new int[0];
            Vendor.Instance.getitemarry(itemids, materialids);
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "交易";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Controlpanel.Instance.showandhideshangren();
            });
        }

        if (characterget.Name == "李大力")
        {
            int[] itemids = new int[0];
            int[] materialids = new int[4] { 5, 6, 18, 20 };
            Vendor.Instance.getitemarry(itemids, materialids);
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "交易";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Controlpanel.Instance.showandhideshangren();
            });
        }

        if (characterget.Name == "张猎户")
        {
            int[] itemids = new int[6] { 17, 127, 128, 37, 134, 135 };
            int[] materialids = new int[0];
            Vendor.Instance.getitemarry(itemids, materialids);
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "交易";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Controlpanel.Instance.showandhideshangren();
            });
        }

        if (characterget.Name == "宝盒商人")
        {
            int[] itemids = new int[5] { 11, 12, 13, 95, 97 };
            int[] materialids = new int[0];
            Vendor.Instance.getitemarry(itemids, materialids);
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "交易";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Controlpanel.Instance.showandhideshangren();
            });
        }

        if (characterget.Name == "金二锤")
        {
            int[] itemids = new int[4] { 136, 137, 138, 139 };
            int[] materialids = new int[0];
            Vendor.Instance.getitemarry(itemids, materialids);
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "交易";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Controlpanel.Instance.showandhideshangren();
            });
        }

        if (characterget.Name == "流浪武者")
        {
            int[] itemids = new int[7] { 94, 93, 98, 99, 100, 101, 104 };
            int[] materialids = new int[0];
            Vendor.Instance.getitemarry(itemids, materialids);
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "交易";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Controlpanel.Instance.showandhideshangren();
            });
        }

        if (characterget.Name == "老猎人")
        {
            int[] itemids = new int[1] { 17 };
            int[] materialids = new int[7] { 11, 12, 13, 17, 19, 24, 26 };
            Vendor.Instance.getitemarry(itemids, materialids);
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "交易";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Controlpanel.Instance.showandhideshangren();
            });
        }

        if (characterget.Name == "王丹青")
        {
            int[] itemids = new int[6] { 87, 88, 89, 90, 91, 92 };
            int[] materialids = new int[0];
            Vendor.Instance.getitemarry(itemids, materialids);
            GameObject thismonster = Instantiate(AIbutton);
            thismonster.transform.SetParent(GameObject.Find("场景物体操作模块").transform);
            thismonster.transform.localPosition = Vector3.zero;
            thismonster.GetComponent<AIButton>().getmonster(this);
            thismonster.GetComponentInChildren<UnityEngine.UI.Text>().text = "交易";
            thismonster.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                Controlpanel.Instance.showandhideshangren();
            });
        }
    }

    /// <summary>
    /// Calls findthisinlist first because every later line reads characterget. The base stats are
    /// copied into the ui fields before any scaling, since NewApropary multiplies those fields.
    /// Cansetaproray 1 rolls a rarity tier through FinishApropray; 0 scales by 1, so the static
    /// copies equal the base stats. Either way NewApropary runs at most once.
    /// </summary>
    private void Start()
    {
        // idlelist must exist before the first FixedUpdate, which searches it in judgezhongdu and
        // UpdateApropray.
        idlelist = new System.Collections.Generic.List<string>();

        findthisinlist();

        currenthp = characterget.Maxhp;

        currentmp = characterget.Maxmp;

        uimaxhp = characterget.Maxhp;

        uimaxmp = characterget.Maxmp;

        uijingzhun = characterget.Jingzhun;

        // uiqili is taken from the record's Jingli field.
        uiqili = characterget.Jingli;

        uigedang = characterget.Gedang;

        uikuangbao = characterget.Kuangbao;

        uilingdong = characterget.Lingdong;

        uihuti = characterget.Huti;

        attackspeed = characterget.Attackspeed;

        Level = characterget.Dengji;

        if (characterget.Cansetaproray == 1)
        {
            FinishApropray();
        }
        if (characterget.Cansetaproray == 0)
        {
            NewApropary(1);
        }
    }
    /// <summary>
    /// Rebuilds the live combat stats from the static copies, then applies each status tag in a
    /// fixed order, so later tags overwrite earlier results for the same stat. With "&lt;失明&gt;"
    /// and "&lt;重伤&gt;", jingzhun ends at 0.4 of its base rather than 0. With "&lt;重伤&gt;" and
    /// "&lt;轻伤&gt;", the 0.7 factors and attack speed 6 win. Because this runs every step, removing
    /// a tag restores the stat on the next step.
    /// </summary>
    public void UpdateApropray()
    {
        uijingzhun = uijingzhunstatic;
        uiqili = uiqilistatic;
        uigedang = uigedangstatic;
        uikuangbao = uikuangbaostatic;
        uilingdong = uilingdongstatic;
        uihuti = uihutistatic;
        // Attack speed comes back from the unscaled AI record, since rarity scaling never touches
        // it.
        attackspeed = characterget.Attackspeed;
        //混乱
        if (idlelist.Find((a => { return a == "<混乱>"; })) != null)
        {
            // Penalties are taken from the rarity-scaled stats. Example: Jingzhun 50 under
            // confusion gives 40.
            uijingzhun = (int)(0.8f * uijingzhunstatic);
        }
        //昏迷
        if (idlelist.Find((a => { return a == "<昏迷>"; })) != null)
        {
            // Zeroes every stat and sets attackspeed to 1000, so the attack timer effectively
            // never fills while the tag stays.
            uiqili = 0;
            uilingdong = 0;
            uijingzhun = 0;
            uihuti = 0;
            uigedang = 0;
            uikuangbao = 0;
            attackspeed = 1000;
        }
        //中毒
        if (idlelist.Find((a => { return a == "<中毒>"; })) != null)
        {
            //更改为独立判断
        }
        //流血
        if (idlelist.Find((a => { return a == "<流血>"; })) != null)
        {
        }
        //失明
        if (idlelist.Find((a => { return a == "<失明>"; })) != null)
        {
            uijingzhun = 0;
        }
        //重伤
        if (idlelist.Find((a => { return a == "<重伤>"; })) != null)
        {
            // Each stat falls to 40% of its base, and attackspeed is fixed at 10 seconds
            // regardless of the record's value. Example: base qili 50 becomes 20.
            uiqili = (int)(0.4f * uiqilistatic);
            uilingdong = (int)(0.4f * uilingdongstatic);
            uijingzhun = (int)(0.4f * uijingzhunstatic);
            uigedang = (int)(0.4f * uigedangstatic);
            uihuti = (int)(0.4f * uihutistatic);
            uikuangbao = (int)(0.4f * uikuangbaostatic);
            attackspeed = 10.0f;
        }
        //轻伤
        if (idlelist.Find((a => { return a == "<轻伤>"; })) != null)
        {
            uiqili = (int)(0.7f * uiqilistatic);
            uilingdong = (int)(0.7f * uilingdongstatic);
            uijingzhun = (int)(0.7f * uijingzhunstatic);
            uigedang = (int)(0.7f * uigedangstatic);
            uihuti = (int)(0.7f * uihutistatic);
            uikuangbao = (int)(0.7f * uikuangbaostatic);
            attackspeed = 6.0f;
        }
        //虚弱
        if (idlelist.Find((a => { return a == "<虚弱>"; })) != null)
        {
            // Only qili changes, and because this check comes after the wound tags it replaces
            // their qili value. Example: base 50 under "<重伤>" gives 20, then this resets it to 35.
            uiqili = (int)(0.7f * uiqilistatic);
        }
        //恐惧
        if (idlelist.Find((a => { return a == "<恐惧>"; })) != null)
        {

        }
        //破防
        if (idlelist.Find((a => { return a == "<破防>"; })) != null)
        {
            // Removes both armour and block, so damage is reduced only by the dodge roll.
            uihuti = 0;
            uigedang = 0;
        }
        //围困
        if (idlelist.Find((a => { return a == "<围困>"; })) != null)
        {
            uilingdong = 0;
        }
        //厚土
        if (idlelist.Find((a => { return a == "<厚土>"; })) != null)
        {
            // Doubles whatever huti the earlier checks left. With "<破防>" it stays 0; with "<轻伤>",
            // base 40 becomes 28 and then 56.
            uihuti = 2 * uihuti;
        }
        //窜云
        if (idlelist.Find((a => { return a == "<窜云>"; })) != null)
        {
            // Scales the current lingdong, not the base. Base 50 gives 70; with "<轻伤>", 35 becomes
            // 49; with "<围困>", it stays 0.
            uilingdong = (int)(1.4f * uilingdong);
        }
        // Sum of the six post-status stats plus max hp and max mp. Example: stats 20, 30, 10, 5,
        // 15 and 25 with hp 200 and mp 50 give 355.
        int zhanlitemp = 0;
        {
            zhanlitemp += uiqili;
            zhanlitemp += uijingzhun;
            zhanlitemp += uigedang;
            zhanlitemp += uikuangbao;
            zhanlitemp += uihuti;
            zhanlitemp += uilingdong;
            zhanlitemp += uimaxhp;
            zhanlitemp += uimaxmp;
        }
        ternalzhanli = zhanlitemp;
    }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Each physics step runs poison first, then rebuilds stats, then runs regeneration on a
    /// 2-second timer, then the combat branch. Inside FixedUpdate, Time.deltaTime returns the fixed
    /// step length, so every timer here counts physics time.
    /// </summary>
    void FixedUpdate()
    {
        judgezhongdu();
        UpdateApropray();
        if (isrecovering)
        {
            recoverindex += Time.deltaTime;
            if (recoverindex >= 2.0f)
            {
                recoverlife();
                recoverindex = 0;
            }
        }
        if (attacking)
        {
            // Entering combat arms regeneration. recoverlife itself skips healing until attacking
            // and beattacked are both false.
            isrecovering = true;

            attackindex += Time.deltaTime;
            //这里只判断在一起的时候，能不能攻击和怪的血量，避免同事死亡

            if (judgementisatsamemap(GameObject.Find("自己"), this.gameObject))
            {
                if (judgementcanattack(attackindex))
                {
                    {
                        attackindex = 0;
                        // Random.Range with int bounds excludes the upper bound, so roll is 1 to 5
                        // and a skill is tried one time in five. When the name has no skill entry,
                        // the plain attack is used instead.
                        int roll = UnityEngine.Random.Range(1, 6);
                        if (roll == 2)
                        {
                            if (!skillbyname(characterget.Name))
                            {
                                attack();
                            }
                        }
                        else
                        {
                            attack();
                        }
                    }
                }
                else if (currenthp <= 0.2f * uimaxhp && iscompeting)
                {
                    if (currenthp < 0)
                    {
                        currenthp = 1;
                    }
                    clickmanager.Instance.talkfunction(string.Format("{0}后退数步，面色铁青，拱手道：“果然英雄出少年！”", characterget.Name), "green");
                    //做任务检测
                    MissionData.Instance.changemissionidlebykill(characterget.Name);

                    // Both sides' combat flags are cleared together, so neither FixedUpdate loop
                    // keeps fighting after the spar.
                    Player.Instance.state = Player.zhuantaiputong.idle;
                    attacking = false;
                    beattacked = false;
                    iscompeting = false;

                    Player.Instance.attacking = false;
                    Player.Instance.beattacked = false;
                    Player.Instance.iscompeting = false;
                }
                else if (currenthp <= 0)
                {
                    // Reached only outside a spar, since a sparring character at or below zero hp
                    // already matches the 20% branch. Rewards use Level and the tier's
                    // harvestchance, then the object is replaced by a corpse.
                    clickmanager.Instance.talkfunction(string.Format("{0}吐了一口鲜血，死亡了。", characterget.Name), "red");

                    //做任务检测
                    MissionData.Instance.changemissionidlebykill(characterget.Name);
                    //奖励
                    Award.Instance.awardexp(Level, harvestchance, Player.Instance.basicwudao);

                    Player.Instance.state = Player.zhuantaiputong.idle;
                    attacking = false;
                    Player.Instance.attacking = false;

                    Destroyandshowshiti(characterget);
                    Player.Instance.monsterinformation.text = "你眼里并没有留意什么。";
                }
            }
            else
            {
                attacking = false;
            }
        }

    }

    /// <summary>
    /// Casts a named monster's skill through Skillmanager and reports whether the name has an
    /// entry. Names with several skills pick one evenly: Range(1, 4) yields 1 to 3 and Range(1, 3)
    /// yields 1 or 2. "噬金鼠王" has an entry that casts nothing, so it returns true and that turn
    /// produces no attack at all. Unlisted names return false, so the caller falls back to
    /// attack().
    /// </summary>
    bool skillbyname(string monstername)
    {
        bool hasskill = true;

        switch (monstername)
        {
            case "黄泥怪":
                Skillmanager.Instance.skillallformonster("破石一击", this);
                break;
            case "绿泥妖":
                Skillmanager.Instance.skillallformonster("刺目一爪", this);
                break;
            case "泥鬼":
                Skillmanager.Instance.skillallformonster("破石一击", this);
                break;
            case "黄泥大王":
                {
                    int randomint = UnityEngine.Random.Range(1, 4);
                    switch (randomint)
                    {
                        case 1:
                            Skillmanager.Instance.skillallformonster("破石一击", this);
                            break;
                        case 2:
                            Skillmanager.Instance.skillallformonster("厚土泽天", this);
                            break;
                        case 3:
                            Skillmanager.Instance.skillallformonster("刺目一爪", this);
                            break;
                    }
                    break;
                }
            case "牛家杂丁":
                Skillmanager.Instance.skillallformonster("天刀斩", this);
                break;
            case "牛家管家":
                {
                    int randomint = UnityEngine.Random.Range(1, 3);
                    switch (randomint)
                    {
                        case 1:
                            Skillmanager.Instance.skillallformonster("天刀斩", this);
                            break;
                        case 2:
                            Skillmanager.Instance.skillallformonster("窜云式", this);
                            break;
                    }
                    break;
                }
            case "牛财主":
                {
                    int randomint = UnityEngine.Random.Range(1, 3);
                    switch (randomint)
                    {
                        case 1:
                            Skillmanager.Instance.skillallformonster("天刀斩", this);
                            break;
                        case 2:
                            Skillmanager.Instance.skillallformonster("窜云式", this);
                            break;
                    }
                    break;
                }
            case "噬金鼠王":
                break;
            case "水猴子":
                Skillmanager.Instance.skillallformonster("六道水轮回", this);
                break;
            case "魔灵鲛人":
                Skillmanager.Instance.skillallformonster("水毒入体", this);
                break;
            case "青溪水灵":
                {
                    int randomint = UnityEngine.Random.Range(1, 3);
                    switch (randomint)
                    {
                        case 1:
                            Skillmanager.Instance.skillallformonster("六道水轮回", this);
                            break;
                        case 2:
                            Skillmanager.Instance.skillallformonster("水毒入体", this);
                            break;
                    }
                    break;
                }
            case "枯藤老妖":
                {
                    int randomint = UnityEngine.Random.Range(1, 3);
                    switch (randomint)
                    {
                        case 1:
                            Skillmanager.Instance.skillallformonster("一气归元", this);
                            break;
                        case 2:
                            Skillmanager.Instance.skillallformonster("无极神吸", this);
                            break;
                    }
                    break;
                }
            case "守矿老人":
                Skillmanager.Instance.skillallformonster("天火劫", this);
                break;
            default:
                hasskill = false;
                break;
        }

        return hasskill;
    }

    /// <summary>
    /// Rolls the rarity tier, then writes the coloured tier name into the first child Text. Unity
    /// UI Text draws the color tags when rich text is on.
    /// </summary>
    private void FinishApropray()
    {
        SetApropray();
        GetComponentInChildren<UnityEngine.UI.Text>().text = Monsteradd;
    }

    private void SetApropray()
    {
        //随机数生成控制属性强弱
        int roll = UnityEngine.Random.Range(1, 101);

        // Tier odds from the 1 to 100 roll: above 98 is 2%, 93 to 98 is 6%, 81 to 92 is 12%, 61 to
        // 80 is 20%, 11 to 60 is 50%, and 1 to 10 is 10%. Each tier sets the label, a stat
        // multiplier from 5 down to 0.5, and the chance and harvestchance later given to the
        // corpse.
        if (roll > 98)
        {
            Monsteradd = string.Format("<color=#FF4500>传奇{0}</color>", characterget.Name);
            NewApropary(5);

            //额外参数
            chance = 60;
            harvestchance = 90;
        }
        else if (roll > 92)
        {
            Monsteradd = string.Format("<color=#FF0000>王者{0}</color>", characterget.Name);
            NewApropary(4);
            chance = 40;
            harvestchance = 80;
        }
        else if (roll > 80)
        {
            Monsteradd = string.Format("<color=#8B008B>超强{0}</color>", characterget.Name);
            NewApropary(3);

            chance = 30;
            harvestchance = 65;
        }
        else if (roll > 60)
        {
            Monsteradd = string.Format("<color=#00FFFF>强大{0}</color>", characterget.Name);
            NewApropary(2);
            chance = 10;
            harvestchance = 55;
        }
        else if (roll > 10)
        {
            Monsteradd = string.Format("<color=#DCDCDC>普通{0}</color>", characterget.Name);
            NewApropary(1);
            chance = 0;
            harvestchance = 40;
        }
        else
        {
            Monsteradd = string.Format("<color=#4F4F4F>弱小{0}</color>", characterget.Name);
            NewApropary(0.5f);
            chance = -10;
            harvestchance = 25;
        }
    }

    public string peopleattack()
    {
        string tempstring = string.Empty;

        // Range(1, 9) yields 1 to 8, so every case can occur and the empty default is never
        // returned. The phrase fills the {2} slot of attack()'s damage message.
        int randomint = UnityEngine.Random.Range(1, 9);
        switch (randomint)
        {
            case 1:
                tempstring = "挥出左拳，";
                break;
            case 2:
                tempstring = "打出摆拳，";
                break;
            case 3:
                tempstring = "猛踢右腿，";
                break;
            case 4:
                tempstring = "一个回旋踢，";
                break;
            case 5:
                tempstring = "忽然用头砸去，";
                break;
            case 6:
                tempstring = "一个鞭腿，";
                break;
            case 7:
                tempstring = "突然肘击，";
                break;
            case 8:
                tempstring = "一个鸽子翻身，猛地跃起，";
                break;
        }

        return tempstring;
    }

    public string beastattack()
    {
        string tempstring = string.Empty;
        // Same scheme as peopleattack, with eight creature phrases.
        int randomint = UnityEngine.Random.Range(1, 9);
        switch (randomint)
        {
            case 1:
                tempstring = "猛地撕咬，";
                break;
            case 2:
                tempstring = "猛扑过来，";
                break;
            case 3:
                tempstring = "利爪一挥，";
                break;
            case 4:
                tempstring = "咆哮一声，冲过来，";
                break;
            case 5:
                tempstring = "用尾巴一扫，";
                break;
            case 6:
                tempstring = "利齿一咬，";
                break;
            case 7:
                tempstring = "身体猛撞过来，";
                break;
            case 8:
                tempstring = "忽而加速杀来，";
                break;
        }
        return tempstring;
    }

    public string judgementtype(AI.AItype aitype)
    {
        string tempstring = string.Empty;
        // Beast and peri types get creature phrases, and npcmonster and npcfriend get strike
        // phrases. npcformission gets an empty string, so its damage message has no action phrase.
        switch (aitype)
        {
            case AI.AItype.beastmonster:
                tempstring = beastattack();
                break;
            case AI.AItype.npcmonster:
                tempstring = peopleattack();
                break;
            case AI.AItype.perimonster:
                tempstring = beastattack();
                break;
            case AI.AItype.npcfriend:
                tempstring = peopleattack();
                break;
            case AI.AItype.npcformission:
                break;
        }
        return tempstring;
    }
    //设定变异的参数
    void NewApropary(float multiplier)
    {
        // Multiplies the current ui stats into the static copies and scales max hp and mp, filling
        // current hp and mp to the new maxima. Casts truncate: multiplier 0.5 on qili 15 gives 7.
        // It reads uimaxhp as it stands, so a second call would scale it again; with multiplier 2,
        // 100 becomes 200 and then 400.
        uiqilistatic = (int)(uiqili * multiplier);
        uilingdongstatic = (int)(uilingdong * multiplier);
        uijingzhunstatic = (int)(uijingzhun * multiplier);
        uigedangstatic = (int)(uigedang * multiplier);
        uikuangbaostatic = (int)(uikuangbao * multiplier);
        uihutistatic = (int)(uihuti * multiplier);
        currenthp = (int)(uimaxhp * multiplier);
        currentmp = (int)(uimaxmp * multiplier);
        uimaxhp = (int)(uimaxhp * multiplier);
        uimaxmp = (int)(uimaxmp * multiplier);
    }
    //功法等技能，根据功法级别攻击几次
    public void forskillattack(int times)
    {
        // Repeats the ordinary attack, each time with its own dodge, block, crit and bleed rolls.
        // A times value of zero or less does nothing.
        for (int i = 0; i < times; i++)
        {
            attack();
        }

    }
    //功法等技能，根据功法级别攻击几次
    public void forskillspecalattack(int times, int number, string content)
    {
        // Repeats uncommonattack with a fixed base damage, and adds a skill phrase to each
        // message.
        for (int i = 0; i < times; i++)
        {
            uncommonattack(number, content);
        }
    }


    void uncommonattack(int number, string content)
    {
        // Skill damage: number gets the 85% to 114% variance, then a dodge check against the
        // player's basicLingdong. Unlike attack(), it reads Player's basic stats rather than
        // CharacterPanel totals, and it neither checks fear nor applies bleed. Example: 100 rolled
        // to 100, block ratio 0.25 and basicHuti 10 give 65, doubled to 130 on a crit.
        number = shanghaishiheng(number);
        if (judgementshanbi(uijingzhun, Player.Instance.basicLingdong))
        {
            clickmanager.Instance.talkfunction(characterget.Name + "根本摸不到你的身形！");
        }
        else
        {
            int tempshanghai = (int)(number * (1 - gedangxiaolv(uijingzhun, Player.Instance.basicGedang)) - Player.Instance.basicHuti);
            if (tempshanghai <= 0)
            {
                clickmanager.Instance.talkfunction(characterget.Name + "的修为太过低下，根本无法对你造成一点伤害，只被一股巨力反震回来,气息紊乱。");
            }
            else
            {
                if (judgementbaoji(uikuangbao))
                {
                    tempshanghai = tempshanghai * 2;
                }
                Player.Instance.SendMessage("beattack", tempshanghai);

                clickmanager.Instance.talkfunction(string.Format("{0}{2}对你造成了<color=red>{1}</color>伤害。", characterget.Name, tempshanghai, content), "green");
            }
        }
    }

    //绝技被动
    public void mustattack(int number, string content)
    {
        // Applies the given damage directly, with no variance, dodge, block, armour or crit roll.
        Player.Instance.SendMessage("beattack", number);
        clickmanager.Instance.talkfunction(string.Format("{0}{2}对你造成了<color=red>{1}</color>伤害。", characterget.Name, number, content), "green");
    }


    void attack()
    {
        // Checks dodge first, then the fear flag, then computes damage: varied qili times one
        // minus the block ratio, minus the panel's huti, truncated. Example: qili 50 rolled to 50,
        // ratio 0.3 and huti 5 give 30. A ratio above 1, or huti larger than the rest, makes the
        // result zero or less, and the player takes nothing.
        if (judgementshanbi(uijingzhun, CharacterPanel.Instance.TernalLingdong))
        {
            clickmanager.Instance.talkfunction(characterget.Name + "根本摸不到你的身形！");
        }
        else if (!iskongju)
        {
            int tempshanghai = (int)(shanghaishiheng(uiqili) * (1 - gedangxiaolv(uijingzhun, CharacterPanel.Instance.TernalGedang)) - CharacterPanel.Instance.TernalHuti);
            if (tempshanghai <= 0)
            {
                clickmanager.Instance.talkfunction(characterget.Name + "的修为太过低下，根本无法对你造成一点伤害，只被一股巨力反震回来,气息紊乱。");
            }
            else
            {
                if (judgementbaoji(uikuangbao))
                {
                    tempshanghai = tempshanghai * 2;
                }
                // SendMessage calls the method named beattack on the player's GameObject with the
                // damage value.
                Player.Instance.SendMessage("beattack", tempshanghai);

                clickmanager.Instance.talkfunction(string.Format("{0}{2}对你造成了<color=red>{1}</color>伤害。", characterget.Name, tempshanghai, judgementtype(characterget.Theaitype)));
            }

            //流血在攻击后
            if (idlelist.Find((a => { return a == "<流血>"; })) != null)
            {
                // Bleed takes 5% of max hp from current hp on each hit. Example: max hp 200 costs
                // 10.
                clickmanager.Instance.talkfunction(string.Format("{0}身上的伤口开始流血，受到{1}伤害。", characterget.Name, (int)(0.05f * uimaxhp)), "red");
                // Bleed runs on every swing that is not dodged or stopped by fear, whether or not
                // damage landed.
                currenthp -= (int)(0.05f * uimaxhp);
            }
        }
        else if (iskongju)
        {
            clickmanager.Instance.talkfunction(characterget.Name + "深深陷入恐惧之中，没有办法攻击。", "red");
        }
    }

    /// <summary>
    /// Subtracts with no clamp or armour, and the hp checks in FixedUpdate handle the result.
    /// Nothing in this class calls it directly.
    /// </summary>
    void beattack(int damage)
    {
        currenthp -= damage;
    }

    /// <summary>
    /// Returns true when the defender dodges. randomint / 10 is integer division, so factor is a
    /// whole number from 8 to 13. Example: with jingzhun 10 the threshold is 80 to 130, and
    /// lingdong 100 dodges only when factor is 8 or 9, a one-in-three chance. With jingzhun 0, any
    /// positive lingdong always dodges.
    /// </summary>
    public bool judgementshanbi(int jingzhun, int shanbiget)
    {
        int randomint = UnityEngine.Random.Range(80, 140);

        float factor = randomint / 10;

        if (shanbiget > (int)(jingzhun * factor))
        {
            return true;
        }
        return false;

    }



    /// <summary>
    /// A crit happens when a 1 to 100 roll is strictly below baoji. baoji 10 crits on 1 to 9, a 9%
    /// chance. A value of 1 or less never crits, and 101 or more always does.
    /// </summary>
    public bool judgementbaoji(int baoji)
    {
        int randomnumber = UnityEngine.Random.Range(1, 101);

        if (randomnumber < baoji)
        {
            return true;
        }
        return false;

    }

    /// <summary>
    /// Block ratio is gedang over gedang plus three times the attacker's jingzhun, plus a random
    /// 0.01 to 0.10. Example: gedang 30 and jingzhun 10 give 0.5 plus, say, 0.05, so 55% of the hit
    /// is absorbed. With gedang 0 and positive jingzhun, only the random part remains.
    /// </summary>
    public float gedangxiaolv(int jingzhun, int gedang)
    {
        float ratio = ((gedang * 1.0f) / (1.0f * (gedang + 3 * jingzhun)));

        int randomint = UnityEngine.Random.Range(1, 11);

        float random = randomint * 1.0f / 100;

        ratio += random;

        return ratio;
    }

    public int shanghaishiheng(int qili)
    {
        // Range(85, 115) yields 85 to 114, so qili 100 becomes 85 to 114 after truncation.
        int randomint = UnityEngine.Random.Range(85, 115);

        float factor = randomint * 1.0f / 100;
        return (int)(qili * factor);
    }

    public bool judgementisatsamemap(GameObject player, GameObject monster)
    {

        // Unity's object truth test fails for a destroyed or missing object. The parents are
        // compared by name, not by reference, so two parents with equal names count as one map.
        if (monster && player && player.transform.parent.gameObject.name == monster.transform.parent.gameObject.name)
        {
            return true;
        }

        return false;
    }

    private bool judgementisalive(float currenthp)
    {

        if (currenthp > 0)
        {
            return true;
        }

        return false;
    }

    private bool judgementcanattack(float index)
    {
        // An attack is ready once the timer reaches attackspeed and hp is above zero, so a dead
        // character never attacks even with a full timer.
        if (index >= attackspeed && judgementisalive(currenthp))
        {


            return true;
        }

        return false;
    }

    //尸体出现
    void Destroyandshowshiti(AI monster)
    {

        // Destroy with a delay only schedules removal, so the rest of this method still runs. The
        // corpse gets Monsteradd followed by the name, so only the name shows when no rarity was
        // rolled. It also gets chance, harvestchance, Level, the plain name and the AI record. The
        // action panel is cleared so no button points at the removed character.
        Destroy(this.gameObject, 0.000001f);

        GameObject shitionground = Instantiate(shiti);

        shitionground.GetComponent<Monstershiti>().CropseneedDo(Monsteradd + monster.Name, chance, harvestchance, Level, monster.Name, characterget);

        shitionground.transform.SetParent(GameObject.Find("场景物体模块").transform);

        shitionground.GetComponentInChildren<UnityEngine.UI.Text>().text = monster.Name + "的尸体";

        shitionground.transform.localPosition = Vector3.zero;

        foreach (Transform child in GameObject.Find("场景物体操作模块").transform)
        {

            Destroy(child.gameObject);
        }
    }

    //恢复状态
    void recoverlife()
    {
        // Each 2-second tick outside combat restores 20% of max hp and mp, capped at the max.
        // Example: max hp 100 and hp 45 go to 65, 85, then 100. Regeneration stops only when both
        // pools are full. While attacking or beattacked is set, the tick does nothing and
        // isrecovering stays on.
        if (!attacking && !beattacked)
        {
            //生命神速回复
            if (currenthp < uimaxhp)
            {
                currenthp += (int)(0.2f * uimaxhp);
                if (currenthp > uimaxhp)
                {
                    currenthp = uimaxhp;
                }
            }
            //灵力神速回复
            if (currentmp < uimaxmp)
            {
                currentmp += (int)(0.2f * uimaxmp);
                if (currentmp > uimaxmp)
                {
                    currentmp = uimaxmp;
                }
            }
            //没受伤时将战斗状态调回非战斗状态
            if (currenthp == uimaxhp && currentmp == uimaxmp)
            {
                isrecovering = false;
            }
        }
    }
    //判断境界
    public string returnjingjiebytype(AI.AItype aitype, AI aiget)
    {
        // Picks the tier table by AI type: beasts and peri each have their own, and the three npc
        // types share the people table. Any other type returns null.
        switch (aitype)
        {
            case AI.AItype.beastmonster:
                return getjingjieforbeast(aiget);
            case AI.AItype.npcmonster:
                return getjingjieforpeople(aiget);
            case AI.AItype.perimonster:
                return getjingjieforperi(aiget);
            case AI.AItype.npcfriend:
                return getjingjieforpeople(aiget);
            case AI.AItype.npcformission:
                return getjingjieforpeople(aiget);
            default:
                return null;
        }
    }

    public string getjingjieforbeast(AI aiget)
    {
        string tempstring = string.Empty;

        // Thejingjie 0 to 5 maps to a beast tier name; any other value leaves the empty string.
        switch (aiget.Thejingjie)
        {
            case 0:
                tempstring = "野兽";
                break;
            case 1:
                tempstring = "猛兽";
                break;
            case 2:
                tempstring = "妖兽";
                break;
            case 3:
                tempstring = "仙兽";
                break;
            case 4:
                tempstring = "灵兽";
                break;
            case 5:
                tempstring = "神兽";
                break;
        }

        return tempstring;
    }
    public string getjingjieforpeople(AI aiget)
    {
        string tempstring = string.Empty;

        // This table covers Thejingjie 0 to 9; any other value leaves the empty string.
        switch (aiget.Thejingjie)
        {
            case 0:
                tempstring = "凡人";
                break;
            case 1:
                tempstring = "炼体";
                break;
            case 2:
                tempstring = "炼气";
                break;
            case 3:
                tempstring = "筑基";
                break;
            case 4:
                tempstring = "金丹";
                break;
            case 5:
                tempstring = "元婴";
                break;
            case 6:
                tempstring = "化神";
                break;
            case 7:
                tempstring = "洞虚";
                break;
            case 8:
                tempstring = "渡劫";
                break;
            case 9:
                tempstring = "大成";
                break;
        }

        return tempstring;
    }
    public string getjingjieforperi(AI aiget)
    {
        string tempstring = string.Empty;
        // Peri tiers cover Thejingjie 0 to 5; any other value leaves the empty string.
        switch (aiget.Thejingjie)
        {
            case 0:
                tempstring = "小妖";
                break;
            case 1:
                tempstring = "妖精";
                break;
            case 2:
                tempstring = "妖灵";
                break;
            case 3:
                tempstring = "凶魔";
                break;
            case 4:
                tempstring = "妖王";
                break;
            case 5:
                tempstring = "妖神";
                break;
        }

        return tempstring;
    }

    void judgezhongdu()
    {
        // Poison ticks every 5 seconds of physics time for 5% of max hp, truncated, so max hp 300
        // loses 15 per tick. The timer resets when the tag is absent, so a new poison starts a
        // fresh 5 seconds. This damage can take hp to zero or below, but FixedUpdate's death
        // branch only acts while attacking is set.
        if (idlelist.Find((a => { return a == "<中毒>"; })) != null)
        {
            zhongdutime += Time.deltaTime;
            if (zhongdutime >= 5.0f)
            {
                currenthp -= (int)(0.05f * uimaxhp);
                clickmanager.Instance.talkfunction(string.Format("{0}体内的毒复发了，失去{1}气血！", characterget.Name, (int)(0.05f * uimaxhp)), "red");
                zhongdutime = 0;
            }
        }
        else
        {
            zhongdutime = 0;
        }
    }
}
