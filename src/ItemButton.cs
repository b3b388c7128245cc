/*
 * Holds the click handlers behind the item and skill action buttons, each acting on the element
 * stored by getfunction (items) or getskillfuncton (skills), so one of these must run before the
 * matching handler. Update keeps finding the current tooltip by name, so most handlers can close
 * it after they act. Item handlers pass the element's Item to a singleton panel (Vendor,
 * CharacterPanel, linggenpanel, Forge, HechengPanel, DzForge, Chest, Plantpanel, Knapsack). Moves
 * into a container first try to merge into a slot holding the same id, then into an empty slot.
 * Skill handlers update Skillpanel and add or remove cast buttons under the 技能模块 object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemButton : MonoBehaviour
{

    /// <summary>
    /// The item element that every item handler reads; it must be set before any of them runs,
    /// since none checks it for null.
    /// </summary>
    public ItemUI getitem;

    /// <summary>
    /// Prefab copied for each learned skill; ygfunction expects a Text child and SkillCD and Button
    /// components on it.
    /// </summary>
    public GameObject buttonforskill;

    /// <summary>
    /// The skill element for the skill handlers; set through getskillfuncton.
    /// </summary>
    SkilitemUI getskill;
    GameObject tooltipobj;

    Player player;

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("Player").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        // Searched for again every frame so the reference follows whichever tooltip copy exists
        // now. It is null while no tooltip is open.
        tooltipobj = GameObject.Find("提示信息块(Clone)");
    }


    /// <summary>
    /// 得到选择的itemui组件
    /// </summary>
    /// <param name="item"></param>
    public void getfunction(ItemUI item)
    {
        getitem = item;
    }



    /// <summary>
    /// 得到选择的skillui组件
    /// </summary>
    /// <param name="skill"></param>
    public void getskillfuncton(SkilitemUI skill)
    {
        getskill = skill;
    }




    /// <summary>
    /// 出售物品
    /// </summary>
    public void mcfunction()
    {

        // SendMessage calls the method named SellItem by name on the Vendor's GameObject, with the
        // Item as argument. The stack's UI element and the tooltip are then removed.
        Vendor.Instance.SendMessage("SellItem", getitem.Item);
        Destroy(getitem.gameObject);
        Destroy(tooltipobj);
    }




    /// <summary>
    /// 购买物品
    /// </summary>
    public void gmfunction()
    {

        // Unlike selling, buying leaves the selected element and the tooltip in place.
        Vendor.Instance.SendMessage("BuyItem", getitem.Item);
    }


    /// <summary>
    /// 脱下物品函数
    /// </summary>
    public void txfunciton()
    {
        // Returns the item to CharacterPanel, then removes its element from the panel it was in.
        CharacterPanel.Instance.PutOff(getitem.Item);
        Destroy(getitem.gameObject);
        Destroy(tooltipobj);
    }




    /// <summary>
    /// 装备物品
    /// </summary>
    public void zbfunciton()
    {
        // An item that is neither Equipment nor linggen falls through both branches: nothing
        // happens and the tooltip stays open.
        if (getitem.Item is Equipment)
        {
            CharacterPanel.Instance.PutOn(getitem.Item);
            Destroy(getitem.gameObject);
            Destroy(tooltipobj);
        }
        else if (getitem.Item is linggen)
        {
            linggenpanel.Instance.PutOn(getitem.Item);
            Destroy(getitem.gameObject);
            Destroy(tooltipobj);
        }

    }

    /// <summary>
    /// 已悟技能
    /// </summary>
    public void ygfunction()
    {

        if (getskill.Item != null)
        {
            // Learning a skill also spawns a cast button under 技能模块; the name is copied into a
            // local so the listener keeps working after getskill's object is destroyed below. It
            // leaves its learned slot first, so a skill it displaces always finds a place there.
            getskill.transform.SetParent(null);
            Skillpanel.Instance.PutOn(getskill.Item);
            GameObject anniu = Instantiate(buttonforskill);
            anniu.transform.SetParent(GameObject.Find("技能模块").transform);
            anniu.transform.localPosition = Vector3.zero;
            anniu.GetComponentInChildren<Text>().text = getskill.Item.ZhaoshiName;
            anniu.GetComponent<SkillCD>().setcdtime(getskill.Item.CD);
            string name = getskill.Item.ZhaoshiName;
            anniu.GetComponent<Button>().onClick.AddListener(() => { Skillmanager.Instance.skillallforplayer(name); });
            // Unity runs Destroy at the end of the frame, so getskill.Item can still be read
            // below.
            Destroy(getskill.gameObject);
            Destroy(tooltipobj);
            // Both calls get the skill that was just learned; Skillpanel decides what each one
            // does with it.
            Skillpanel.Instance.setskillbuttonforxinfa(getskill.Item);
            Skillpanel.Instance.setskillbuttonforqinggong(getskill.Item);
        }
    }



    /// <summary>
    /// 遗忘技能
    /// </summary>
    public void sgfunction()
    {

        if (getskill.Item != null)
        {
            Skillpanel.Instance.PutOff(getskill.Item);

            // Cast buttons are matched by their label text, which ygfunction set to ZhaoshiName.
            // Every button with that label is removed.
            foreach (Transform t in GameObject.Find("技能模块").transform)
            {
                if (t.GetComponentInChildren<Text>().text == getskill.Item.ZhaoshiName)
                {
                    Destroy(t.gameObject);
                }
            }
            Destroy(getskill.gameObject);
            Destroy(tooltipobj);
            // This runs after the Destroy calls; the destruction is deferred, so getskill.Item is
            // still readable here.
            Skillpanel.Instance.recyclexinfa(getskill.Item);
        }
    }

    /// <summary>
    /// 丢弃物品
    /// </summary>
    public void dqfunction()
    {
        // The element is removed at the end of the frame, so the message below can still read the
        // item's Name.
        Destroy(getitem.gameObject);
        clickmanager.Instance.talkfunction("你丢弃了" + getitem.Item.Name + ".", "green");
        Destroy(tooltipobj);
    }




    /// <summary>
    /// 取消操作
    /// </summary>
    public void ywfunction()
    {

        // Removes only the skill element and the tooltip; no panel is told.
        Destroy(getskill.gameObject);
        Destroy(tooltipobj);
    }

    /// <summary>
    /// 选择功法
    /// </summary>
    public void xiulianfunction()
    {
        // Toggles training. From idle with shizhanglilian at 0 or above, the state goes to
        // xiulian; from xiulian it returns to idle. In any other state nothing happens. For
        // example: idle with shizhanglilian -1 stays idle. Both branches make the same setstudy
        // call.
        if (Player.Instance.shizhanglilian >= 0 && Player.Instance.state == Player.zhuantaiputong.idle)
        {
            Player.Instance.state = Player.zhuantaiputong.xiulian;
            getskill.setstudy();
            InventoryManager.Instance.tiptalk("你开始修炼功法。");
        }
        else if (Player.Instance.state == Player.zhuantaiputong.xiulian)
        {
            Player.Instance.state = Player.zhuantaiputong.idle;
            getskill.setstudy();
            InventoryManager.Instance.tiptalk("你停止修炼功法。");
        }

    }
    /// <summary>
    /// Hands the skill element to Operation only when it holds a skill, then announces the start.
    /// </summary>
    public void xiulian()
    {
        if (getskill.Item != null)
        {
            Operation.Instance.xiulian(getskill);
            InventoryManager.Instance.tiptalk("你开始修炼功法。");
        }
    }

    /// <summary>
    /// Only linggen items reach Operation.lianhua; any other item does nothing and shows no
    /// message.
    /// </summary>
    public void lianhua()
    {
        if (getitem.Item is linggen)
        {
            Operation.Instance.lianhua(getitem);
            InventoryManager.Instance.tiptalk("你开始炼化灵根。");
        }
    }
    /// <summary>
    /// Same linggen gate as lianhua, but routes to Operation.dantian.
    /// </summary>
    public void dantian()
    {
        if (getitem.Item is linggen)
        {
            Operation.Instance.dantian(getitem);
            InventoryManager.Instance.tiptalk("你开始修炼丹田。");
        }
    }

    /// <summary>
    /// Passes the skill element on without checking its Item and always shows the attempt message.
    /// </summary>
    public void tupofunction()
    {
        Operation.Instance.tuposkill(getskill);
        InventoryManager.Instance.tiptalk("你开始尝试突破瓶颈。");
    }

    /// <summary>
    /// 投入熔炼
    /// </summary>
    public void rulufuntion()
    {

        // Only herbs may enter the pill furnace; other items are ignored silently, unlike the
        // crafting and furnace actions, which tell the player.
        if (getitem.Item != null && getitem.Item is Material && ((Material)getitem.Item).Typeofmaterial == Material.MaterialType.herb)
        {
            // Merge path: adds this stack's Amount to the ItemUI under the matching slot's first
            // child, then drops this element. The slot's first child must be its ItemUI.
            Slot slot = Forge.Instance.FindSameIdSlotinforge(getitem.Item);
            if (slot != null)
            {
                slot.gameObject.transform.GetChild(0).GetComponent<ItemUI>().AddAmountTo(getitem.Amount);
                Destroy(getitem.gameObject);
                Destroy(tooltipobj);
            }
            else
            {
                Slot emptyslot = Forge.Instance.FindEmptySlotinforge();
                if (emptyslot != null)
                {
                    // Reparenting moves the same element into the slot. Scale is reset to one and
                    // position to zero so it sits centered in the slot, whatever its old parent's
                    // transform was.
                    getitem.gameObject.transform.SetParent(emptyslot.gameObject.transform);
                    getitem.gameObject.transform.localScale = Vector3.one;
                    getitem.gameObject.transform.localPosition = Vector3.zero;
                    Destroy(tooltipobj);
                }
                else
                {
                    // A full forge only logs a warning; the player sees no message and the item
                    // stays where it was.
                    Debug.LogWarning("没有空的物品槽");
                }
            }
        }
    }

    /// <summary>
    /// 投入合成
    /// </summary>
    public void ruhechengfuntion()
    {
        // Only materials whose Iswangzhen is 0 are accepted; everything else gets both the red
        // chat line and the tip.
        if (getitem.Item != null && getitem.Item is Material && ((Material)getitem.Item).Iswangzhen == 0)
        {
            Slot slot = HechengPanel.Instance.FindSameIdSlotinhecheng(getitem.Item);
            if (slot != null)
            {
                slot.gameObject.transform.GetChild(0).GetComponent<ItemUI>().AddAmountTo(getitem.Amount);
                Destroy(tooltipobj);
                Destroy(getitem.gameObject);
            }
            else
            {
                Slot emptyslot = HechengPanel.Instance.FindEmptySlotinhecheng();
                if (emptyslot != null)
                {
                    getitem.gameObject.transform.SetParent(emptyslot.gameObject.transform);
                    getitem.gameObject.transform.localScale = Vector3.one;
                    getitem.gameObject.transform.localPosition = Vector3.zero;
                    Destroy(tooltipobj);
                }
                else
                {
                    Debug.LogWarning("没有空的物品槽");
                    // This is the only full-container case in this file that also tells the
                    // player.
                    InventoryManager.Instance.tiptalk("合成台已经放满了。");
                }
            }
        }
        else
        {
            clickmanager.Instance.talkfunction("这个不能放入合成台。", "red");
            InventoryManager.Instance.tiptalk("这个没法放入合成台。");
        }
    }


    /// <summary>
    /// 放入熔炉
    /// </summary>
    public void ruronglufuntion()
    {

        // Ores only, the counterpart of the herb gate for the pill furnace.
        if (getitem.Item != null && getitem.Item is Material && ((Material)getitem.Item).Typeofmaterial == Material.MaterialType.ore)
        {
            Slot slot = DzForge.Instance.FindSameIdSlotinforge(getitem.Item);
            if (slot != null)
            {
                slot.gameObject.transform.GetChild(0).GetComponent<ItemUI>().AddAmountTo(getitem.Amount);
                Destroy(tooltipobj);
                Destroy(getitem.gameObject);
            }
            else
            {
                Slot emptyslot = DzForge.Instance.FindEmptySlotinforge();
                if (emptyslot != null)
                {
                    getitem.gameObject.transform.SetParent(emptyslot.gameObject.transform);
                    getitem.gameObject.transform.localScale = Vector3.one;
                    getitem.gameObject.transform.localPosition = Vector3.zero;
                    Destroy(tooltipobj);
                }
                else
                {
                    Debug.LogWarning("没有空的物品槽");
                }
            }
        }
        else
        {
            // The message goes to both the chat line and the tip, as in the crafting handler.
            clickmanager.Instance.talkfunction("这个不能放入熔炉。", "red");
            InventoryManager.Instance.tiptalk("这个不能放入熔炉。");
        }
    }


    /// <summary>
    /// 放回储物箱
    /// </summary>
    public void ruchucunfuntion()
    {
        // Any non-null item is accepted into the chest, using the same merge-then-empty-slot order
        // as the forge handlers.
        if (getitem.Item != null)
        {
            Slot slot = Chest.Instance.FindSameIdSlotinchest(getitem.Item);
            if (slot != null)
            {
                slot.gameObject.transform.GetChild(0).GetComponent<ItemUI>().AddAmountTo(getitem.Amount);
                Destroy(tooltipobj);
                Destroy(getitem.gameObject);
            }
            else
            {
                Slot emptyslot = Chest.Instance.FindEmptySlotinchest();
                if (emptyslot != null)
                {
                    getitem.gameObject.transform.SetParent(emptyslot.gameObject.transform);
                    getitem.gameObject.transform.localScale = Vector3.one;
                    getitem.gameObject.transform.localPosition = Vector3.zero;
                    Destroy(tooltipobj);
                }
                else
                {
                    Debug.LogWarning("没有空的物品槽");
                }
            }
        }
    }


    /// <summary>
    /// 种植函数
    /// </summary>
    public void plantfuntion()
    {
        // Each call plants one seed into the first empty plant slot. If no slot is free, nothing
        // happens and no message appears.
        if (getitem.Item is Seed)
        {
            Slot slot = Plantpanel.Instance.FindEmptySlotinplant();
            if (slot != null)
            {

                // A single seed moves its own element into the slot. For a larger stack, for
                // example 4, the stack drops to 3 and StoreItem puts a new element for the same
                // item into the slot. That branch leaves the tooltip open. An Amount of 0 or less
                // matches neither branch.
                if (getitem.Amount == 1)
                {
                    getitem.gameObject.transform.SetParent(slot.gameObject.transform);
                    getitem.gameObject.transform.localScale = Vector3.one;
                    getitem.gameObject.transform.localPosition = Vector3.zero;
                    getitem.Setitemplant();
                    Destroy(tooltipobj);
                }
                else if (getitem.Amount > 1)
                {

                    getitem.ReduceAmountfixed(1);
                    slot.StoreItem(getitem.Item);
                    // The new element is the slot's first child, which is then marked as planted.
                    slot.transform.GetChild(0).GetComponent<ItemUI>().Setitemplant();
                }

            }
        }
        else
        {
            InventoryManager.Instance.tiptalk("这个没法种植。");
        }
    }

    /// <summary>
    /// 取回函数
    /// </summary>
    public void quhuifunction()
    {
        if (getitem.Item != null)
        {
            // Returns an item to the knapsack, stacking onto a slot with the same id when there is
            // one.
            Slot slot = Knapsack.Instance.FindSameIdSlot(getitem.Item);
            if (slot != null)
            {
                slot.gameObject.transform.GetChild(0).GetComponent<ItemUI>().AddAmountTo(getitem.Amount);
                Destroy(tooltipobj);
                Destroy(getitem.gameObject);
            }
            else
            {
                Slot emptyslot = Knapsack.Instance.FindEmptySlot();
                if (emptyslot != null)
                {
                    getitem.gameObject.transform.SetParent(emptyslot.gameObject.transform);
                    getitem.gameObject.transform.localScale = Vector3.one;
                    getitem.gameObject.transform.localPosition = Vector3.zero;
                    Destroy(tooltipobj);
                }
                else
                {
                    // When the knapsack is full, the element stays in its current container.
                    Debug.LogWarning("没有空的物品槽");
                }
            }
        }
    }

}
