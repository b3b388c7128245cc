/*
 * Shows text in a shared book panel: each call writes the title and body into two UI Text fields
 * and then calls Controlpanel to toggle the panel's display. Other scripts reach it through the
 * static Instance that Awake sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class BookScripts : MonoBehaviour
{
    public static BookScripts _instance;
    public Text contenttext;
    public Text titletext;
    public static BookScripts Instance {
        get {
            return _instance;
        }
    }
    private void Awake() {
        _instance = this;
    }

    public void setbook(string content, string title) {
        contenttext.text = content;
        titletext.text = title;
        Controlpanel.Instance.showandhideTemprory();
    }

    /// <summary>
    /// Uses the same two fields and the same toggle call as setbook, but with fixed rich text whose
    /// size tags enlarge the two section headings.
    /// </summary>
    public void settip() {
        contenttext.text = "<size=50>战斗属性：</size>\n劲力：决定伤害，看做是攻击力。\n"+
            "灵动：决定躲避能力，看做是闪避值。\n洞察：决定命中能力，看做是命中值。\n"+
            "狂暴： 决定暴击能力，看做是暴击率。\n护体：决定抵挡伤害，看做是防御值。\n"+
            "格挡：决定抵挡伤害，看做是格挡值。\n<size=50> 先天属性：</size>\n"+
            "福运：幸运度，在掉落物品，锻造装备，炼制丹药的时候提高成功率。\n"+
            "财缘：获得金钱时候有额外增益，打工，买卖经商的时候。\n"+
            "武道：在功法学习，领悟，境界突破，战斗获得增益有提高效果。\n"+
            "明悟：在功法学习，领悟，境界突破有作用。";
        titletext.text = "属性提示";
        Controlpanel.Instance.showandhideTemprory();
    }

}
