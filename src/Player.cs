using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player: its data, its side of a fight (the monster's side is CharacterUI), near death,
/// escape, money and the teleport. It sits on the GameObject named and tagged "Player".
/// </summary>
public class Player : MonoBehaviour
{
    private static Player _instance;
    public static Player Instance
    {
        get { return _instance; }
    }

    //状态
    public enum zhuantaiputong
    {
        idle,
        wakuang,
        diaoyu,
        caiyao,
        zhangdou,
        tuna,
        liaoshang,
        dagong,
        xiulian,
        advantrue,
        hunt,
        tuposkill,
        lianhua,
        die,
        dantian,
        shengji,
        xishou,
        lingwu
    }
    //境界
    public enum Jingjie
    {
        Fanren,
        Lianti,
        Lianqi,
        Zhuji,
        Jingdang,
        Yuanying,
        Huasheng,
        Dongxu,
        Dujie,
        Dacheng
    }

    public zhuantaiputong state = zhuantaiputong.idle;
    public Jingjie myjingjie;
    //身上的状态，例如<中毒>
    public List<string> idlelist = new List<string>();

    public bool attacking;
    public bool beattacked;
    public bool iscompeting;
    //当前选中的场景物体和物品
    public GameObject Objectget;
    public GameObject Itemget;
    public AI monstergetdata;
    public Text monsterinformation;
    public Text characteridletext;

    public string Playername = string.Empty;
    public string xingbie = "男";
    public int dengji = 1;
    public int age = 16;
    public int nian;
    //基础属性
    public int basicQili = 10;
    public int basicLingdong = 10;
    public int basicDongcha = 10;
    public int basicKuangbao = 10;
    public int basicHuti = 10;
    public int basicGedang = 20;
    public int basicfuyun = 3;
    public int basiccaiyuan = 3;
    public int basicwudao = 3;
    public int basicmingwu = 6;
    //实战历练
    public int shizhanglilian;
    //灵气
    public int lingyuan;
    public int maxhp = 200;
    public int currenthp = 200;
    public int maxneiyuan = 100;
    public int currentneiyuan = 100;
    //体力
    public int basictili = 5;
    public int currentili = 5;
    public int CoinAmount = 50;
    //攻击间隔，秒
    public float attackpeed = 3;
    public Vector3 currentpositon;
    public string currenttime = string.Empty;

    //正在打的对手
    private CharacterUI target;
    private float attackindex;
    //传送之前所在的地方
    private GameObject fromplace;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// The player's attack timer, like CharacterUI.FixedUpdate on the monster's side. The fight ends
    /// when CharacterUI clears attacking (death, spar), when the player has left the tile or when
    /// the player yields a spar at a fifth of its hp.
    /// </summary>
    void FixedUpdate()
    {
        if (!attacking || target == null)
        {
            return;
        }
        if (!judgementisatsamemap(GameObject.Find("自己"), target.gameObject))
        {
            attacking = false;
            beattacked = false;
            iscompeting = false;
            state = zhuantaiputong.idle;
            clickmanager.Instance.talkfunction("你逃离了" + target.characterget.Name + "的纠缠。", "yellow");
            return;
        }
        if (iscompeting && currenthp <= 0.2f * maxhp)
        {
            //切磋落败，认输罢手
            if (currenthp <= 0)
            {
                currenthp = 1;
            }
            clickmanager.Instance.talkfunction(string.Format("你后退数步，气息紊乱，拱手道：“{0}技高一筹，在下甘拜下风！”", target.characterget.Name), "green");
            stopfight();
            return;
        }
        attackindex += Time.deltaTime;
        if (attackindex >= attackpeed && target.currenthp > 0)
        {
            attackindex = 0;
            hit(target, CharacterPanel.Instance.TernalJingli, target.peopleattack());
        }
    }

    //开始攻击对手
    public void IfIclickforplayer()
    {
        target = Objectget.GetComponent<CharacterUI>();
        attackindex = 0;
    }

    //对手开始攻击自己
    public void IfIclickforohter()
    {
        beattacked = true;
    }

    //功法的攻击，根据功法级别攻击几次
    public void forskillspecalattack(int times, int number, string content)
    {
        CharacterUI monster = selected();
        for (int i = 0; monster != null && i < times; i++)
        {
            hit(monster, number, content);
        }
    }

    /// <summary>
    /// One blow: the monster's 灵动 dodges, its 格挡 and 护体 soak, the player's 狂暴 doubles it, as
    /// CharacterUI.attack does on the player.
    /// </summary>
    void hit(CharacterUI monster, int number, string content)
    {
        CharacterPanel panel = CharacterPanel.Instance;
        if (monster.judgementshanbi(panel.TernalJingzhun, monster.uilingdong))
        {
            clickmanager.Instance.talkfunction("你根本摸不到" + monster.characterget.Name + "的身形！");
            return;
        }
        int tempshanghai = (int)(monster.shanghaishiheng(number) * (1 - monster.gedangxiaolv(panel.TernalJingzhun, monster.uigedang)) - monster.uihuti);
        if (tempshanghai <= 0)
        {
            clickmanager.Instance.talkfunction("你的修为太过低下，根本无法对" + monster.characterget.Name + "造成一点伤害，反被一股巨力震得气息紊乱。");
            return;
        }
        if (monster.judgementbaoji(panel.TernalKuangbao))
        {
            tempshanghai = tempshanghai * 2;
        }
        strike(monster, tempshanghai, content);
    }

    //绝技，必定命中
    public void mustattack(int number, string content)
    {
        CharacterUI monster = selected();
        if (monster != null)
        {
            strike(monster, number, content);
        }
    }

    void strike(CharacterUI monster, int number, string content)
    {
        monster.SendMessage("beattack", number);
        clickmanager.Instance.talkfunction(string.Format("你{2}对{0}造成了<color=red>{1}</color>伤害。", monster.characterget.Name, number, content));
    }

    //技能的目标：正在交手的对手
    CharacterUI selected()
    {
        return attacking ? target : null;
    }

    //被攻击，由SendMessage调用
    void beattack(int attack)
    {
        currenthp -= attack;
        //切磋不会倒下，由FixedUpdate认输
        if (currenthp <= 0 && !iscompeting)
        {
            currenthp = 0;
            state = zhuantaiputong.die;
            ifstateisdie();
        }
    }

    /// <summary>
    /// The fight ends on both sides and the player lies near death (&lt;濒死&gt;) until 虚空灵魂 revives
    /// it, but may act again.
    /// </summary>
    public void ifstateisdie()
    {
        stopfight();
        if (!idlelist.Contains("<濒死>"))
        {
            idlelist.Add("<濒死>");
        }
        clickmanager.Instance.talkfunction("你眼前一黑，重重倒在地上，只剩一口气吊着，陷入了濒死之中。", "red");
    }

    //双方罢手
    void stopfight()
    {
        if (target != null)
        {
            target.attacking = false;
            target.iscompeting = false;
        }
        attacking = false;
        beattacked = false;
        iscompeting = false;
        state = zhuantaiputong.idle;
    }

    public bool judgementisatsamemap(GameObject player, GameObject monster)
    {
        return monster && player && player.transform.parent.gameObject.name == monster.transform.parent.gameObject.name;
    }

    //是否在逃跑中
    public bool judgementistaopao()
    {
        return idlelist.Contains("<逃跑>");
    }

    /// <summary>
    /// A realm breakthrough may start when the 丹田 root is full and the realm is one that
    /// Award.awardjingjietupo can raise.
    /// </summary>
    public bool cantupo()
    {
        return myjingjie < Jingjie.Zhuji && linggenpanel.Instance.returndantian();
    }

    public bool ConsumeCoin(int amount)
    {
        if (CoinAmount >= amount)
        {
            CoinAmount -= amount;
            return true;
        }
        return false;
    }

    public void EarnCoin(int amount)
    {
        CoinAmount += amount;
    }

    /// <summary>
    /// 传送法阵: to the 虚空界 tile where 虚空灵魂 stands, and from there back to where the player
    /// came from (after a load, which does not keep that place, to 村口).
    /// </summary>
    public void moveposition()
    {
        clickmanager.Instance.talkfunction("法阵光芒大作，你眼前一花——", "blue");
        if (clickmanager.Instance.Themainmap.text == "虚空界")
        {
            //读档之后不知从何处来，就回到村口的传送法阵
            clickmanager.Instance.movetoaplace(fromplace != null ? fromplace : GameObject.Find("村口"));
        }
        else
        {
            fromplace = clickmanager.Instance.beforegetanyting;
            clickmanager.Instance.movetoaplace(GameObject.Find("虚空灵魂").transform.parent.gameObject);
        }
    }
}
