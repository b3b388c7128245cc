using UnityEngine;

/// <summary>
/// This is an empty component, and Start and Update do nothing.
/// </summary>
public class Canmapwalkin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
