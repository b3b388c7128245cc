/*
 * Runs one inventory slot that holds at most one item object, stacked through an amount on its
 * ItemUI. StoreItem creates that child from the prefab or raises its amount, and the query methods
 * read the child at index 0. A pointer press checks the UI panels in a fixed order and acts for
 * the first one whose CanvasGroup alpha is 1. It destroys the previous tooltip under that panel's
 * anchor, stores the pressed item object in Player.Instance.Itemget, shows a new tooltip and adds
 * action buttons chosen by the panel, the item type and the name of the slot's parent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
//装备栏的单个槽，类，可以操作这个槽
public class Slot : MonoBehaviour, IPointerDownHandler {
    /// <summary>
    /// Prefab that carries an ItemUI. StoreItem instantiates it as the slot's only child.
    /// </summary>
    [SerializeField]
    public GameObject itemPrefab;
    //提示框物体
    public GameObject tooltipobj;
    //提示框预制件
    public GameObject tooltipprefab;
    /// <summary>
    /// Only the bag branch of OnPointerDown uses this cached reference. Every other branch looks up
    /// its own anchor by name on each press.
    /// </summary>
    private GameObject tooltippposition;
    /// <summary>
    /// Prefab for every action button in this class. Each copy gets a label, the target ItemUI and
    /// a click listener.
    /// </summary>
    public GameObject itembutton;
    //储存物品,生成物品ui
    public void StoreItem(Item item) {
        // An empty slot gets a new child with amount 1, and a filled slot has its amount raised by
        // 1. Capacity is not checked here; IsFilled is the separate test for that.
        if (this.transform.childCount == 0) {
            GameObject itemObject = Instantiate(itemPrefab);
            //设置物品栏物体为这个槽的子物体
            itemObject.transform.SetParent(this.transform);
            //确保位置一致
            itemObject.transform.localPosition = Vector3.zero;
            //物品数量设为1
            itemObject.GetComponent<ItemUI>().SetItem(item, 1);
        }
        else {
            //子物体物品数量加1
            this.transform.GetChild(0).GetComponent<ItemUI>().AddAmount(1);
        }
    }
   /// <summary>
   /// The bag tooltip anchor is cached once here; each other panel branch clears the old tooltip
   /// from the anchor it puts its own under.
   /// </summary>
   private void Start() {
        tooltippposition = GameObject.Find("tooltippositionbag");
    }
    //返回槽内物品种类
    public Item.ItemType GetItemType() {
        // GetItemType, GetItemId and IsFilled all read child 0, so they need an item in the slot.
        // Transform.GetChild fails on an empty slot.
        return this.transform.GetChild(0).GetComponent<ItemUI>().Item.Type;
    }
    //返回物品ID
    public int GetItemId() {
        return this.transform.GetChild(0).GetComponent<ItemUI>().Item.ID;
    }
    //查询这个槽的物品是否已满
    public bool IsFilled() {
	ItemUI childrenItemUI = this.transform.GetChild(0).GetComponent<ItemUI>();
        // The slot is full once the stack reaches the item's Capacity. For example, with Capacity
        // 5, Amount 5 returns true and Amount 4 returns false.
        if (childrenItemUI.Amount >= childrenItemUI.Item.Capacity) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Virtual so VendorSlot can replace the whole handler. The panel checks form an else-if chain,
    /// so when several panels are visible only the first match runs, and if none has alpha 1 the
    /// press does nothing. GameObject.Find returns only active objects, so every panel named before
    /// the matching one must be active in the scene.
    /// </summary>
    public virtual void OnPointerDown(PointerEventData eventData) {
        // The bag branch also requires the slot's parent to be Allbagpart. A slot elsewhere falls
        // through to the later panel checks even while the bag is open.
        if (GameObject.Find("BagPanel").GetComponent<CanvasGroup>().alpha == 1 && this.transform.parent.name == "Allbagpart") {
            // A press on an empty slot does nothing and leaves any tooltip already shown in place.
            // The same holds in every branch.
            if (this.transform.childCount > 0) {
                //点击生成提示框
                if (tooltippposition.transform.childCount > 0) {
                    // Destroy takes effect at the end of the frame, so the old tooltip still sits
                    // beside the new one until then.
                    Destroy(tooltippposition.transform.GetChild(0).gameObject);
                }
                // Itemget on the Player singleton is overwritten with the pressed item's object by
                // every press that shows a tooltip, in every branch.
                Player.Instance.Itemget = this.transform.GetChild(0).gameObject;
                tooltipobj = Instantiate(tooltipprefab);
                tooltipobj.transform.SetParent(GameObject.Find("tooltippositionbag").transform);
                tooltipobj.transform.localPosition = Vector3.zero;
                string text = this.transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
                //显示文本
                tooltipobj.GetComponent<tooltip>().showtext(text);
                // Action buttons go under the tooltip's child at index 1, so the tooltip prefab
                // needs at least two children.
                GameObject dqbuttoninstance = Instantiate(itembutton);
                dqbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                // getfunction hands the button the ItemUI as it is now. The discard and equip
                // listeners act through that button.
                dqbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                dqbuttoninstance.GetComponentInChildren<Text>().text = "丢弃";
                // Discard is added for every item type in the bag. The type checks below add one
                // more action, or two for consumables.
                dqbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                    dqbuttoninstance.GetComponent<ItemButton>().dqfunction();
                });
                //装备类型物品走这边
                if (this.transform.GetChild(0).GetComponent<ItemUI>().Item.Type == Item.ItemType.Equipment) {
                    GameObject zbbuttoninstance = Instantiate(itembutton);
                    zbbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                    zbbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                    zbbuttoninstance.GetComponentInChildren<Text>().text = "装备";
                    zbbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                        zbbuttoninstance.GetComponent<ItemButton>().zbfunciton();
                    });
                }
                else if (this.transform.GetChild(0).GetComponent<ItemUI>().Item.Type == Item.ItemType.Consumable) {
                    GameObject uzbuttoninstance = Instantiate(itembutton);
                    uzbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                    uzbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                    uzbuttoninstance.GetComponentInChildren<Text>().text = "使用";
                    // The use and quick-bar listeners capture this slot and read child 0 when
                    // clicked, not the ItemUI passed to getfunction, so they act on whatever item
                    // the slot holds at click time.
                    uzbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                        Itemmanager.Instance.returnitemeffect(this.transform.GetChild(0).GetComponent<ItemUI>());
                    });
                    GameObject kjbuttoninstance = Instantiate(itembutton);
                    kjbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                    kjbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                    kjbuttoninstance.GetComponentInChildren<Text>().text = "快捷";
                    kjbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                        Itemmanager.Instance.setkuaijie(this.transform.GetChild(0).GetComponent<ItemUI>(), 10);
                    });
                }
                else if (this.transform.GetChild(0).GetComponent<ItemUI>().Item.Type == Item.ItemType.Book) {
                    GameObject lwbuttoninstance = Instantiate(itembutton);
                    lwbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                    lwbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                    lwbuttoninstance.GetComponentInChildren<Text>().text = "领悟";
                    // Like the consumable buttons, the comprehend and absorb listeners below
                    // re-read child 0 when clicked.
                    lwbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                        Itemmanager.Instance.returnbookeffect(this.transform.GetChild(0).GetComponent<ItemUI>());
                    });
                }
                else if (this.transform.GetChild(0).GetComponent<ItemUI>().Item.Type == Item.ItemType.LinggenEquipment) {
                    GameObject xsbuttoninstance = Instantiate(itembutton);
                    xsbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                    xsbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                    xsbuttoninstance.GetComponentInChildren<Text>().text = "吸收";
                    xsbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                        Operation.Instance.xishou(this.transform.GetChild(0).GetComponent<ItemUI>());
                    });
                }
            }
        }
        else if (GameObject.Find("DealPanel").GetComponent<CanvasGroup>().alpha == 1) {
            if (this.transform.childCount > 0) {
                //点击生成提示框
                if (GameObject.Find("tooltippositiondeal").transform.childCount > 0) {
                    Destroy(GameObject.Find("tooltippositiondeal").transform.GetChild(0).gameObject);
                }
                Player.Instance.Itemget = this.transform.GetChild(0).gameObject;
                tooltipobj = Instantiate(tooltipprefab);
                tooltipobj.transform.SetParent(GameObject.Find("tooltippositiondeal").transform);
                tooltipobj.transform.localPosition = Vector3.zero;
                string text = this.transform.GetChild(0).GetComponent<ItemUI>().Item.GetToolTipText();
                Debug.Log(text);
                //显示文本
                tooltipobj.GetComponent<tooltip>().showtext(text);
                if (this.transform.parent.name == "Allbagpart") {
                    GameObject mcbuttoninstance = Instantiate(itembutton);
                    mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                    mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                    mcbuttoninstance.GetComponentInChildren<Text>().text = "卖出";
                    mcbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                        mcbuttoninstance.GetComponent<ItemButton>().mcfunction();
                    });
                }
            }
        }
        else if (GameObject.Find("LdanPanel").GetComponent<CanvasGroup>().alpha == 1) {
            if (this.transform.childCount > 0) {
                //点击生成提示框
                if (GameObject.Find("tooltippositionldan").transform.childCount > 0) {
                    Destroy(GameObject.Find("tooltippositionldan").transform.GetChild(0).gameObject);
                }
                Player.Instance.Itemget = this.transform.GetChild(0).gameObject;
                tooltipobj = Instantiate(tooltipprefab);
                tooltipobj.transform.SetParent(GameObject.Find("tooltippositionldan").transform);
                tooltipobj.transform.localPosition = Vector3.zero;
                string text = this.transform.GetChild( 0 ).GetComponent<ItemUI>().Item.GetToolTipText();
                Debug.Log(text);
                //显示文本
                tooltipobj.GetComponent<tooltip>().showtext(text);
                if (this.transform.parent.name == "Allbagpart") {
                    GameObject mcbuttoninstance = Instantiate(itembutton);
                    mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                    mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                    mcbuttoninstance.GetComponentInChildren<Text>().text = "入炉";
                    mcbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                        mcbuttoninstance.GetComponent<ItemButton>().rulufuntion();
                    });
                }
                else if (this.transform.parent.name == "liandanmodel") {
                    GameObject mcbuttoninstance = Instantiate(itembutton);
                    mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                    mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                    mcbuttoninstance.GetComponentInChildren<Text>().text = "取回";
                    mcbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                        mcbuttoninstance.GetComponent<ItemButton>().quhuifunction();
                    });
                }

            }
        }
        else if (GameObject.Find( "DzaoPanel" ).GetComponent<CanvasGroup>().alpha == 1) {
            if (this.transform.childCount > 0) {
                //点击生成提示框
                if (GameObject.Find("tooltippositiondzao").transform.childCount > 0) {
                    Destroy(GameObject.Find("tooltippositiondzao").transform.GetChild(0).gameObject);
                }
                Player.Instance.Itemget = this.transform.GetChild(0).gameObject;
                tooltipobj = Instantiate(tooltipprefab);
                tooltipobj.transform.SetParent(GameObject.Find("tooltippositiondzao").transform);
                tooltipobj.transform.localPosition = Vector3.zero;
                string text = this.transform.GetChild( 0 ).GetComponent<ItemUI>().Item.GetToolTipText();
                Debug.Log(text);
                //显示文本
                tooltipobj.GetComponent<tooltip>().showtext(text);
                if (this.transform.parent.name == "Allbagpart") {
                    GameObject mcbuttoninstance = Instantiate(itembutton);
                    mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                    mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                    mcbuttoninstance.GetComponentInChildren<Text>().text = "熔炼";
                    mcbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                        mcbuttoninstance.GetComponent<ItemButton>().ruronglufuntion();
                    });
                }
                else if (this.transform.parent.name == "duanzaomodel") {
                    GameObject mcbuttoninstance = Instantiate(itembutton);
                    mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                    mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                    mcbuttoninstance.GetComponentInChildren<Text>().text = "取回";
                    mcbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                        mcbuttoninstance.GetComponent<ItemButton>().quhuifunction();
                    });
                }

            }
        }
        else if (GameObject.Find( "ChestPanel" ).GetComponent<CanvasGroup>().alpha == 1) {
            if (this.transform.childCount > 0) {
                //点击生成提示框
                if (GameObject.Find("tooltippositionchuwu").transform.childCount > 0) {
                    Destroy(GameObject.Find("tooltippositionchuwu").transform.GetChild(0).gameObject);
                }
                Player.Instance.Itemget = this.transform.GetChild(0).gameObject;
                tooltipobj = Instantiate(tooltipprefab);
                tooltipobj.transform.SetParent(GameObject.Find("tooltippositionchuwu").transform);
                tooltipobj.transform.localPosition = Vector3.zero;
                string text = this.transform.GetChild( 0 ).GetComponent<ItemUI>().Item.GetToolTipText();
                Debug.Log(text);
                //显示文本
                tooltipobj.GetComponent<tooltip>().showtext(text);
                if (this.transform.parent.name == "Allbagpart") {
                    GameObject mcbuttoninstance = Instantiate(itembutton);
                    mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                    mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                    mcbuttoninstance.GetComponentInChildren<Text>().text = "储存";
                    mcbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                        mcbuttoninstance.GetComponent<ItemButton>().ruchucunfuntion();
                    });
                }
                else if (this.transform.parent.name == "chestmodel") {
                    GameObject mcbuttoninstance = Instantiate(itembutton);
                    mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                    mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                    mcbuttoninstance.GetComponentInChildren<Text>().text = "取回";
                    mcbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                        mcbuttoninstance.GetComponent<ItemButton>().quhuifunction();
                    });
                }

            }
        }
        else if (GameObject.Find( "Hechengpanel" ).GetComponent<CanvasGroup>().alpha == 1) {
            if (this.transform.childCount > 0) {
                //点击生成提示框
                if (GameObject.Find("tooltippositionhecheng").transform.childCount > 0) {
                    Destroy(GameObject.Find("tooltippositionhecheng").transform.GetChild(0).gameObject);
                }
                Player.Instance.Itemget = this.transform.GetChild(0).gameObject;
                tooltipobj = Instantiate(tooltipprefab);
                tooltipobj.transform.SetParent(GameObject.Find("tooltippositionhecheng").transform);
                tooltipobj.transform.localPosition = Vector3.zero;
                string text = this.transform.GetChild( 0 ).GetComponent<ItemUI>().Item.GetToolTipText();
                Debug.Log(text);
                //显示文本
                tooltipobj.GetComponent<tooltip>().showtext(text);
                if (this.transform.parent.name == "Allbagpart") {
                    GameObject mcbuttoninstance = Instantiate(itembutton);
                    mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                    mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                    mcbuttoninstance.GetComponentInChildren<Text>().text = "放入";
                    mcbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                        mcbuttoninstance.GetComponent<ItemButton>().ruhechengfuntion();
                    });
                }
                else if (this.transform.parent.name == "hechengmodel") {
                    GameObject mcbuttoninstance = Instantiate(itembutton);
                    mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                    mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                    mcbuttoninstance.GetComponentInChildren<Text>().text = "取回";
                    mcbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                        mcbuttoninstance.GetComponent<ItemButton>().quhuifunction();
                    });
                }

            }
        }
        else if (GameObject.Find( "PlantPanel" ).GetComponent<CanvasGroup>().alpha == 1) {
            if (this.transform.childCount > 0) {
                //点击生成提示框
                if (GameObject.Find("tooltippositionltian").transform.childCount > 0) {
                    Destroy(GameObject.Find("tooltippositionltian").transform.GetChild(0).gameObject);
                }
                Player.Instance.Itemget = this.transform.GetChild(0).gameObject;
                tooltipobj = Instantiate(tooltipprefab);
                tooltipobj.transform.SetParent(GameObject.Find("tooltippositionltian").transform);
                tooltipobj.transform.localPosition = Vector3.zero;
                string text = this.transform.GetChild( 0 ).GetComponent<ItemUI>().Item.GetToolTipText();
                Debug.Log(text);
                //显示文本
                tooltipobj.GetComponent<tooltip>().showtext(text);
                // Unlike the other panel branches, planting has no branch for another parent name.
                // Any slot outside the bag shows just the tooltip.
                if (this.transform.parent.name == "Allbagpart") {
                    GameObject mcbuttoninstance = Instantiate(itembutton);
                    mcbuttoninstance.transform.SetParent(tooltipobj.transform.GetChild(1).transform);
                    mcbuttoninstance.GetComponent<ItemButton>().getfunction(this.transform.GetChild(0).GetComponent<ItemUI>());
                    mcbuttoninstance.GetComponentInChildren<Text>().text = "种植";
                    mcbuttoninstance.GetComponent<Button>().onClick.AddListener(delegate {
                        mcbuttoninstance.GetComponent<ItemButton>().plantfuntion();
                    });
                }

            }
        }
    }
}
