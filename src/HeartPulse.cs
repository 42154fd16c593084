/*
 * Makes the heart wobble: every 0.03 s the angle grows 10 degrees, and x and y scale swing up to
 * 0.2 around 4.7 (x by cosine, y by negative sine). The start delay is 14 divided by the Casella's
 * day, so day 1 waits 14 s and day 14 waits 1 s.
 */
using UnityEngine;

public class HeartPulse : MonoBehaviour {

	float Xangle, Yangle;
	// Use this for initialization
	void Start () {
		Xangle = Random.Range(0,360);
		InvokeRepeating("Pulse",14f/GetComponent<Casella>().giornoCasella,0.03f);
	}

	void Pulse () {
		Xangle+=10f;
		Yangle = Xangle + 180f;
		float x = Mathf.Cos(Xangle*Mathf.Deg2Rad)/5;
		float y = Mathf.Sin(Yangle*Mathf.Deg2Rad)/5;
		transform.localScale = new Vector3(4.7f+x,4.7f+y,4.7f);
	}
}
