/*
 * Drives a radial cooldown overlay. onclick fills the image and starts draining it, Update lowers
 * it by 1/cdtime per second, and the button stays disabled until the fill drops below 0.02.
 */
using UnityEngine;
using UnityEngine.UI;

/*技能CD显示*/
public class SkillCD : MonoBehaviour
{
    private int cdtime;

    public Image image;

    private int index;

    private bool iscold;

    // Use this for initialization
    void Start()
    {
        image.fillAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
        if (iscold == true)
        {
          
            // Needs a positive cdtime from setcdtime; with cdtime 5 the fill drops 0.2 per second,
            // about 4.9 seconds from full to re-enabled.
            image.fillAmount -= (1 / (float)cdtime) * Time.deltaTime;
            if (image.fillAmount < 0.02f)
               {
                    iscold = false;
               }
        }
         

        if (image.fillAmount < 0.02f)
        {
            GetComponent<Button>().enabled = true;
        }
        else
        {
            GetComponent<Button>().enabled = false;
        }
    }
	
    //设定间隔时间
    public void setcdtime(int CD)
    {
        cdtime = CD;
    }
    //按下技能后的技能转圈动作
    public void onclick()
    {
        image.fillAmount = 1;
        iscold = true;
    }

}
