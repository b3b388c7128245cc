/*
 * Vendor stock slot that keeps Slot's storage and queries but replaces the press handling. A press
 * on a filled slot always puts the tooltip under the trading anchor, whichever panels are visible,
 * and adds a buy button only when the slot's parent is AllvenderSlot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VendorSlot : Slot {
    //购买按钮预制件
    public GameObject gmbutton;
    private GameObject tooltipppositionindeal;
    public void Start() {
        
        // The trading anchor is looked up once here and reused on every press.
        tooltipppositionindeal = GameObject.Find("tooltippositiondeal");
    }
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (this.transform.childCount > 0)
        {
            //点击生成提示框
            if (tooltipppositionindeal.transform.childCount > 0)
            {
                Destroy(tooltipppositionindeal.transform.GetChild(0).gameObject);
            }
            // As in Slot, every press on a filled slot overwrites Player.Instance.Itemget with
            // this item.
            Player.Instance.Itemget = this.transform.GetChild(0).gameObject;
            tooltipobj = Instantiate(tooltipprefab);
            tooltipobj.transform.SetParent(tooltipppositionindeal.transform);
            tooltipobj.transform.localPosition = Vector3.zero;
            string text = this.transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
            Debug.Log(text);
            //显示文本
            tooltipobj.GetComponent<tooltip>().showtext(text);
            // The buy button is built from the gmbutton prefab, not the inherited itembutton.
            // Slots under other parents show only the tooltip.
            if (this.transform.parent.name == "AllvenderSlot") {
                GameObject gmbuttoninstance = Instantiate(gmbutton);
                gmbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                gmbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                gmbuttoninstance.GetComponentInChildren<Text>().text = "购买";
                gmbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                    gmbuttoninstance.GetComponent<ItemButton>().gmfunction();
                });
            }
        }

    }
}
