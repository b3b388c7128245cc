/*
 * Slides four UI panels between two fixed local positions, one public method per panel, and each
 * call flips that panel to its other position. Every method also sets the rotation of the shared
 * icon object tankuantubiao, so the icon reflects whichever panel was toggled last rather than any
 * one panel. A panel placed anywhere other than its two expected positions is left unmoved by its
 * method.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;


public class tanchuruScripts : MonoBehaviour {

    public GameObject jinengkaung;
    /// <summary>
    /// Rotation is assigned as an absolute angle, not added, so repeated calls never accumulate:
    /// moving a panel to positive x sets -90 degrees, and moving it to negative x sets 90.
    /// </summary>
    public GameObject tankuantubiao;

    public GameObject menukuang;

    public GameObject renwukaung;

    public GameObject monsterkuang;

    // Use this for initialization
    void Start () {
	}
	
    public void IfIclickjineng()
    {
        // Unity's Vector3 equality is approximate, so a very small drift still matches, but a
        // panel further from both positions makes neither branch run.
        if (jinengkaung.GetComponent<RectTransform>().localPosition==new Vector3(-538,2,0))
        {
            Vector3 newVector3 = new Vector3(536, 2, 0);
            jinengkaung.GetComponent<RectTransform>().localPosition = newVector3;
            tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(new Vector3(0, 0, -90));
        }
        else if(jinengkaung.GetComponent<RectTransform>().localPosition == new Vector3(536, 2, 0))
        {
            Vector3 newVector3 = new Vector3(-538, 2, 0);
            jinengkaung.GetComponent<RectTransform>().localPosition = newVector3;
            tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(new Vector3(0, 0, 90));
        }
    }

    public void IfIclickmenu()
    {
        if (menukuang.GetComponent<RectTransform>().localPosition == new Vector3(-538, 2, 0))
        {
            Vector3 newVector3 = new Vector3(536, 2, 0);
            menukuang.GetComponent<RectTransform>().localPosition = newVector3;
            tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(new Vector3(0, 0, -90));
        }
        else if (menukuang.GetComponent<RectTransform>().localPosition == new Vector3(536, 2, 0))
        {
            Vector3 newVector3 = new Vector3(-538, 2, 0);
            menukuang.GetComponent<RectTransform>().localPosition = newVector3;
            tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(new Vector3(0, 0, 90));
        }
    }

    public void IfIclickrenwu()
    {
        // The character and monster panels use x of ±235 with y of 0, instead of the ±538 and y of
        // 2 used by the first two panels.
        if (renwukaung.GetComponent<RectTransform>().localPosition == new Vector3(-235, 0, 0))
        {
            Vector3 newVector3 = new Vector3(235, 0, 0);
            renwukaung.GetComponent<RectTransform>().localPosition = newVector3;
            tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(new Vector3(0, 0, -90));
        }
        else if (renwukaung.GetComponent<RectTransform>().localPosition == new Vector3(235, 0, 0))
        {
            Vector3 newVector3 = new Vector3(-235, 0, 0);
            renwukaung.GetComponent<RectTransform>().localPosition = newVector3;
            tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(new Vector3(0, 0, 90));
        }
    }

    public void IfIclickmonsterkuang()
    {
        // Checks the positive position first, the reverse of the other methods, but the outcome is
        // the same: from 235 it moves to -235 and the icon turns to 90 degrees.
        if (monsterkuang.GetComponent<RectTransform>().localPosition == new Vector3(235, 0, 0))
        {
            Vector3 newVector3 = new Vector3(-235, 0, 0);
            monsterkuang.GetComponent<RectTransform>().localPosition = newVector3;
            tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(new Vector3(0, 0, 90));
        }
        else if (monsterkuang.GetComponent<RectTransform>().localPosition == new Vector3(-235, 0, 0))
        {
            Vector3 newVector3 = new Vector3(235, 0, 0);
            monsterkuang.GetComponent<RectTransform>().localPosition = newVector3;
            tankuantubiao.GetComponent<RectTransform>().rotation = Quaternion.Euler(new Vector3(0, 0, -90));
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
