using UnityEngine;

/// <summary>
/// Opens and closes the work panels (shop, spirit field, pill furnace, smithy, chest, refinery)
/// and the book panel, and creates the character when "创建" is pressed. Slot picks its buttons
/// from the first panel at alpha exactly 1, the bag first, so a work panel that opens hides the bag
/// panel and the other work panels; the bag's own slots stay usable.
/// </summary>
public class Controlpanel : MonoBehaviour
{
    private static Controlpanel _instance;
    public static Controlpanel Instance
    {
        get { return _instance; }
    }
    //工作面板
    private string[] workpanels = { "DealPanel", "PlantPanel", "LdanPanel", "DzaoPanel", "ChestPanel", "Hechengpanel" };

    private void Awake()
    {
        _instance = this;
    }

    //商人
    public void showandhideshangren()
    {
        if (showandhidework("DealPanel"))
        {
            Vendor.Instance.setitemtobuy();
        }
    }
    //灵田
    public void showandhidelingtian()
    {
        showandhidework("PlantPanel");
    }
    //丹炉
    public void showandhidedanglu()
    {
        showandhidework("LdanPanel");
    }
    //熔炉
    public void showandhideronglu()
    {
        showandhidework("DzaoPanel");
    }
    //储物箱
    public void showandhidechest()
    {
        showandhidework("ChestPanel");
    }
    //合成台
    public void showandhidehecheng()
    {
        showandhidework("Hechengpanel");
    }
    //书本和提示
    public void showandhideTemprory()
    {
        CanvasGroup group = BookScripts.Instance.GetComponent<CanvasGroup>();
        setshow(group, group.alpha == 0);
    }

    /// <summary>
    /// Returns true when the panel opens.
    /// </summary>
    private bool showandhidework(string panelname)
    {
        bool open = GameObject.Find(panelname).GetComponent<CanvasGroup>().alpha == 0;
        foreach (string name in workpanels)
        {
            setshow(GameObject.Find(name).GetComponent<CanvasGroup>(), open && name == panelname);
        }
        if (open)
        {
            setshow(GameObject.Find("BagPanel").GetComponent<CanvasGroup>(), false);
        }
        return open;
    }

    private void setshow(CanvasGroup group, bool show)
    {
        group.alpha = show ? 1 : 0;
        group.blocksRaycasts = show;
    }

    //“创建”按钮：创建人物，发放初始物品，开始游戏
    public void chuangjian()
    {
        if (launch.Instance.originshuxing())
        {
            launch.Instance.gameObject.SetActive(false);
            Award.Instance.firstitems();
            InventoryManager.Instance.loadgamefirst();
        }
    }
}
