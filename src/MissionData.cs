/*
 * Holds quest progress as string keys mapped to integers, seeded to 0 at Awake and reached through
 * a static instance. Kill events set the matching flag to 1 by enemy name, and judgemission
 * reports whether a flag equals 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionData : MonoBehaviour
{
   public static MissionData _instance;
    public int isfirst = 1;
    public Dictionary<string, int> missiondic = new Dictionary<string, int>();
    public static MissionData Instance { get { return _instance; } }

    public void MissionSave()
    {
        // Uses Add, so calling this a second time on the same dictionary throws on the duplicate
        // keys; Awake calls it once.
        missiondic.Add("isgivemoney", 0);
        missiondic.Add("iskillnigui", 0);
        missiondic.Add("isgetfromshiti", 0);
        missiondic.Add("iskilldog", 0);
        missiondic.Add("iskillguanjia", 0);
        missiondic.Add("iskilllimao", 0);
        missiondic.Add("isdefeatgra", 0);
        missiondic.Add("isgivehamer", 0);
        missiondic.Add("iskillperi", 0);
        missiondic.Add("isfinddocter", 0);
        missiondic.Add("iscanpass", 0);
        missiondic.Add("isfindyunwai", 0);
        missiondic.Add("isfindfeiqi", 0);
        missiondic.Add("isfinddahuang", 0);
        missiondic.Add("isfindqinghe", 0);
        missiondic.Add("isfindshili", 0);
        missiondic.Add("worktime", 0);
        missiondic.Add("advantruetime", 0);
    }
    private void Awake()
    {
        // Instance is set here, so it is null before this Awake runs.
        _instance = this;
        MissionSave();
    }

    /// <summary>
    /// Maps an enemy name to its flag; a null or unlisted name changes nothing.
    /// </summary>
    public void changemissionidlebykill(string missionname)
    {
        if (missionname != null)
        {
            switch (missionname)
            {
                case "大黑狗":
                    Instance.missiondic["iskilldog"] = 1;
                    break;
                case "泥鬼":
                    Instance.missiondic["iskillnigui"] = 1;
                    break;
                case "守矿老人":
                    Instance.missiondic["isdefeatgra"] = 1;
                    break;
                case "牛家管家":
                    Instance.missiondic["iskillguanjia"] = 1;
                    break;
                case "雪狸猫":
                    Instance.missiondic["iskilllimao"] = 1;
                    break;
                case "林中小妖":
                    Instance.missiondic["iskillperi"] = 1;
                    break;
            }
        }
    }

    public bool judgemission (string missionname)
    {
        // The indexer throws KeyNotFoundException for a name not seeded in MissionSave.
        if (missiondic[missionname] == 1)
            return true;
        return false;
    }
}
