using System.Collections.Generic;

/// <summary>
/// One recipe of the pill furnace or the smithy: up to three ingredient ids (0 for none) and the id
/// of the item it makes.
/// </summary>
public class Formula
{
    public int ResID { get; private set; }
    //需要的材料，一个id扣一份
    public List<int> NeedIdList { get; private set; }

    public Formula(int item1ID, int item2ID, int item3ID, int resID)
    {
        ResID = resID;
        NeedIdList = new List<int>();
        foreach (int id in new int[] { item1ID, item2ID, item3ID })
        {
            if (id > 0)
            {
                NeedIdList.Add(id);
            }
        }
    }

    /// <summary>
    /// True when the ids of the occupied slots hold every needed id.
    /// </summary>
    public bool Match(List<int> idList)
    {
        foreach (int id in NeedIdList)
        {
            if (!idList.Contains(id))
            {
                return false;
            }
        }
        return true;
    }
}
