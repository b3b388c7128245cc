/*
 * Refreshes the player's HP and MP sliders and the information text every frame from
 * Player.Instance values and CharacterPanel.Instance totals.
 */
using UnityEngine;

using UnityEngine.UI;

public class PlayerUI : MonoBehaviour
{
    public Text Playerinformation;
    public Slider hpslider;
    public Slider mpslider;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    //更新数值方法
    void updateplayinformation()
    {
        
        // Each slider value is current divided by total, so 50 of 200 gives 0.25. The float casts
        // prevent integer division, which would give 0.
        hpslider.value = (float)Player.Instance.currenthp / (float)CharacterPanel.Instance.TernalHp;
        mpslider.value = (float)Player.Instance.currentneiyuan / (float)CharacterPanel.Instance.TernalMp;

        // Rich text shows the name with the realm from translationjingjie, combat power in red,
        // then HP and MP as current/total.
        Playerinformation.text = $"{Player.Instance.Playername}<{CharacterPanel.Instance.translationjingjie(Player.Instance.myjingjie)}>\n战力:<color=red>{CharacterPanel.Instance.TernalZhanLi}</color>\n气血:\t\t\t\t<color=white>{Player.Instance.currenthp}/{CharacterPanel.Instance.TernalHp}</color>\n内元:\t\t\t\t<color=white>{Player.Instance.currentneiyuan}/{CharacterPanel.Instance.TernalMp}</color>";
    }
    // Update is called once per frame
    void Update()
    {
        updateplayinformation();
    }
    
}
