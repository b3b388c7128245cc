/*
 * A field slot that grows a seed into a material over time and offers actions for what it holds.
 * Update calls plant every frame. While child 0 is a Seed, planttime accumulates Time.deltaTime,
 * and when it reaches the seed's Planttime the seed object is destroyed and StorePlant creates an
 * item from InventoryManager.GetMaterialById(AchievementID). OnPointerDown opens a tooltip under
 * the object named tooltippositionltian, replacing any previous one, and inside the lintianmodel
 * parent adds a button chosen by item type.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//种植栏位，种植搜集的界面UI
public class Plantslot : Slot
{
    GameObject tooltipppositioninplant;
    private Item.ItemType type = Item.ItemType.Seed;

    void Start()
    {
        //找到tooltip加载的位置
        tooltipppositioninplant = GameObject.Find("tooltippositionltian");
        
    }
    /// <summary>
    /// Seconds accumulated for the current seed. It is kept per slot across frames and reset
    /// whenever the slot is empty or holds a non-seed.
    /// </summary>
    private float planttime;
    public  void Update()
    {
        plant();
    }
    //生成新道具
    public void StorePlant(Item item)
    {
        // Creates the item object under this slot at its origin. SetItem gives it an amount of 1
        // by default.
        GameObject goitem = Instantiate(itemPrefab);
        goitem.transform.SetParent(this.transform);
        goitem.transform.localPosition = Vector3.zero;
        goitem.GetComponent<ItemUI>().SetItem(item);
    }
    /// <summary>
    ///种子会成熟变为药材
    /// </summary>
    public void plant()
    {
        // childCount is checked first, so GetChild(0) is reached only when a child exists.
        if (this.transform.childCount > 0 && this.transform.GetChild(0).GetComponent<ItemUI>().Item.Type == Item.ItemType.Seed)
        {
            planttime += Time.deltaTime;
            
            // For example, with a Planttime of 10 at 60 frames per second, about 600 frames pass
            // before the swap.
            if (planttime >= ((Seed)(this.transform.GetChild(0).GetComponent<ItemUI>().Item)).Planttime)
            {
                // Reset before the swap so the next seed placed here starts from zero.
                planttime = 0;
                int id= ((Seed)(this.transform.GetChild(0).GetComponent<ItemUI>().Item)).AchievementID;
                // Destroy takes effect at the end of the frame, so the new material is briefly a
                // second child and becomes child 0 on the next frame.
                Destroy(transform.GetChild(0).gameObject);
                StorePlant(InventoryManager.Instance.GetMaterialById(id));
                id= -1;
            }
        }
        else
        {
            planttime = 0;
        }
       
    }
    /// <summary>
    /// 对种子进行操作
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnPointerDown(PointerEventData eventData)
    {
        //数量不为假
        if (transform.childCount > 0)
        {
            //如果tooltip父位置已经生成了
            if (tooltipppositioninplant.transform.childCount > 0)
            {

                //删除上一个生成物体
                Destroy(tooltipppositioninplant.transform.GetChild(0).gameObject);

            }
            //设置全局goitem，这样在装备在槽位后c变为正确数值
            Player.Instance.Itemget = transform.GetChild(0).gameObject;

            //生成tooltip预制东西直接
            tooltipobj = Instantiate(tooltipprefab);
            //放到指定子物体下面
            tooltipobj.transform.SetParent(tooltipppositioninplant.transform);
            //设置位置
            tooltipobj.transform.localPosition = Vector3.zero;
            //获取物品物体对应的道具数据
            string toolTipText = transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
            //tooltip 显示物品的 信息
            tooltipobj.GetComponent<tooltip>().showtext(toolTipText);

            // Action buttons appear only when the slot's parent is named lintianmodel. Anywhere
            // else the tooltip shows text only.
            if (this.transform.parent.name == "lintianmodel")
            {

                // A seed gets a button that calls dqfunction. Anything else, such as a grown
                // material, gets one that calls quhuifunction.
                if (transform.GetChild(0).GetComponent<ItemUI>().Item.Type == Item.ItemType.Seed)
                {
                    //种子的可以拔除
                    GameObject txbuttoninstance = Instantiate(itembutton);

                    txbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);

                    txbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                    txbuttoninstance.GetComponentInChildren<Text>().text = "拔除";
                    txbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate ()
                    {
                        txbuttoninstance.GetComponent<ItemButton>().dqfunction();

                    });
                }
                else
                {//药材可以收获
                    GameObject txbuttoninstance = Instantiate(itembutton);

                    txbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);

                    txbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                    txbuttoninstance.GetComponentInChildren<Text>().text = "收获";
                    txbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate ()
                    {
                        txbuttoninstance.GetComponent<ItemButton>().quhuifunction();

                    });
                }

            }
        }
    }

}
