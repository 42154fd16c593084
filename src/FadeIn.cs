/*
 * After 1.5 seconds, raises the audio volume by goUp each fixed step until it passes limit, then
 * clamps it there and removes this component.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour {

	public float limit = 0.7f;
	public float goUp = 0.007f;

	void Start () {
		InvokeRepeating("GoFade",1.5f,Time.fixedDeltaTime);
	}

	void GoFade () {
		audio.volume += goUp;
		if(audio.volume > limit) {
			audio.volume = limit;
			Destroy(this);
		}
	}
}
