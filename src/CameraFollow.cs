/*
 * Each frame eases the camera's x and y toward the followed object, aiming two units below it, and
 * leaves z unchanged.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {


	 public GameObject  objectToFollow;
	 public float speed = 2.0f;

	// Update is called once per frame
	void Update () {
		
		// With speed 2 at 60 fps the step is about 0.033, so each frame closes roughly 3% of the
		// remaining gap.
		float step = speed * Time.deltaTime;
		
		Vector3 temppos = gameObject.transform.position;
		
		temppos.y = Mathf.Lerp(gameObject.transform.position.y,objectToFollow.transform.position.y-2,step);
		
		temppos.x = Mathf.Lerp(gameObject.transform.position.x,objectToFollow.transform.position.x,step);
		
		gameObject.transform.position = temppos;
		
	}
	
}
