/*
 * Displays one inventory item stack as a UI element. SetItem stores the Item and amount, writes a
 * label into the first Text that GetComponentInChildren returns, and redraws the amount text. For
 * Equipment, the label comes from GetToolTipText, which wraps the name, a quality word and the
 * grade suffix from returnpinji in rich-text color and size tags. The amount methods change Amount
 * and then redraw the count, showing it only when the item's Capacity is above 1. Exchange swaps
 * contents between two ItemUI components by calling SetItem on each, and the Text references are
 * looked up lazily and cached.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;
using UnityEngine.UIElements;
//item
public class ItemUI : MonoBehaviour
{
    /// <summary>
    /// Copied from the item's ID in SetItem; the amount methods never change it.
    /// </summary>
    public int id;
    private Text amountText;
    private Text nametext;

    /// <summary>
    /// Has a private setter, so other components change it only through SetItem, which is why
    /// Exchange calls SetItem on both sides.
    /// </summary>
    public Item Item {  get; private set; }
    public int Amount { get; set; }
    private void Update()
    {
       
    }
    /// <summary>
    /// Loops over the direct children and keeps the Text from the last child visited, so with
    /// several children the last one wins. With no children the field stays null and the search
    /// runs again on the next access.
    /// </summary>
    private Text AmountText
    {
        get
        {
            if (amountText == null)
            {
                foreach (Transform child in transform)
                {
                    amountText= child.gameObject.GetComponentInChildren<Text>();
                }
                
               
                
            }

            return amountText;
        }
    }
    /// <summary>
    /// Cached Text taken from this same GameObject on first access.
    /// </summary>
    private Text Nametext
    {
        get
        {
            if (nametext == null)
            {

                nametext = GetComponent<Text>();


            }

            return nametext;
        }
    }
    /// <summary>
    /// The amount defaults to 1, and item must not be null because its Type, Quality, ID and
    /// Capacity are all read here.
    /// </summary>
    public void SetItem(Item item, int amount = 1)
    {
        this.Item = item;
        this.Amount = amount;
       


        // Equipment gets a colored label with its quality and grade, and every other type shows
        // only its name. GetToolTipText is reached only on this branch, which matters because
        // returnpinji casts the item to Equipment.
        if (this.Item.Type == Item.ItemType.Equipment)
        {
           
            GetComponentInChildren<Text>().text =GetToolTipText(this.Item.Quality);
        }
        else
        {
           
            GetComponentInChildren<Text>().text = this.Item.Name;
        }

        this.id = item.ID;

        // A number is shown only when Capacity exceeds 1. With Capacity 1 the label is cleared
        // whatever Amount holds.
        if (this.Item.Capacity > 1)
        {
            this.AmountText.text = this.Amount.ToString();
        }
        else
        {
            this.AmountText.text = string.Empty;
        }

    }
    /// <summary>
    /// Replaces the count with a green rich-text status, which stays until an amount method redraws
    /// the label.
    /// </summary>
    public void Setitemplant()
    {
        {
            AmountText.text = "<color=green>生长中</color>";
        }
    }
    /// <summary>
    /// Writes through the amountText field rather than the property, so an earlier AmountText
    /// access, such as in SetItem, must already have filled it.
    /// </summary>
    public void Setitemget()
    {
        {
            amountText.text = "<color=yellow>成熟</color>";
        }
    }

    /// <summary>
    /// Adds to the current value, so Amount 3 plus the default 1 gives 4. AddAmountTo does the same
    /// with no default.
    /// </summary>
    public void AddAmount(int amount = 1)
    {


        this.Amount += amount;

        if (this.Item.Capacity > 1)
        {
            this.AmountText.text = this.Amount.ToString();
        }
        else
        {
            this.AmountText.text = string.Empty;
        }
    }

    public void AddAmountTo(int amount)
    {


        this.Amount +=  amount;

        if (this.Item.Capacity > 1)
        {
            this.AmountText.text = this.Amount.ToString();
        }
        else
        {
            this.AmountText.text = string.Empty;
        }
    }
    /// <summary>
    /// Subtracts with no lower bound: Amount 1 minus 2 gives -1, which is drawn as -1 when Capacity
    /// exceeds 1.
    /// </summary>
    public void ReduceAmountfixed(int amount=1)
    {
        this.Amount -=amount;

        if (this.Item.Capacity > 1)
        {
            this.AmountText.text = this.Amount.ToString();
        }
        else
        {
            this.AmountText.text = string.Empty;
        }
    }

    public void ReduceAmount(int amount)
    {
        this.Amount -= amount;

        if (this.Item.Capacity > 1)
        {
            this.AmountText.text = this.Amount.ToString();
        }
        else
        {
            this.AmountText.text = string.Empty;
        }
    }

    /// <summary>
    /// Changes Amount only, so the label keeps the old count until another method redraws it.
    /// </summary>
    public void ReduceAmountToOne()
    {
        this.Amount = 1;
    }

    public void SetAmount(int amount)
    {
        this.Amount = amount;

        if (this.Item.Capacity > 1)
        {
            this.AmountText.text = this.Amount.ToString();
        }
        else
        {
            this.AmountText.text = string.Empty;
        }
    }

    /// <summary>
    /// Saves the other component's item and amount first, because SetItem on itemUI overwrites
    /// them. This component then takes the saved pair, and each SetItem call redraws its labels and
    /// id.
    /// </summary>
    public void Exchange(ItemUI itemUI)
    {
        Item item = itemUI.Item;
        int amount = itemUI.Amount;

        itemUI.SetItem(this.Item, this.Amount);
        this.SetItem(item, amount);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void SetLocalPosition(Vector3 position)
    {
        transform.localPosition = position;
    }

    /// <summary>
    /// 获取提示信息
    /// </summary>
    /// <returns></returns>
    public string GetToolTipText(Item.ItemQuality Quality)
    {

        string textColor = string.Empty;
        string textQualityStr = string.Empty;

        // Quality picks both a hex color and a quality word. A value with no case leaves both
        // empty, which produces an empty color attribute.
        switch (Quality)
        {
          
            case Item.ItemQuality.Damaged:
                textColor = "#4F4F4F";
                textQualityStr = "破损";
                break;
            case Item.ItemQuality.Common:
                textColor = "#DCDCDC";
                textQualityStr = "普通";
                break;
            case Item.ItemQuality.Rare:
                textColor = "#00FFFF";
                textQualityStr = "稀有";
                break;
            case Item.ItemQuality.Epic:
                textColor = "#8B008B";
                textQualityStr = "罕见";
                break;
            case Item.ItemQuality.Legendary:
                textColor = "#FF0000";
                textQualityStr = "卓越";
                break;
            case Item.ItemQuality.Artifact:
                textColor = "#FF4500";
                textQualityStr = "绝世";
                break;
            default:
                break;


        }
        // The format order is {2} quality word, {1} name, {3} grade suffix, all inside one color
        // tag at size 40. The grade suffix carries its own nested color tag.
        string toolTipText =
                string.Format("<color={0}><size=40>{2}{1}{3}</size></color>",
                textColor,Item.Name, textQualityStr,returnpinji());

        return toolTipText;
    }
    /// <summary>
    /// Requires Item to be an Equipment because of the cast. Each grade yields its own colored,
    /// parenthesised label, and a grade with no case returns an empty string.
    /// </summary>
    public string returnpinji()
    {
        Equipment equipment = (Equipment)this.Item;
        string pinji = string.Empty;
        switch (equipment.EquipPJ)
        {
            case Equipment.EquipmentPinJi.FANGQI:
                pinji=($"<color=#DCDCDC>(凡)</color>");
                break;
            case Equipment.EquipmentPinJi.FAQI:
                pinji = ("<color=#00FF00>(法)</color>");
                break;
            case Equipment.EquipmentPinJi.BAOQI:
                pinji =("<color=#00FFFF>(宝)</color>");
                break;
            case Equipment.EquipmentPinJi.XIANQI:
                pinji =("<color=#8B008B>(仙)</color>");
                break;
            case Equipment.EquipmentPinJi.LINQI:
                pinji =("<color=#FF0000>(灵)</color>");
                break;
            case Equipment.EquipmentPinJi.SHENQI:
                pinji =("<color=#FF4500>(神)</color>");
                break;
            default:
                break;


        }
        return pinji;
}
}
