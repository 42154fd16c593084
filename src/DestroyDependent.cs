using UnityEngine;

public class DestroyDependent : MonoBehaviour {

	public bool destroyOnStandalone;
	public bool destroyOnIOS;
	public bool destroyOnAndroid;

	void Start () {
		// Removes this object at start when flagged for the platform the game is built for.
#if UNITY_ANDROID
		if(destroyOnAndroid) {
			Destroy(gameObject);
		}
#endif
#if UNITY_IPHONE
		if(destroyOnIOS) {
			Destroy(gameObject);
		}
#endif
#if UNITY_STANDALONE
		if(destroyOnStandalone) {
			Destroy(gameObject);
		}
#endif
	}
}
