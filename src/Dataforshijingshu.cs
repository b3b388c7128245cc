/*
 * A statue that the player can pay up to three times. Each payment takes one coin and grants a
 * random attribute bonus through Award. It also offers a jump to a randomly chosen tile in maplist
 * through clickmanager.
 */
using UnityEngine;

public class Dataforshijingshu : MonoBehaviour
{
    public static Dataforshijingshu _instance;
    public GameObject[] maplist;
    /// <summary>
    /// Payments left. It counts down from 3, and at 0 the statue only prints a refusal.
    /// </summary>
    private int geiqiantime = 3;
    

    public static Dataforshijingshu Instance {
        get {
            return _instance;
        }
    }
    private void Awake() {
        _instance = this;
    }

    public void givemoneytome() {
        if (geiqiantime != 0) {
            Player.Instance.CoinAmount -= 1;
            clickmanager.Instance.talkfunction("你往雕像上砸了一块钱。", "green");
            // shuxing is 1 to 5 and number is 5 to 9, since the upper bounds are excluded.
            int shuxing = UnityEngine.Random.Range(1, 6);
            int number = Random.Range(5, 10);
            clickmanager.Instance.talkfunction("大风起兮嘿嘿一笑。", "yellow");
            Award.Instance.awardshuxing(shuxing, number);
            geiqiantime -= 1;
        } else {
            clickmanager.Instance.talkfunction("这个雕像已经不能起作用了。", "red");
        }
    }

    public void movetootherplace() {
        // The integer Range excludes its upper bound, so every index from 0 to Length - 1 can come
        // up.
        int mapindex = Random.Range(0, maplist.Length);
        clickmanager.Instance.movetoaplace(maplist[mapindex]);
    }
}
