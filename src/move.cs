/*
 * A 2D take on tile movement with a camera that follows the player. FixedUpdate eases the camera
 * toward target plus the offset captured at Start. On a left click, Update point-tests Physics2D
 * at the mouse, and if the tile is close enough it names the region, swaps tile objects between
 * frontobj and mapthingbg, moves the player, logs a random entry phrase and shows the tile's
 * description. Update also keeps playerinstance under mapthingbg and empties its own log once it
 * grows long.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class move : MonoBehaviour
{
    public GameObject Playerget;
    public Transform target;
    public Text textshow;
    public GameObject maincotroller;
    private int position;
    public GameObject textdescrption;

    public GameObject mapthingbg;
    /// <summary>
    /// The tile whose children now sit in mapthingbg. It is null until the first move.
    /// </summary>
    private GameObject frontobj;

    private static move _instance;
    private Vector3 offset;
    public float smoothvelocity = 5f;

    public static move Instance {
        get {
            return _instance;
        }
    }


    void Start()
    {
        Playerget = GameObject.FindGameObjectWithTag("Player");
        // The offset is captured once, so the camera keeps its starting distance from target.
        offset = transform.position - target.transform.position;
        textdescrption = GameObject.Find("maptext");
        frontobj = null;
    }

    private void Awake() {
        _instance = this;
    }
    void Update()
    {
        if (GameObject.Find("playerinstance").transform.parent != GameObject.Find("mapthingbg")) {
            GameObject.Find("playerinstance").transform.SetParent(GameObject.Find("mapthingbg").transform);
        }
        if (textshow.text.Length > 1000) {
            // Past 1000 characters the log is emptied completely.
            textshow.text = string.Empty;
        }
        if (Input.GetMouseButtonDown(0)) {
            RaycastHit2D hit;
            // A zero direction turns the 2D raycast into a point test at the clicked world
            // position.
            hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
           

            if (hit.collider!=null) {
                Vector3 nextposition;
                nextposition = hit.transform.position - Playerget.transform.position;

                // Squared distance, with the player's z of -0.3 in it: the 1.1 cutoff admits the
                // player's own tile and the tiles one unit away along an axis (1.09).
                if (nextposition.sqrMagnitude < 1.1f) {
                    // The region name comes from the clicked tile's position before anything is
                    // moved.
                    showmainPlace(hit.collider.transform.position);


                    // The previous tile's objects go back before frontobj is replaced, the same
                    // order clickmanager uses.
                    if (frontobj != null) {
                        setchild2(frontobj);
                    }
                    frontobj = hit.collider.gameObject;
                    // z is forced to -0.3, the value the distance cutoff above assumes.
                    Playerget.transform.position = new Vector3(hit.transform.position.x, hit.transform.position.y, -0.3f);
                    foreach (Transform childs in GameObject.Find("showoperatetip").transform) {
                        Destroy(childs.gameObject);
                    }
                    Player.Instance.Objectget = null;
                    // Clicking the player's own collider still runs the steps above, with the
                    // player treated as the tile, and then prints a prompt instead of an entry
                    // phrase.
                    if (hit.collider.name != "Player") {
                        talkfunction(randomjinrufunction() + hit.collider.name + "。");
                    } else if (hit.collider.name == "Player") {
                        this.talkfunction("你想要去哪里呢？");
                    }
                    setchild(hit.collider.gameObject);
                    maincotroller.GetComponent<Scrollbar>().value = 0f;
                    textdescrption.GetComponent<Text>().text = InventoryManager.Instance.returndescription(hit.collider.name);

                }
            }
        }
    }

    private void FixedUpdate() {
        Vector3 target3position = target.position + offset;
        // In FixedUpdate, deltaTime is the fixed step (0.02 by default), so the factor is 5 × 0.02
        // = 0.1. The camera closes about a tenth of the gap on each step.
        transform.position = Vector3.Lerp(transform.position, target3position, smoothvelocity * Time.deltaTime);
    }

    private void setchild(GameObject tile) {
        List<GameObject> children = new List<GameObject>();
        foreach (Transform son in tile.transform) {
            children.Add(son.gameObject);
        }
        foreach (GameObject child in children) {
            child.transform.SetParent(mapthingbg.transform);
        }
    }

    private void setchild2(GameObject tile) {
        List<GameObject> children = new List<GameObject>();
        foreach (Transform son in mapthingbg.transform) {
            // playerinstance stays in mapthingbg, and all its other children go back to the tile.
            if (son.transform.name != "playerinstance") {
                children.Add(son.gameObject);
            }
        }
        foreach (GameObject child in children) {
            child.transform.SetParent(tile.transform);
        }
    }

    private string randomjinrufunction() {
        // The upper bound of an integer Range is excluded, so roll is 1, 2 or 3.
        int roll = UnityEngine.Random.Range(1, 4);
        if (roll == 1) {
            return "你信步走入了";
        }
        else if (roll == 2) {
            return "你小心的来到";
        }
        else {
            return "你漫不经心的踏入";
        }
    }

    private string judgename(string name) {
        return InventoryManager.Instance.returndescription(name);
    }

    public void talkfunction(string content) {
        textshow.text += content + "\n";
    }

    /// <summary>
    /// 设立大地图概念
    /// </summary>
    public void showmainPlace(Vector3 position) {
        // Checked in order: x above -1.9 with y below 10 is 桃源村, otherwise x strictly between
        // -10.4 and -7.5 is 虚空之境地, and anything else is 未知秘境. For example, (0, 12) fails both
        // tests and gets 未知秘境.
        if (position.x > -1.9f && position.y < 10f) {
            GameObject.Find("mainplacename").GetComponent<Text>().text = "桃源村";
        } else if ((position.x > -10.4f && position.x < -7.5f)) {
            GameObject.Find("mainplacename").GetComponent<Text>().text = "虚空之境地";
        } else {
            GameObject.Find("mainplacename").GetComponent<Text>().text = "未知秘境";
        }
    }
}
