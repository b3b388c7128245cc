using UnityEngine;
using UnityEngine.UI;

//背包显示攻防用，界面一打开（新游戏时）背包栏不可操作
public class other : MonoBehaviour {
    //背包UI界面物体实例化
    public GameObject bagpanel;
    // Start is called before the first frame update
    void Start()
    {
        // Blocking raycasts as well as setting alpha 0 keeps the hidden bag from receiving clicks.
        // Slot click handling also treats alpha 0 as "bag closed".
        bagpanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        bagpanel.GetComponent<CanvasGroup>().alpha = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
