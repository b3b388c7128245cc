/*
 * Handles two scripted objects on one map area: statue buttons that spawn a boss copy, and a slide
 * that carries the player from one of four fixed spots to a matching tile. Both pass messages and
 * movement to clickmanager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dataformap : MonoBehaviour
{
    public static Dataformap _instance;
    public GameObject[] maplist;
    public static Dataformap Instance {
        get {
            return _instance;
        }
    }
    private void Awake() {
        _instance = this;
    }

    /// <summary>
    /// Counts statue breaks. It only rises while it is 0, so it stays at 1, and every break after
    /// the first spawns a boss.
    /// </summary>
    private int iskillshadow;
    public GameObject shuyaoboss;

    public void setshuyaoboss(GameObject button) {
        if (iskillshadow == 0) {
            iskillshadow++;
            clickmanager.Instance.talkfunction("你打碎了一个妖树雕像，一股妖气尖叫着飞了出去。","green");
        } else {
            // maplist needs at least five entries, because index 4 receives the boss.
            reproducemonster(shuyaoboss, maplist[4]);
            clickmanager.Instance.talkfunction("你打碎了又一个妖树雕像，妖树忽然震动起来，似乎树顶发生了什么。", "green");
        }
        Destroy(button);
    }
    public void reproducemonster(GameObject monsterget,GameObject map) {
        GameObject target = Instantiate(monsterget);
        target.transform.SetParent(map.transform);
        target.transform.localPosition = Vector3.zero;
        // Setting the prefab's name drops the "(Clone)" suffix that Instantiate adds, so the copy
        // and its label match the prefab.
        target.name = monsterget.name;
        // GetComponentInChildren returns the first Text found on the copy or its children, so the
        // prefab needs one.
        target.GetComponentInChildren<Text>().text = monsterget.name;
    }
    public void movetootherplace() {
        if (CharacterPanel.Instance.TernalLingdong >= 100) {
            // Unity's Vector3 equality allows only a tiny float error, so the player must stand on
            // one of these exact spots. Any other position does nothing and logs nothing, even
            // with enough lingdong.
            if (Player.Instance.transform.position == new Vector3(-19f, -10f, -0.2f)) {
                clickmanager.Instance.movetoaplace(maplist[0]);
            } else if (Player.Instance.transform.position == new Vector3(-17f, -10f, -0.2f)) {
                clickmanager.Instance.movetoaplace(maplist[1]);
            } else if (Player.Instance.transform.position == new Vector3(-19f, -12f, -0.2f)) {
                clickmanager.Instance.movetoaplace(maplist[2]);
            } else if (Player.Instance.transform.position == new Vector3(-17f, -12f, -0.2f)) {
                clickmanager.Instance.movetoaplace(maplist[3]);
            }
        } else {
            clickmanager.Instance.talkfunction("你的身法太低了，没有办法滑过去。","red");
        }
    }
}
