/*
 * Shows one Skill in a UI row. SetItem stores the skill and writes its colored name, type label
 * and current level count into three Text elements. The type and level Texts are found on first
 * use among direct children named skilltype and skillshuliandu, and the name Text is the one on
 * this GameObject. GetToolTipText colors the name by quality and adds a completion suffix when
 * Currentcengshu equals MAXcengshu, and setstudy flips a study flag and posts a matching message.
 */
using UnityEngine;

using UnityEngine.UI;

public class SkilitemUI : MonoBehaviour
{
    
    
    private Text nametext;
   
    private Text leixingtext;
    private Text shuliantext;
    private float xiuliantime;
    /// <summary>
    /// Changed only by setstudy, which switches it on each call.
    /// </summary>
    private bool isbeenstudy;
    public Skill Item { get; set; }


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
    private Text Leixingtext
    {
        get
        {
            if (leixingtext == null)
            {

               // Scans every direct child, and if several share the name the last match is kept. A
               // missing child leaves the field null, so the search runs again on the next access.
               foreach (Transform child in this.transform)
                {
                    if(child.name == "skilltype")
                    {
                        leixingtext= child.GetComponent<Text>();
                    }
                }


            }

            return leixingtext;
        }
    }
    private Text Shuliantext
    {
        get
        {
            if (shuliantext == null)
            {

                foreach (Transform child in this.transform)
                {
                    if (child.name == "skillshuliandu")
                    {
                       shuliantext= child.GetComponent<Text>();
                    }
                }







            }

            return shuliantext;
        }
    }


    /// <summary>
    /// Item is assigned first because GetToolTipText reads this.Item for the name and the level
    /// check.
    /// </summary>
    public void SetItem(Skill item)
    {
        this.Item = item;
        //加载prefab后，立即需要的初始化的内容放在这
        this.Nametext.text = GetToolTipText(item.Quality);
        this.Leixingtext.text = returntype(item);
        // A Currentcengshu of 3 shows as 3 followed by the level character.
        this.Shuliantext.text = item.Currentcengshu.ToString() + "层";



    }
    /// <summary>
    /// 启用修炼功法
    /// </summary>
    public void setstudy()
    {
        
        // When the first test fails the else-if is always true, so every call switches the flag
        // and posts the matching message.
        if(!isbeenstudy)
        {
            clickmanager.Instance.talkfunction("你开始修炼功法。", "green");
            isbeenstudy = true;
        }
        else if(isbeenstudy)
        {
            clickmanager.Instance.talkfunction("你停止修炼功法。", "green");
            isbeenstudy = false;
        }
    }
    /// <summary>
    /// 设置物品类型名称
    /// </summary>
    /// <param name="skill"></param>
    /// <returns></returns>
    private string returntype(Skill skill)
    {
        // Any skill type without a case returns an empty string.
        string name =string.Empty;
        switch (skill.Theskilltype)
        {
          
            case Skill.SkillType.Quanjiao:
                name= "拳脚";
                break;
            case Skill.SkillType.Wuqi:
               name= "武器";
                break;
            case Skill.SkillType.Xinfa:
                name= "心法";
                break;
            case Skill.SkillType.Shengfa:
                name= "身法";
                break;
            case Skill.SkillType.Fanhu:
                name = "防护";
                break;
            case Skill.SkillType.Beidong:
                name= "被动";
                break;
            case Skill.SkillType.Zashu:
                name= "杂术";
                break;
            default:
               
                break;



        }
        return name;




}
    /// <summary>
    /// 设置品质名称
    /// </summary>
    /// <param name="Quality"></param>
    /// <returns></returns>
    private string GetToolTipText(Item.ItemQuality Quality)
    {

        string textColor = string.Empty;
        string yuanman = "(圆满)";

        // Quality picks only the color here. global:: makes Item mean the type rather than the
        // Skill property named Item, and a quality with no case logs a message and leaves the
        // color empty.
        switch (Quality)
        {

            case global::Item.ItemQuality.Damaged:
                textColor = "#4F4F4F";
              
                break;
            case global::Item.ItemQuality.Common:
                textColor = "#DCDCDC";
                break;
            case global::Item.ItemQuality.Rare:
                textColor = "#00FFFF";
                break;
            case global::Item.ItemQuality.Epic:
                textColor = "#8B008B";
                break;
            case global::Item.ItemQuality.Legendary:
                textColor = "#FF0000";
                break;
            case global::Item.ItemQuality.Artifact:
                textColor = "#FF4500";
                break;
            default:
                Debug.Log("没有匹配的颜色！");
                break;


        }
        //已经圆满
        if(this.Item.Currentcengshu == this.Item.MAXcengshu)
        {
            // At maximum level the suffix follows the name inside the same color tag at size 40.
            // Level 9 of 9 appends it, while level 8 of 9 does not.
            string toolTipText =
                 string.Format("<color={0}><size=40>{1}{2}</size></color>",
                 textColor, Item.Name, yuanman);
            return toolTipText;
        }
        else
        {
            string toolTipText =
               string.Format("<color={0}><size=40>{1}</size></color>",
               textColor, Item.Name);

            return toolTipText;

        }

    }

    
 


}
