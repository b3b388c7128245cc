/*
 * Shows a colored message in its text, then destroys its own object half a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tip : MonoBehaviour
{
   public Text tiptext;

    private void Start()
    {
     
    }
    private void Update()
    {
    }

    public void gettalk(string content,string color)
    {
 
        tiptext.text = $"<color={color}>{content}</color>";
        Destroy(this.gameObject, 0.5f);
    }
}
