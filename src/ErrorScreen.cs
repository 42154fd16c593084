/*
 * Once doShow is set, the first physics step moves this object 2 units ahead of the main camera
 * and under the camera's parent, and done stops it repeating. Clicking it reloads scene 0.
 */
using UnityEngine;

public class ErrorScreen : MonoBehaviour {
	
	public float c_alpha = 4.0f;
	public Texture2D tex;
	float sizeX, sizeY, difference;
	public bool doShow;
	bool done = false;
	
	void FixedUpdate() {
		if(doShow && !done) {
			transform.position = GameObject.Find("Main Camera").transform.position+new Vector3(0,0,2);
			transform.parent = GameObject.Find("Main Camera").transform.parent;
			done = true;
		}
	}
	
	void OnMouseDown() {
		Application.LoadLevel(0);
	}
}
