/*
 * Shifts the object with device tilt. Accelerometer x, and y plus 1, are smoothed over about 0.1 s
 * and scaled by multiplier, so a y reading of -1 gives a vertical offset of 0.
 */
using UnityEngine;

public class Patrallax : MonoBehaviour {
	
	float VX;
	float VY;
	float X;
	float Y;
	public float multiplier = 1;
	
	void FixedUpdate(){
		X = Mathf.SmoothDamp(X, Input.acceleration.x, ref VX, 0.1f);
		Y = Mathf.SmoothDamp(Y, Input.acceleration.y+1, ref VY, 0.1f);
		transform.localPosition = new Vector3(X*multiplier, Y*multiplier, transform.localPosition.z);
	}
}
