/*
 * Plain container of progress flags and two counters, with no behaviour of its own.
 */
using UnityEngine;

/// <summary>
/// 任务进度
/// </summary>
public class Mission
{
    public bool isfindyunwai;
    public bool isfindqinghexi;
    public bool isfindfeiqikuangchan;
    public bool isfinddahuangye;
    public bool isfindshilihuangshang;
    /// <summary>
    /// The two counters are stored as given, with no range check.
    /// </summary>
    public int adventruetimes;
    public int worktimes;
    public bool iskillnigui;
    public bool isfindbody;
    public bool isdefeatdog;
    public bool isdefeatgrandepa;
    public bool iskilltendog;
    public bool isgivehammer;
    public bool iskillwhitecat;
    public bool isgivefur;
    public bool iskillguanjia;
    public bool iskilllingzhong;
    /// <summary>
    /// Arguments map positionally onto the fields in declaration order, so callers must pass all
    /// seventeen in that order; the last one, beatxiaoyao, sets iskilllingzhong.
    /// </summary>
    public Mission(bool yunwai, bool qinghe, bool feiqi, bool dahuan, bool shili, int adventruetimes, int worktimes, bool nigui, bool findbody, bool featdog, bool featgrandpa, bool tendog, bool givehammer, bool beatcat, bool givefur, bool beatguanjia, bool beatxiaoyao)
    {
        this.isfindyunwai = yunwai;
        this.isfindqinghexi = qinghe;
        this.isfindfeiqikuangchan = feiqi;
        this.isfinddahuangye = dahuan;
        this.isfindshilihuangshang = shili;
        this.adventruetimes = adventruetimes;
        this.worktimes = worktimes;
        this.iskillnigui = nigui;
        this.isfindbody = findbody;
        this.isdefeatdog = featdog;
        this.isdefeatgrandepa = featgrandpa;
        this.iskilltendog = tendog;
        this.isgivehammer = givehammer;
        this.iskillwhitecat = beatcat;
        this.isgivefur = givefur;
        this.iskillguanjia = beatguanjia;
        this.iskilllingzhong = beatxiaoyao;
    }
    /// <summary>
    /// Leaves every flag false and both counters zero.
    /// </summary>
    public Mission()
    {
    }
}
