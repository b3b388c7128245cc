/*
 * Runs an encounter with four breakable pillars and a water spirit. Each broken pillar hurts the
 * player, and the fourth one lowers the spirit's CharacterUI health to 1000. It also scatters one
 * to three corpse copies into the scene-object container.
 */
using UnityEngine;

public class Dataforxueshui : MonoBehaviour
{
    public static Dataforxueshui _instance;
    public GameObject shiti;
    public GameObject wangzuo;

    private int zhuzi = 4;

    public CharacterUI shuiling;

    public static Dataforxueshui Instance {
        get {
            return _instance;
        }
    }
    private void Awake() {
        _instance = this;
    }

    public void destroyzhuzi(GameObject zhuziget) {
        // Turns the count still standing into a 1-based ordinal: with 4 left this is 1, and with 1
        // left it is 4.
        int ordinal = 4 - zhuzi+1;
        clickmanager.Instance.talkfunction("你打破了第" + ordinal + "根柱子。", "red");
        zhuzi--;
        // Damage ranges from 100 to 399. HP that lands exactly on 0 takes the survive branch.
        int shanghai = Random.Range(100, 400);
        Player.Instance.currenthp -=shanghai;
        if (Player.Instance.currenthp <0) {
            Player.Instance.currenthp = 0;
            Player.Instance.state = Player.zhuantaiputong.die;
            clickmanager.Instance.talkfunction("你被血水神柱击中，当场死亡。", "red");
            Player.Instance.ifstateisdie();
        } else {
            clickmanager.Instance.talkfunction("你被血水神柱击中，失去"+shanghai+"点气血。", "red");
        }
        Destroy(zhuziget);
        // This matches only on the fourth break. Further calls push zhuzi below 0 and never reach
        // it again.
        if (zhuzi == 0) {
            shuiling.uimaxhp = 1000;
            shuiling.currenthp = 1000;
            clickmanager.Instance.talkfunction("失去了血水神柱的支撑，青溪水灵的力量被削弱了。", "yellow");
        }
    }

    public void setshiti() {
        // count is 1, 2 or 3.
        int count = Random.Range(1, 4);
        for (int i = 0; i < count; i++) {
            GameObject corpse = Instantiate(shiti);
            corpse.transform.SetParent(GameObject.Find("场景物体模块").transform);
            corpse.transform.localPosition = Vector3.zero;
        }
    }
}
