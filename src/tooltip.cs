using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a given description in the assigned Text.
/// </summary>
public class tooltip : MonoBehaviour {

    public Text showdescrition;

    // Use this for initialization
    void Start () {
    }

    /// <summary>
    /// Replaces the whole text; no text is appended.
    /// </summary>
    public void showtext(string detext)
    {
        showdescrition.text = detext;
    }

    // Update is called once per frame
    void Update () {
		
	}
}
