/*
 * Refreshes status labels every frame: the player's current activity plus active status tags,
 * mirrored into the player's own text, and, when the player has a target object, that target's
 * status line built from its CharacterUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class Statemanager : MonoBehaviour
{
    public Text idletextplayer;
    public Text idletextother;

    private void Update()
    {
        idletextplayer.text = idleshow();
        idletextplayer.text += idleforattack();
        // Copies the combined string so both labels show the same text.
        Player.Instance.characteridletext.text = idletextplayer.text;

        // The target label is left untouched when nothing is targeted, so it keeps the last text
        // shown.
        if(Player.Instance.Objectget!=null)
        {
            idletextother.text = otheridleshow(Player.Instance.Objectget) + idleforotherattack(Player.Instance.Objectget);
        }
    }

    /// <summary>
    /// Appends one green tag per activity state; for a state not listed nothing is appended, and
    /// the prefix-only check below turns that into the idle tag.
    /// </summary>
    public string idleshow()
    {
        string state = "状态:";

        switch (Player.Instance.state)
        {
            case Player.zhuantaiputong.wakuang:
                state += "<color=green><挖矿中></color>";
                break;
            case Player.zhuantaiputong.diaoyu:
                state += "<color=green><钓鱼中></color>";
                break;

            case Player.zhuantaiputong.caiyao:
                state += "<color=green><采药中></color>";
                break;
            case Player.zhuantaiputong.zhangdou:
                state += "<color=green><战斗中></color>";
                break;
            case Player.zhuantaiputong.tuna:
                state += "<color=green><吐纳中></color>";
                break;
            case Player.zhuantaiputong.liaoshang:
                state += "<color=green><疗伤中></color>";
                break;
            case Player.zhuantaiputong.dagong:
                state += "<color=green><打工中></color>";
                break;
            case Player.zhuantaiputong.xiulian:
                state += "<color=green><练功中></color>";
                break;
            case Player.zhuantaiputong.advantrue:
                state += "<color=green><探险中></color>";
                break;
            case Player.zhuantaiputong.hunt:
                state += "<color=green><打猎中></color>";
                break;
            case Player.zhuantaiputong.tuposkill:
                state += "<color=green><突破中></color>";
                break;
            case Player.zhuantaiputong.lianhua:
                state += "<color=green><炼化中></color>";
                break;
            case Player.zhuantaiputong.dantian:
                state += "<color=green><凝神中></color>";
                break;
            case Player.zhuantaiputong.shengji:
                state += "<color=green><突破中></color>";
                break;
            case Player.zhuantaiputong.xishou:
                state += "<color=green><吸收中></color>";
                break;
            case Player.zhuantaiputong.lingwu:
                state += "<color=green><领悟中></color>";
                break;
        }
        // Comparing against the bare prefix detects that no case matched.
        if (state == "状态:")
            state += "<color=green><空闲></color>";
        return state;
    }

    /// <summary>
    /// Each entry of idlelist is wrapped in red and concatenated with no separator; an empty list
    /// gives an empty string.
    /// </summary>
    public string idleforattack()
    {
        string state = string.Empty;
        foreach (string idle in Player.Instance.idlelist)
        {
            state += $"<color=red>{idle}</color>";
        }
        return state;
    }

    /// <summary>
    /// Returns an empty string when the object has no CharacterUI.
    /// </summary>
    public string idleforotherattack(GameObject getai)
    {
        string state = string.Empty;

        if (getai.GetComponent<CharacterUI>()) //获得对应角色的属性
        {
            CharacterUI characterUI = getai.GetComponent<CharacterUI>();
            foreach (string idle in characterUI.idlelist)
            {
                state += $"<color=red>{idle}</color>";
            }
        }   
        return state;
    }

    /// <summary>
    /// Shows the idle tag only when the target's CharacterUI is not attacking; otherwise, or
    /// without a CharacterUI, it returns just the prefix.
    /// </summary>
    private string otheridleshow(GameObject getai)
    {
        string state = "状态:";

        if (getai.GetComponent<CharacterUI>()) //获得对应角色的属性
        {
            CharacterUI characterUI = getai.GetComponent<CharacterUI>();
            if (characterUI.attacking == false)
                state += "<color=green><空闲></color>";
        }

        
        return state;

    }

}
