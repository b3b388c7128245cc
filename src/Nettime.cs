/*
 * Fetches a time string from the web address in timeurl and turns it into a local DateTime. Awake
 * publishes the component as Instance, Start makes one fetch as a coroutine, and readtimetodata
 * and savetimetodata each fetch again synchronously before converting the stored digits with
 * GetTime. Every fetch keeps ten characters from index 2 as a count of seconds.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Net.Sockets;
using UnityEngine.Networking;

/// <summary>
/// 获得网络时间
/// </summary>
public class Nettime : MonoBehaviour
{
    public static Nettime _instance;
    //时间服务的地址
    public string timeurl = "http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1";
    string time;
    public static Nettime Instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
    }
    //获得网络时间
	// Use this for initialization
	IEnumerator Start ()
    {
        WWW webTime = new WWW(timeurl);
        yield return webTime;
        if(webTime.text!=null)
        {
            string gettimetext = webTime.text;
            // Substring(2, 10) needs at least 12 characters; a shorter reply leaves time
            // unchanged.
            if (gettimetext != null && gettimetext.Length >= 12)
            {
                time = gettimetext.Substring(2, 10);
            }
        }
    }
	// Update is called once per frame
	public void  Update ()
    {

    }
    /// <summary>
    /// readtime and savetime differ only in the message shown once a reply is stored.
    /// </summary>
    IEnumerator readtime()
    {
        WWW webTime = new WWW(timeurl);
        yield return webTime;
        if (webTime.text != null)
        {
            string gettimetext = webTime.text;
            if (gettimetext != null && gettimetext.Length >= 12)
            {
                time = gettimetext.Substring(2, 10);
                Debug.Log(time);
                Debug.Log("返回的字符是" + gettimetext);
                clickmanager.Instance.talkfunction("读取完毕。", "blue");
            }
        }
    }
    IEnumerator savetime()
    {
        WWW webTime = new WWW(timeurl);
        yield return webTime;
        if (webTime.text != null)
        {
            string gettimetext = webTime.text;
            if (gettimetext != null && gettimetext.Length >= 12)
            {
                time = gettimetext.Substring(2, 10);
                Debug.Log(time);
                Debug.Log("返回的字符是" + gettimetext);
                clickmanager.Instance.talkfunction("储存完毕。", "blue");
            }
        }
    }
    public string readtimetodata()
    {
        // The fetch runs to its end first, so the value is the time just fetched. If that fetch
        // fails, it is the time of an earlier one, or empty if none has arrived.
        fetchnow(readtime());
        string returntime=string.Empty;
        if (time != null)
        {
            returntime = Convert.ToString(GetTime(time));
        }
        return returntime;
    }
    public string savetimetodata()
    {
        fetchnow(savetime());
        string returntime = string.Empty;
        if (time != null)
        {
            returntime = Convert.ToString(GetTime(time));      
        }
        return returntime;
    }
    //等这次取时走完再往下，像读档时等WWW一样
    void fetchnow(IEnumerator fetch)
    {
        // Each MoveNext runs the coroutine to its yield, whose Current is the WWW, and the inner
        // loop spins on the main thread until it is done; the next MoveNext runs the rest and
        // returns false.
        while (fetch.MoveNext())
        {
            while (!((WWW)fetch.Current).isDone)
            {
            }
        }
    }
    //接受一个string类型的参数,返回一个DateTime类型的格式时间(北京时间)
    public DateTime GetTime(string timeStamp)
    {
        //得到1970年的时间戳
        System.DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Appending seven zeros multiplies seconds by ten million, the number of 100-nanosecond
        // ticks in a second, so "1000000000" becomes 10,000,000,000,000,000 ticks added to the
        // epoch in local time.
        long lTime = long.Parse(timeStamp+"0000000");
        TimeSpan toNow = new TimeSpan(lTime); //这个是时间戳
        DateTime dtResult = dtStart.Add(toNow);
        return dtResult;
    }

}
