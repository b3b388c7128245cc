/*
 * Appends a running status log to one UI Text on the device: the clock once a minute, and the
 * battery level and network reachability every five minutes. Start launches three independent
 * coroutines that all append to textlog, so the text keeps growing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class BatteryAndTime : MonoBehaviour
{
    // 要打印的不同TEXT
    public Text textlog;


    // 开始执行
    void Start()
    {
        // Coroutines are started by method name, so these strings must match the method names
        // exactly.
        StartCoroutine("UpdataTime");
        StartCoroutine("UpdataBattery");
        StartCoroutine("UpdataNetWorker");
       
    }

    // 更新时间
    private IEnumerator UpdataTime()
    {
        DateTime time = DateTime.Now;
        textlog.text +=string.Format("{0}:{1:D2}", time.Hour, time.Minute);
        
        // Waits until the next whole minute. At 10:15:42 this waits 18 seconds, so the later lines
        // land near :00.
        yield return new WaitForSeconds( 60 - time.Second);

        while (true)
        {
            DateTime now = DateTime.Now;
            textlog.text +="\n当前系统时间:"+string.Format("{0}:{1:D2}", now.Hour, now.Minute);
            yield return new WaitForSeconds(60);
        }
    }

    // 更新手机电量
    private IEnumerator UpdataBattery()
    {
        while (true)
        {
            textlog.text +="\n当前手机电量:"+GetBatteryLevel();
            yield return new WaitForSeconds(300);
        }
    }

    //捕获网络连接
    private IEnumerator UpdataNetWorker()
    {
        while (true)
        {
           
            GetNetWoker();
            yield return new WaitForSeconds(300);
        }
    }

    /// <summary>
    /// Returns the percentage read from the Android sysfs battery file. It returns -1 when reading
    /// or parsing throws for any reason, for example on a platform without that file.
    /// </summary>
    int GetBatteryLevel()
    {
        try
        {
            //在安卓手机上能够获得手机电量的关键函数
            string sBat = File.ReadAllText("/sys/class/power_supply/battery/capacity");
            return int.Parse(sBat);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log("读取失败; " + e.Message);
        }

        return -1;
    }
    //捕获网络连接参数函数调用
    void GetNetWoker()
    {
        // The label is appended first in every case, and only the three reachability states below
        // add text after it.
        NetworkReachability state = Application.internetReachability;
        textlog.text += "\n当前网络状态:";
        if (state == NetworkReachability.NotReachable)
            textlog.text += "网络不可用状态";
        else if (state == NetworkReachability.ReachableViaLocalAreaNetwork)
            textlog.text += "当用户使用WiFi或网线时";
        else if (state == NetworkReachability.ReachableViaCarrierDataNetwork)
            textlog.text += "当用户使用移动网络时";
    }
}
