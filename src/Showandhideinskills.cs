/*
 * Toggles the attached CanvasGroup between visible and blocking raycasts, and invisible and not
 * blocking, depending on whether alpha is exactly 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Showandhideinskills : MonoBehaviour
{
   public void showandhidethreepanel()
    {
        
        if (this.GetComponent<CanvasGroup>().alpha==0)
        {
            this.GetComponent<CanvasGroup>().alpha = 1;
            this.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else
        { this.GetComponent<CanvasGroup>().alpha = 0;
            this.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }

    }
}
