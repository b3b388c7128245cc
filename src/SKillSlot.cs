/*
 * A slot that holds one skill object and opens a tooltip of skill actions when clicked.
 * Storeskillitem instantiates skillprefab under the slot only while the slot is empty and passes
 * the Skill to SkilitemUI.SetItem. OnPointerDown places the tooltip under the object named
 * tooltippositionskill, replacing the previous one, and picks buttons by the parent's name. A
 * skilllist parent gets two buttons; an allskill parent gets two, plus a third while the skill's
 * isatpingjing is true. IsRightItem matches the skill's type to Skillslottype.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SKillSlot : Slot
{
    /// <summary>
    /// The skill type this slot accepts in IsRightItem.
    /// </summary>
    public Skill.SkillType Skillslottype;
    public GameObject skillprefab;
    public GameObject txbutton;
    GameObject tooltipppositioninskill;

    // Start is called before the first frame update
    void Start()
    {
        //找到tooltip加载的位置
        tooltipppositioninskill = GameObject.Find("tooltippositionskill");
    }
    public void Storeskillitem(Item item)
    {
        
        // A call on a filled slot does nothing, so this method never adds a second skill object.
        if (this.transform.childCount == 0)
        {
            
            GameObject goitem = Instantiate(skillprefab);
            goitem.transform.SetParent(this.transform);
            // Placed at a fixed local offset rather than at the slot origin used by the other
            // slots.
            goitem.transform.localPosition = new Vector3(-308, 0, 0);
            // The cast requires item to be a Skill at runtime, and any other Item type throws.
            goitem.GetComponent<SkilitemUI>().SetItem((Skill)item);
        }
     }
    public override void OnPointerDown(PointerEventData eventData)
    {
        //数量不为假
        if (transform.childCount > 0)
        {
            //如果tooltip父位置已经生成了
            if (tooltipppositioninskill.transform.childCount > 0)
            {

                //删除上一个生成物体
                Destroy(tooltipppositioninskill.transform.GetChild(0).gameObject);

            }
            //设置全局goitem，这样在装备在槽位后c变为正确数值
            Player.Instance.Itemget = transform.GetChild(0).gameObject;

            //生成tooltip预制东西直接
            tooltipobj = Instantiate(tooltipprefab);
            //放到指定子物体下面
            tooltipobj.transform.SetParent(tooltipppositioninskill.transform);
            //设置位置
            tooltipobj.transform.localPosition = Vector3.zero;
            //获取物品物体对应的道具数据
            string toolTipText = this.transform.GetChild(0).GetComponent<SkilitemUI>().Item.GetToolTipText();
            //tooltip 显示物品的 信息
            tooltipobj.GetComponent<tooltip>().showtext(toolTipText);

            // The parent's name selects the button set. Any other parent gets a tooltip with no
            // buttons.
            if (this.transform.parent.name == "skilllist")
            {

                GameObject txbuttoninstance = Instantiate(txbutton);

                txbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);

                // getskillfuncton hands the clicked SkilitemUI to the button before its listener
                // is wired.
                txbuttoninstance.GetComponent<ItemButton>().getskillfuncton(this.transform.GetChild(0).GetComponent<SkilitemUI>());
                txbuttoninstance.GetComponentInChildren<Text>().text = "运功";
                txbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    txbuttoninstance.GetComponent<ItemButton>().ygfunction();

                });

                // The second skilllist button calls ywfunction.
                GameObject ywbuttoninstance = Instantiate(txbutton);

                ywbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);

                ywbuttoninstance.GetComponent<ItemButton>().getskillfuncton(this.transform.GetChild(0).GetComponent<SkilitemUI>());
                ywbuttoninstance.GetComponentInChildren<Text>().text = "遗忘";
                ywbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    ywbuttoninstance.GetComponent<ItemButton>().ywfunction();

                });
            }
            else if (this.transform.parent.name == "allskill")
            {
             

                // An allskill parent always gets buttons that call sgfunction and xiulian.
                GameObject sgbuttoninstance = Instantiate(txbutton);

                sgbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);

                sgbuttoninstance.GetComponent<ItemButton>().getskillfuncton(this.transform.GetChild(0).GetComponent<SkilitemUI>());
                sgbuttoninstance.GetComponentInChildren<Text>().text = "收功";
                sgbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    sgbuttoninstance.GetComponent<ItemButton>().sgfunction();

                });

                GameObject xlbuttoninstance = Instantiate(txbutton);

                xlbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);

                xlbuttoninstance.GetComponent<ItemButton>().getskillfuncton(this.transform.GetChild(0).GetComponent<SkilitemUI>());
                xlbuttoninstance.GetComponentInChildren<Text>().text = "修炼";
                xlbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    xlbuttoninstance.GetComponent<ItemButton>().xiulian();

                });

                // Read when the tooltip opens, so later changes to the flag show only on the next
                // click.
                if (this.transform.GetChild(0).GetComponent<SkilitemUI>().Item.isatpingjing)
                {


                    GameObject tpbuttoninstance = Instantiate(txbutton);

                    tpbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);

                    tpbuttoninstance.GetComponent<ItemButton>().getskillfuncton(this.transform.GetChild(0).GetComponent<SkilitemUI>());
                    tpbuttoninstance.GetComponentInChildren<Text>().text = "突破";
                    tpbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate ()
                    {
                        tpbuttoninstance.GetComponent<ItemButton>().tupofunction();

                    });


                }




            }
        }

    }
    /// <summary>
    /// Null returns false; otherwise the result is true only on an exact Theskilltype match.
    /// </summary>
    public bool IsRightItem(Skill skill)
    {
        if (skill != null)
        {

            if (skill.Theskilltype == Skillslottype)
            {

                return true;
            }
        }

        return false;
    }

}
