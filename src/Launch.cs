/*
 * Rolls two random attribute sets for a new character and, when creation is valid, copies them
 * into the Player singleton. The Random button handler fills the ten private stat fields and sets
 * a flag. The Create handler then checks the name and that flag before it copies the stats, shows
 * the name and posts the opening story lines through clickmanager.
 */
using UnityEngine;
using UnityEngine.UI;

public class launch : MonoBehaviour {
    public static launch _instance;
    //战斗属性Text组件
    public Text zhandoutext;
    //先天属性Text组件
    public Text xiantiantext;
    public Text playername;
    public Text playershowname;
    //标记是否初始化了随机属性
    private bool ischushihuashuju;
    //气力
    private int qili;
    //灵动
    private int lingdong;
    //洞察
    private int dongcha;
    //狂暴
    private int kuangbao;
    //护体
    private int huti;
    //格挡
    private int gedang;
    //福运
    private int fuyun;
    //财缘
    private int caiyuan;
    //武道
    private int wudao;
    //明悟
    private int mingwu;
    //可以任何脚本获取的实例化
    public static launch Instance {
        get { return _instance; }
    }
    private void Start() {
        // Instance returns null until this Start has run, so other scripts must not read it before
        // then.
        _instance = this;
    }
    //战斗属性函数,随机并且赋予Text组件
    private void randomzhandoushuxing() {
        while(true) {
            // Random.Range with int arguments excludes the upper bound, so each of these five
            // stats is 10 to 14.
            qili = Random.Range(10, 15);
            lingdong = Random.Range(10, 15);
            dongcha = Random.Range(10, 15);
            kuangbao = Random.Range(10, 15);
            huti = Random.Range(10, 15);
            // The six combat stats always sum to 70, and the loop rerolls until the remainder is
            // at least 10. For example, 12+11+13+10+14=60 leaves 10 and is kept, while five 14s
            // leave 0 and are rolled again.
            gedang = 70 - qili - lingdong - dongcha - kuangbao - huti;
            if (gedang >= 10) {
                zhandoutext.text = string.Format("气力:{0}    灵动:{1}    洞察:{2}\n\n狂暴:{3}    护体:{4}    格挡:{5}", qili, lingdong, dongcha, kuangbao, huti, gedang);
                break;
            }
        }
    }
    //先天属性函数随机并且赋予Text组件
    private void randomxiantianshuxing() {
        fuyun = Random.Range(2, 6);
        caiyuan = Random.Range(2, 6);
        wudao = Random.Range(2, 6);
        // Each roll above is 2 to 5, so this stat takes 15 minus their sum and ranges from 0 to 9.
        // For example, rolls of 2, 3 and 4 give 6.
        mingwu = 15 - fuyun - caiyuan - wudao;
        xiantiantext.text = string.Format("福运:{0}    财缘:{1}\n\n武道:{2}    明悟:{3}", fuyun, caiyuan, wudao, mingwu);
    }
    //按钮触发函数，当点击“随机”按钮时触发
    public void randomall() {
        randomxiantianshuxing();
        randomzhandoushuxing();
        // originshuxing refuses to create the character until this flag is set. Rerolling
        // overwrites all ten values.
        ischushihuashuju = true;
    }
    //按钮触发函数，当点击“创建”时触发，初始化数据并且返回是否创建成功
    public bool originshuxing() {
        bool ischenggong = false;
        // The checks run in this order and only the first failure is reported. Player is written
        // only when every check passes, which is also the only case that returns true.
        if(playername.text == string.Empty) {
            InventoryManager.Instance.tiptalk("请写下尊姓大名！");
        }
        else if(playername.text.Length > 5) {
            InventoryManager.Instance.tiptalk("名字不规范。");
        }
        else if(ischushihuashuju == false) {
            InventoryManager.Instance.tiptalk("请随机属性！");
        }
        else {
            Player.Instance.Playername = playername.text;
            playershowname.text = playername.text;
            Player.Instance.basicQili = qili;
            Player.Instance.basicLingdong = lingdong;
            Player.Instance.basicDongcha = dongcha;
            Player.Instance.basicKuangbao = kuangbao;
            Player.Instance.basicHuti = huti;
            Player.Instance.basicGedang = gedang;
            Player.Instance.basicfuyun = fuyun;
            Player.Instance.basiccaiyuan = caiyuan;
            Player.Instance.basicwudao = wudao;
            Player.Instance.basicmingwu = mingwu;
            ischenggong = true;
            clickmanager.Instance.talkfunction("你神魂刺痛，忽然浑身战栗，从一处偏僻的野外醒过来，身上一丝不挂，再看向四周景色，不免陷入无尽茫然之中。", "green");
            clickmanager.Instance.talkfunction("你看到南方似乎有一处破茅屋有袅袅炊烟。", "yellow");
        }
        return ischenggong;
    }
}
