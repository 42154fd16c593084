/*
 * Spins a loading icon 30 degrees about z every 0.2 s, a full turn every 2.4 s.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	void Start () {
		InvokeRepeating("Rotate",0.0f,0.2f);
	}

	void Rotate () {
		gameObject.transform.localEulerAngles -= new Vector3(0f,0f,30f);
	}
}
