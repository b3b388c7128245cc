/*
 * Resolves named martial-arts skills in combat, for the player in skillallforplayer and for a
 * monster in skillallformonster. Each skill first spends inner energy through judgempenough or
 * judgempenoughformonster, which deduct the cost only when enough is held. It then attacks through
 * the caster's attack methods, heals through Award, or applies a status by cloning idleobject with
 * a duration and a tag string. Debuffs on the opponent are gated by judgementshanbi, which rolls
 * the opponent's dodge. Feedback goes to the combat log through clickmanager.talkfunction with a
 * color name.
 */
using UnityEngine;
using UnityEngine.UI;
/*武学管理	技能伤害的脚本*/
public class Skillmanager : MonoBehaviour {
    public Transform allskill;
    public GameObject skillbutton;

    /// <summary>
    /// Prefab cloned once per status effect by addidle and addileformonster.
    /// </summary>
    public GameObject idleobject;

    /// <summary>
    /// Supplies the player's Ternal panel stats used in several damage formulas.
    /// </summary>
    public CharacterPanel character;
    public CharacterUI monsterget;

    /// <summary>
    /// The player whose Objectget is the current target.
    /// </summary>
    public Player player;

    public static Skillmanager _instance;

    /// <summary>
    /// Cloned by reproducemonster to respawn an enemy.
    /// </summary>
    public GameObject monsterprefab;

    /// <summary>
    /// While _instance is null the getter searches the scene for InventoryManager; GameObject.Find
    /// returns null when no such object exists, and the GetComponent call then throws.
    /// </summary>
    public static Skillmanager Instance
    {

        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("InventoryManager").GetComponent<Skillmanager>();
            }
            return _instance;
        }
    }
   
   /// <summary>
   /// Skills are matched by exact name string; a name with no case falls to default and costs
   /// nothing. The target comes from player.Objectget and may be null, so each debuff branch checks
   /// it before rolling the dodge. A failed cost check prints a message and skips the whole skill.
   /// </summary>
   public void skillallforplayer(string name)

    {
        int atk = 0;
        CharacterUI monstercharacter = null;
        if (player.Objectget!=null)
        {
             monstercharacter = player.Objectget.GetComponent<CharacterUI>();
        }
       
        string talkget = string.Empty;
        switch (name)
        {
            case "龟息术":
                if (judgempenough(10))
                {
                    // Heals from max neiyuan rather than max hp: with maxneiyuan 200 and
                    // TernalHuti 15 the player recovers 10 + 15 = 25.
                    atk = (int)(Player.Instance.maxneiyuan * 0.05f) + character.TernalHuti;
                    Award.Instance.recoverlife(atk);
                    clickmanager.Instance.talkfunction(string.Format( "你头扬向天空，深吸一口气，灵气四溢，忽然精神一震，恢复<color=blue>{0}</color>气血", atk),"green");
                }
                break;
            case "王八乱打":
                if (judgempenough(30))
                {
                    clickmanager.Instance.talkfunction( "你将身体缩起来，忽然四肢齐齐摆动，打出一套乱拳——","green");
                    // Range(1, 4) excludes 4, so the first argument is 1, 2 or 3 with equal odds,
                    // where other skills pass a fixed 1, 3 or 6.
                    int i = UnityEngine.Random.Range(1, 4);
                    talkget = "一招乱拳防不胜防,";
                    player.forskillspecalattack(i, player.basicQili,talkget);
                }
                break;
            case "杀猪三刀":
                if (judgempenough(50))
                {
                    clickmanager.Instance.talkfunction("你屏气凝神，忽然挥出三刀，令人猝不及防——", "green");
                    // Example: TernalJingli 40 and TernalJingzhun 25 give 40 + 2.5 = 42.5,
                    // truncated to 42.
                    atk = (int)(character.TernalJingli + 0.1f * character.TernalJingzhun);
                     talkget = "这刀法迅捷无比,";
                    player.forskillspecalattack(3, atk,talkget);
                }
                break;
            case "厚土泽天":
                if (judgempenough(20))
                {
                    clickmanager.Instance.talkfunction("你心中默念厚土心法，心神一荡，身体附上一层土甲。", "green");
                    addidle(5, "<厚土>");
                }
                break;
            case "破石一击":
                if (judgempenough(60))
                {
                    clickmanager.Instance.talkfunction("你积攒内元，忽然打出一拳，气势滔天", "green");
                    atk = Player.Instance.basicQili + Player.Instance.basicGedang;
                     talkget = "这一拳威力惊人，";
                    player.forskillspecalattack(1, atk,talkget);
                    // The stun needs a target and a failed dodge, rolled as the player's
                    // TernalJingzhun against the target's uilingdong. The attack call above has
                    // already run, whatever this roll gives.
                    if (monstercharacter!=null && judgementshanbi(CharacterPanel.Instance.TernalJingzhun, monstercharacter.uilingdong)!=true)
                    {
                        addileformonster(8, "<昏迷>",monstercharacter);
                        clickmanager.Instance.talkfunction(monstercharacter.characterget.Name+"陷入了昏迷！", "red");
                    }
                }
                break;
            case "刺目一爪":
                if (judgempenough(50))
                {
                    clickmanager.Instance.talkfunction("你忽而将手弯曲成爪，掏起一把烂泥，猛地一抓。", "green");
                    atk = 2*Player.Instance.basicQili;
                    talkget = "这一爪防不胜防，";
                    player.forskillspecalattack(1, atk, talkget);
                    if (monstercharacter != null && judgementshanbi(CharacterPanel.Instance.TernalJingzhun, monstercharacter.uilingdong) != true)
                    {
                        addileformonster(12, "<失明>", monstercharacter);
                        clickmanager.Instance.talkfunction(monstercharacter.characterget.Name+"陷入了失明！", "red");
                    }
                }
                break;
            case "窜云式":
                if (judgempenough(40))
                {
                    clickmanager.Instance.talkfunction("你忽而朝天一跃，身法陡然加速。", "green");
                    // This skill and 雀落枝头 print the same line but apply different tags, lasting 8
                    // and 10.
                    addidle(8, "<窜云>");
                }
                break;
            case "雀落枝头":
                if (judgempenough(40))
                {
                    clickmanager.Instance.talkfunction("你忽而朝天一跃，身法陡然加速。", "green");
                    addidle(10, "<雀落>");
                }
                break;
            case "天刀斩":
                if (judgempenough(50))
                {
                    clickmanager.Instance.talkfunction("你猛地拔刀，一刀快如闪电，从天而降。", "green");
                    atk = (int)(character.TernalJingli * 1.5f);
                     talkget = "这一刀霸气无比,";
                    // Uses mustattack, which takes no count argument, instead of
                    // forskillspecalattack.
                    player.mustattack(atk,talkget);
                }
                break;
            case "水毒入体":
                if (judgempenough(50))
                {
                    clickmanager.Instance.talkfunction("水流自天地而生，化作戾气，汹涌涌去。", "green");
                    if (monstercharacter != null && judgementshanbi(CharacterPanel.Instance.TernalJingzhun, monstercharacter.uilingdong) != true)
                    {
                        addileformonster(12, "<中毒>", monstercharacter);
                        clickmanager.Instance.talkfunction(monstercharacter.characterget.Name+"中了毒！", "red");
                    }
                }
                break;
            case "六道水轮回":
                if (judgempenough(200))
                {
                    clickmanager.Instance.talkfunction("天地灵气聚集而来，化成六拳，尽数打出。", "green");
                    // Range(50, 150) gives 50 to 149. Multiplying before dividing keeps the
                    // fraction: TernalJingli 37 at 120 gives 4440 / 100 = 44.
                    int percent = UnityEngine.Random.Range(50, 150);
                    atk = (CharacterPanel.Instance.TernalJingli * percent) / 100;
                    talkget = "灵拳轰击对方，";
                    player.forskillspecalattack(6, atk,talkget);
                }
                break;
            case "一气归元":
                // A cost of 0 passes whenever current neiyuan is not negative.
                if (judgempenough(0))
                {
                    // Restores 20% each of max hp and max neiyuan, truncated: maxhp 500 gives 100
                    // life.
                    int life = (int)(Player.Instance.maxhp * 0.2f);
                    int neiyuan = (int)(Player.Instance.maxneiyuan * 0.2f);
                    Award.Instance.recoverlife(life);
                    Award.Instance.recoverzhenqi(neiyuan);
                    clickmanager.Instance.talkfunction(string.Format("你暗念心诀，一气化三清，天元自然成，恢复<color=blue>{0}</color>气血,恢复<color=blue>{1}</color>内元", life,neiyuan),"green");
                }
                break;
            case "无极神吸":
                if (judgempenough(10))
                {
                    clickmanager.Instance.talkfunction("你张开巨口，仿佛能吞噬天地，猛地一吸。", "green");
                    // Scales with the target's max hp, 8% of 1000 being 80. Without a target the
                    // 10 neiyuan is still spent and an attack of 0 is issued.
                    atk = monstercharacter != null ? (int)(monstercharacter.uimaxhp * 0.08f) : 0;
                     talkget = "这一吞惊天动地，";
                    player.forskillspecalattack(1, atk,talkget);
                    if (monstercharacter != null && judgementshanbi(CharacterPanel.Instance.TernalJingzhun, monstercharacter.uilingdong) != true)
                    {
                        addileformonster(12, "<恐惧>", monstercharacter);
                        clickmanager.Instance.talkfunction(monstercharacter.characterget.Name+"陷入了恐惧！","red");
                    }
                }
                break;
            case "天火劫":
                if (judgempenough(60))
                {
                    clickmanager.Instance.talkfunction("你一手指天，猛地一顿，漫天火焰顷刻落下。", "green");
                    atk = 2 * CharacterPanel.Instance.TernalJingli;
                    talkget = "天火焚烧一切，";
                    player.forskillspecalattack(1, atk,talkget);
                    if (monstercharacter != null && judgementshanbi(CharacterPanel.Instance.TernalJingzhun, monstercharacter.uilingdong) != true)
                    {
                        addileformonster(16, "<流血>", monstercharacter);
                        clickmanager.Instance.talkfunction(monstercharacter.characterget.Name+"陷入了烧伤流血！", "red");
                    }
                }
                break;
            default:
                break;
        
        }
        
   }
    /// <summary>
    /// Mirrors the player's cases with the monster's ui stats, though some costs and durations
    /// differ: 龟息术 costs 30 here against 10, and 王八乱打 costs 10 against 30. There is no 雀落枝头 case.
    /// Debuffs on the player go through addidle, the same path the player's own buffs use.
    /// </summary>
    public void skillallformonster(string name,CharacterUI monster)
    {
        Debug.Log("怪物技能函数中心被调用。");
        int atk = 0;
        string talkget = string.Empty;
        switch (name)
        {
            case "龟息术":
                if (judgempenoughformonster(30,monster))
                {
                    // Heals 5% of the monster's max mp plus its uihuti, matching the player's
                    // formula.
                    atk = (int)(monster.uimaxmp * 0.05f) + monster.uihuti;
                    Award.Instance.recoverlifeformonster(atk,monster);
                    clickmanager.Instance.talkfunction(string.Format(monster.characterget.Name +"头扬向天空，深吸一口气，灵气四溢，忽然精神一震，恢复<color=blue>{0}</color>气血", atk), "green");
                }
                break;
            case "王八乱打":
                if (judgempenoughformonster(10, monster))
                {
                    clickmanager.Instance.talkfunction(monster.characterget.Name +"将身体缩起来，忽然四肢齐齐摆动，打出一套乱拳——", "green");
                    int i = UnityEngine.Random.Range(1, 4);
                    talkget = "一招乱拳防不胜防,";
                    monster.forskillspecalattack(i, monster.uiqili, talkget);
                }
                break;
            case "杀猪三刀":
                if (judgempenoughformonster(50, monster))
                {
                    clickmanager.Instance.talkfunction(monster.characterget.Name+"屏气凝神，忽然挥出三刀，令人猝不及防——", "green");
                    atk = (int)(monster.uiqili + 0.1f * monster.uijingzhun);
                    talkget = "这刀法迅捷无比,";
                    monster.forskillspecalattack(3, atk, talkget);
                }
                break;
            case "厚土泽天":
                if (judgempenoughformonster(20,monster))
                {
                    clickmanager.Instance.talkfunction(monster.characterget.Name+"心中默念厚土心法，心神一荡，身体附上一层土甲。", "green");
                    addileformonster(5, "<厚土>",monster);
                }
                break;
            case "破石一击":
                if (judgempenoughformonster(60, monster))
                {
                    clickmanager.Instance.talkfunction(monster.characterget.Name +"积攒内元，忽然打出一拳，气势滔天", "green");
                    atk = monster.uiqili + monster.uigedang;
                    talkget = "这一拳威力惊人，";
                    monster.forskillspecalattack(1, atk, talkget);
                    // The dodge here uses the player's basicLingdong rather than a panel total.
                    if (judgementshanbi(monster.uijingzhun, player.basicLingdong) != true)
                    {
                        addidle(8, "<昏迷>");
                        
                    }
                }
                break;
            case "刺目一爪":
                if (judgempenoughformonster(50, monster))
                {
                    clickmanager.Instance.talkfunction(monster.characterget.Name+"忽而将手弯曲成爪，掏起一把烂泥，猛地一抓。", "green");
                    atk = 2 * monster.uiqili;
                    talkget = "这一爪防不胜防，";
                    monster.forskillspecalattack(1, atk, talkget);
                    if (judgementshanbi(monster.uijingzhun, player.basicLingdong) != true)
                    {
                        // Blindness lasts 7 on the player against 12 on a monster.
                        addidle(7, "<失明>");
                    }
                }
                break;
            case "窜云式":
                if (judgempenoughformonster(40, monster))
                {
                    clickmanager.Instance.talkfunction(monster.characterget.Name+"忽而朝天一跃，身法陡然加速。", "green");
                    addileformonster(12, "<窜云>",monster);
                }
                break;
           
            case "天刀斩":
                if (judgempenoughformonster(50, monster))
                {
                    clickmanager.Instance.talkfunction(monster.characterget.Name +"猛地拔刀，一刀快如闪电，从天而降。", "green");
                    atk = (int)(monster.uiqili * 1.5f);
                    talkget = "这一刀霸气无比,";
                    monster.mustattack(atk, talkget);
                }
                break;
            case "水毒入体":
                if (judgempenoughformonster(50, monster))
                {
                    clickmanager.Instance.talkfunction("水流自天地而生，化作戾气，汹涌涌来。", "green");
                    if (judgementshanbi(monster.uijingzhun, player.basicLingdong) != true)
                    {
                        addidle(12, "<中毒>");
                    }
                }
                break;
            case "六道水轮回":
                if (judgempenoughformonster(200, monster))
                {
                    clickmanager.Instance.talkfunction("天地灵气聚集而来，化成六拳，尽数打来。", "green");
                    int percent = UnityEngine.Random.Range(50, 150);
                    atk = (monster.uiqili * percent) / 100;
                    talkget = "灵拳轰击对方，";
                    monster.forskillspecalattack(6, atk, talkget);
                }
                break;
            case "一气归元":
                if (judgempenoughformonster(0, monster))
                {
                    int life = (int)(monster.uimaxhp * 0.2f);
                    int neiyuan = (int)(monster.uimaxmp * 0.2f);
                    Award.Instance.recoverlifeformonster(life,monster);
                    // Mp is restored inline and capped with Math.Min: currentmp 90, neiyuan 20 and
                    // uimaxmp 100 give 100.
                    monster.currentmp = System.Math.Min(monster.currentmp + neiyuan, monster.uimaxmp);
                    clickmanager.Instance.talkfunction(string.Format(monster.characterget.Name+"暗念心诀，一气化三清，天元自然成，恢复<color=blue>{0}</color>气血,恢复<color=blue>{1}</color>内元",life,neiyuan), "green");
                }
                break;
            case "无极神吸":
                if (judgempenoughformonster(10, monster))
                {
                    clickmanager.Instance.talkfunction(monster.characterget.Name+"张开巨口，仿佛能吞噬天地，猛地一吸。", "green");
                    // Based on the player's maxhp, not the monster's.
                    atk = (int)(player.maxhp * 0.08f);
                    talkget = "这一吞惊天动地，";
                    monster.forskillspecalattack(1, atk, talkget);
                    if (judgementshanbi(monster.uijingzhun, player.basicLingdong) != true)
                    {
                        addidle(8, "<恐惧>");
                    }
                }
                break;
            case "天火劫":
                if (judgempenoughformonster(60, monster))
                {
                    clickmanager.Instance.talkfunction(monster.characterget.Name+"一手指天，猛地一顿，漫天火焰顷刻落下。", "green");
                    atk = 2 * monster.uiqili;
                    talkget = "天火焚烧一切，";
                    monster.forskillspecalattack(1, atk, talkget);
                    if (judgementshanbi(monster.uijingzhun, player.basicLingdong) != true)
                    {
                        addidle(12, "<流血>");
                    }
                }
                break;
            default:
                break;

        }
    }
//企图逃跑的函数
    public void judgerun()
    {
        // An escape is rolled only in the zhangdou state. Range(1, 3) gives 1 or 2, so success is
        // 50%, and both outcomes become status tags on the player: <逃跑> for 5 or <忙乱> for 6.
        if (player.state == Player.zhuantaiputong.zhangdou)
        {
            int i = UnityEngine.Random.Range(1, 3);
            if (i == 1)
            {
                clickmanager.Instance.talkfunction("你趁着对方不注意，找到一个空挡逃跑。", "yellow");
                addidle(5, "<逃跑>");
            }
            else
            {
                addidle(6, "<忙乱>");
                 clickmanager.Instance.talkfunction("你尝试逃跑失败，陷入了忙乱当中。", "red");
            }
        }
        else
        {
            clickmanager.Instance.talkfunction("你想要往哪里逃呀，没有任何人追杀你。", "green");
        }
    }
    //判断闪避的函数
    bool judgementshanbi(int jingzhun,int shanbiget)
    {
        // Range(0, shanbiget) gives a random share of shanbiget. That share is taken as a percent
        // of jingzhun + shanbiget and compared with a second 0 to 99 roll. For example, with
        // jingzhun 50 and shanbiget 50 and a draw of 25, shanbichance is 25, so the dodge lands on a
        // roll below 25. Both at 0 divides 0 by 0, which gives NaN, and the cast makes shanbichance
        // undefined.
        int shanbichance =(int)( ((float)UnityEngine.Random.Range(0, shanbiget) / (jingzhun+shanbiget))*100);
        // Range(0, 100) gives 0 to 99 and the test is strict, so a shanbichance of 0 never dodges.
        // Since Range(0, shanbiget) excludes shanbiget, the chance stays below shanbiget /
        // (jingzhun + shanbiget) * 100.
        int randomnumber = UnityEngine.Random.Range(0, 100);
        if (randomnumber<shanbichance)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //如果敌人已经死亡，在经过一段时间之后重新刷新敌人
   public void reproducemonster(string name,  Transform map)
    {
        // SetParent keeps the world position, so localPosition is zeroed afterwards to put the
        // clone at the map's origin. The name becomes both the GameObject name and the text of the
        // first Text found in its children.
        GameObject go = GameObject.Instantiate(monsterprefab);
        go.transform.SetParent(map);
        go.transform.localPosition = Vector3.zero;
        go.name = name;
        go.GetComponentInChildren<Text>().text = name;
    }
    //判断自己的内元是否足够用来释放技能
    bool judgempenough(int consumemp)
    {
        // The >= lets a cast spend the last point: 50 neiyuan and a 50-cost skill leave 0. The
        // deduction happens inside the check, so each cast must call it exactly once.
        if (Player.Instance.currentneiyuan >= consumemp)
        {
            Player.Instance.currentneiyuan -= consumemp;

            return true;
        }
        else
        {
           clickmanager.Instance.talkfunction("你的内元不够释放技能！", "red");
            return false;
        }
    }
    bool judgempenoughformonster(int consumemp,CharacterUI monster)
    {
        // Same rule for a monster's currentmp; the failure message names the monster.
        if (monster.currentmp >= consumemp)
        {
            monster.currentmp -= consumemp;
            
            return true;
        }
        else
        {
           clickmanager.Instance.talkfunction(monster.characterget.Name+"想要释放技能，无奈内元已经枯竭!", "red");
            return false;
        }
    }
    //自身状态添加函数
     public void addidle(int cd,string idlename)
    {
        // Each call clones a fresh idleobject and passes the duration and tag. Nothing here checks
        // whether the same tag is already present, and unlike addileformonster no target is
        // passed.
        GameObject go = GameObject.Instantiate(idleobject);
        go.GetComponent<Scriptsforidle>().getinfor(cd, idlename);
    }
    //怪物自身状态添加函数
    public void addileformonster(int cd,string idlename,CharacterUI monster)
    {
        // Like addidle, but hands the monster to getinformonster so the effect is bound to it.
        GameObject go = GameObject.Instantiate(idleobject);
        go.GetComponent<Scriptsforidle>().getinformonster(cd, idlename,monster);
    }
}
