/*
 * Empty camera component: its constructor, Start and Update do nothing.
 */
using UnityEngine;

public class Cameramanager : MonoBehaviour {

	public Cameramanager()
	{

	}

	void Start () {
		
	}
	
	void Update () {
		
	}

	
}
