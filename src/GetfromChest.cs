/*
 * Represents a chest that can be opened once. At Start, setitem rolls which candidate IDs from
 * itemarry it really contains; getitem moves those into the Knapsack, and getmoney adds a
 * randomized coin amount. Both set the same haveopen flag, so using either one makes the other
 * report the chest as already opened.
 */
using UnityEngine;

public class GetfromChest : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so with several chests it points to the last one awakened.
    /// </summary>
    public static GetfromChest _instance;

    public int[] itemarry;//箱子里有多个物品。随机生成。
    /// <summary>
    /// The fixed size of 5 caps how many items can drop; successful rolls past the fifth are
    /// dropped.
    /// </summary>
    private int[] getitemarry= {-1,-1,-1,-1,-1 };//真正得到的物品

    public int money;

    private bool haveopen;//宝箱打开过了
    // Start is called before the first frame update
    void Start()
    {
        setitem();
    }

    public static GetfromChest Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    public void setitem()
    {
        int index = 0;
        for (int i = 0; i < itemarry.Length;i++)
        {
            // Integer Random.Range excludes the upper bound, so roll is 1 to 5 and each candidate
            // is kept with a 1 in 5 chance.
            int roll = Random.Range(1, 6);
            if (roll == 1 && index < getitemarry.Length)
            {
                getitemarry[index] = itemarry[i];
                index++;
            }
        }
    }

    public void getitem()
    {
        if (!haveopen)
        {
            int emptycount = 0;
            foreach (int item in getitemarry)
            {
                // -1 marks an unused entry; when all entries are -1 the chest reports that it is
                // empty.
                if(item!=-1)
                {
                    Item tempitem = InventoryManager.Instance.GetItemById(item);
                    clickmanager.Instance.talkfunction("你得到了" + tempitem.Name + "。", "green");

                    Knapsack.Instance.StoreItem(tempitem);
                }
                else
                {
                    emptycount++;
                }
            }
            if(emptycount==getitemarry.Length)
            {
                clickmanager.Instance.talkfunction("这个箱子空空如也，啥也没有。", "green");
                
            }
            haveopen = true;
        }
        else if(haveopen)
        {
            clickmanager.Instance.talkfunction("这里已经打开过了。", "red");
        }        
    }




    public void getmoney()
    {
        if (!haveopen)
        {
            // percent is 87 to 142 and bonus 1 to 8; money 100 with percent 120 gives 120, plus
            // bonus 5 gives 125, and integer division drops fractions.
            int percent = Random.Range(87, 143);
            money = money * percent / 100;
            int bonus = Random.Range(1, 9);
            money = money + bonus;
            Player.Instance.CoinAmount += money;
            clickmanager.Instance.talkfunction("你得到了" + money + "的碎灵石。", "yellow");
            haveopen = true;
        }
        else if (haveopen)
        {
            clickmanager.Instance.talkfunction("这里已经打开过了。", "red");
        }
    }
}
