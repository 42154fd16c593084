/*
 * Swims a fish along a spline for 3.85 s while its sprite bobs and its body texture scrolls. Both
 * are faded in at the start and out from 2.8 s. At the end the spline is rewound and stopped, and
 * the game number goes to JsonSample.
 */
using UnityEngine;
using Parse;

public class ANIM_Fish : MonoBehaviour {

	GameObject Fish;
	AudioClip FishSound;
	float fishAngle = 90;
	float alpha;
	GameObject FishSprite;

	int gameNumber = 7;

	void Start () {
		audio.pitch = 1.0f;
		Fish = GameObject.Find("CalendarBlock/Pesce_OBJ");
		FishSprite = GameObject.Find("Pesce_OBJ/Pesce");
		FishSound = (AudioClip) Resources.Load("Sounds/pesce_01");
		audio.volume = 0.5f;
		audio.PlayOneShot(FishSound);
		Fish.GetComponent<SplineAnimator>().speed = 0.3f;
		Invoke("EndAnimation", 3.85f);
		InvokeRepeating("FadeIn", 0.001f, Time.fixedDeltaTime);
		InvokeRepeating("FadeOut", 2.8f, Time.fixedDeltaTime);
	}

	void FixedUpdate () {
	
		fishAngle += 10;
		// Adding 10° per step makes a full bob every 36 steps, with the height swinging 0.2 around 0.9.
		FishSprite.transform.localPosition = new Vector3(-0.02f, Mathf.Cos(Mathf.Deg2Rad*fishAngle)/5+0.9f, 0.08f);
		// The body texture offset advances 0.015 every fixed step for as long as this component
		// exists.
		Fish.renderer.material.mainTextureOffset += new Vector2(0.015f, 0);
	}

	/// <summary>
	/// Adds 0.05 per call, so from 0 it reaches full opacity in about 20 calls, then clamps to 1
	/// and cancels itself; FadeOut runs the same steps downward, and both write the same alpha to
	/// the body and the sprite.
	/// </summary>
	void FadeIn () {
		alpha += 0.05f;
		if (alpha > 1) {
			alpha = 1;
			CancelInvoke("FadeIn");
		}
		Fish.renderer.material.color = new Color (1f,1f,1f, alpha);
		FishSprite.renderer.material.color = new Color (1f,1f,1f, alpha);
	}

	void FadeOut () {
		alpha -= 0.05f;
		if (alpha < 0) {
			alpha = 0;
			CancelInvoke("FadeOut");
		}
		Fish.renderer.material.color = new Color (1f,1f,1f, alpha);
		FishSprite.renderer.material.color = new Color (1f,1f,1f, alpha);
	}

	void EndAnimation () {
		Fish.renderer.enabled = true;
		Fish.GetComponent<SplineAnimator>().passedTime = 0;
		Fish.GetComponent<SplineAnimator>().speed = 0;
		audio.volume = 1.0f;
		audio.pitch = 1.0f;
		Camera.main.GetComponent<JsonSample>().selected_game_number = gameNumber;
		Camera.main.GetComponent<JsonSample>().TEST();
		Destroy(this);
	}
}
