/*
 * A slot that accepts items by their linggen kind and shows a tooltip with actions when its item
 * is clicked. Start finds the scene object named tooltippositionlinggen, which OnPointerDown uses
 * as the parent for the tooltip after destroying the previous one. The tooltip always gets a
 * removal button, plus a second button whose label and handler depend on whether the item's
 * Leixing is Qi. IsRightItem accepts only linggen items whose Leixing equals the inspector-set
 * linggentype.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Skill;
//灵根栏slot
public class LingenSlot : Slot
{
   
    /// <summary>
    /// The kind this slot accepts, compared in IsRightItem.
    /// </summary>
    public linggen.linggenleixing linggentype;
    /// <summary>
    /// The button prefab instantiated for every action button in the tooltip.
    /// </summary>
    public GameObject txbutton;
    GameObject tooltipppositioninlinggen;
  

    void Start()
    {
        //找到tooltip加载的位置
        tooltipppositioninlinggen = GameObject.Find("tooltippositionlinggen");
    }
  
    /// <summary>
    /// Acts only when the slot has a child. Child 0 must carry an ItemUI whose Item is a linggen,
    /// because of the cast further down.
    /// </summary>
    public override void OnPointerDown(PointerEventData eventData)
    {
        //数量不为假
        if (transform.childCount > 0)
        {
            //如果tooltip父位置已经生成了
            if (tooltipppositioninlinggen.transform.childCount > 0)
            {

                //删除上一个生成物体
                Destroy(tooltipppositioninlinggen.transform.GetChild(0).gameObject);

            }
            //设置全局goitem，这样在装备在槽位后c变为正确数值
            Player.Instance.Itemget = transform.GetChild(0).gameObject;

            //生成tooltip预制东西直接
            tooltipobj = Instantiate(tooltipprefab);
            //放到指定子物体下面
            tooltipobj.transform.SetParent(tooltipppositioninlinggen.transform);
           
            //设置位置
            tooltipobj.transform.localPosition = Vector3.zero;
            //获取物品物体对应的道具数据
            string toolTipText = this.transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
            Debug.Log(toolTipText);
            //tooltip 显示物品的 信息
            tooltipobj.GetComponent<tooltip>().showtext(toolTipText);

            GameObject txbuttoninstance =Instantiate(txbutton);
       
            // Buttons are parented to the tooltip's second child, so the tooltip prefab needs at
            // least two children.
            txbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
           
            //将被点击物品传入button脚本
            txbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
            //修改按钮字样
            txbuttoninstance.GetComponentInChildren<Text>().text = "摘除";
            // The delegate captures this particular button instance, so each button calls its own
            // ItemButton.
            txbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate () {
                txbuttoninstance.GetComponent<ItemButton>().txfunciton();

            });
           

            // Qi-kind items get a button that calls dantian, and every other kind gets one that
            // calls lianhua. Both buttons come from the same prefab as the removal button.
            if ( ((linggen)this.transform.GetChild(0).GetComponent<ItemUI>().Item).Leixing ==linggen.linggenleixing.Qi)
            {
              
                GameObject lhbuttoninstance = Instantiate(txbutton);
     
                lhbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
            
                lhbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                lhbuttoninstance.GetComponentInChildren<Text>().text = "凝练";
                lhbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate () {
                    lhbuttoninstance.GetComponent<ItemButton>().dantian();

                });
                
            }
            else
            {
                GameObject lhbuttoninstance = Instantiate(txbutton);
               
                lhbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
               
                lhbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                lhbuttoninstance.GetComponentInChildren<Text>().text = "炼化";
                lhbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate () {
                    lhbuttoninstance.GetComponent<ItemButton>().lianhua();

                });

            }





        }

    }
    /// <summary>
    /// A null item returns false, because the is check fails before the cast runs.
    /// </summary>
    public bool IsRightItem(Item item)
    {
        
      
          
            if (item is linggen&&((linggen)item).Leixing == linggentype)
            {
          
                return true;
            }
      

        return false;
    }

}
