using UnityEngine;

public class DestroyDependent : MonoBehaviour {

	public bool destroyOnStandalone;
	public bool destroyOnIOS;
	public bool destroyOnAndroid;

	void Start () {
		// Removes this object at start when flagged for Android.
		if(destroyOnAndroid) {
			Destroy(gameObject);
		}
	}
}
