using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Vendor stock slot. It replaces the base click handling entirely, so none of the panel checks
/// apply.
/// </summary>
public class VendorSlot : Slot {
    //购买按钮预制件
    public GameObject gmbutton;
    /// <summary>
    /// Tooltips go to the deal anchor, which is also where old tooltips are cleared from.
    /// </summary>
    private GameObject tooltippposition4;
    /// <summary>
    /// This public Start hides the base class's private Start, so the base tooltippposition field
    /// is never assigned on this component.
    /// </summary>
    public void Start() {
        
        tooltippposition4 = GameObject.Find("tooltippositiondeal");
    }
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (this.transform.childCount > 0)
        {
            //点击生成提示框
            if (tooltippposition4.transform.childCount > 0)
            {
                Destroy(tooltippposition4.transform.GetChild(0).gameObject);
            }
            Player.Instance.Itemget = this.transform.GetChild(0).gameObject;
            tooltipobj = Instantiate(tooltipprefab);
            tooltipobj.transform.SetParent(tooltippposition4.transform);
            tooltipobj.transform.localPosition = Vector3.zero;
            string text = this.transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
            Debug.Log(text);
            //显示文本
            tooltipobj.GetComponent<tooltip>().showtext(text);
            // "Buy" appears only for slots under "AllvenderSlot"; other parents show the tooltip
            // with no actions.
            if (this.transform.parent.name == "AllvenderSlot") {
                GameObject mcbuttoninstance = Instantiate(gmbutton);
                mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                mcbuttoninstance.GetComponentInChildren<Text>().text = "购买";
                mcbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                    mcbuttoninstance.GetComponent<ItemButton>().gmfunction();
                });
            }
        }

    }
}
