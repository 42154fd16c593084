/*
 * Spins a carousel by scrolling the horizontal texture offset of two materials, easing up for 3.2
 * s and down for 1 s, then hands over to the main camera's JsonSample.
 */
using UnityEngine;
using Parse;


public class ANIM_Carousel : MonoBehaviour {

	Material carousel3D;
	Material carouselInner;
	AudioClip carouselJingle;
	bool animOn;
	int gameNumber;

	void Start () {
		audio.pitch = 1.0f;
		carousel3D = GameObject.Find("Carousel3D").renderer.material;
		carouselInner = GameObject.Find("CarouselInner").renderer.material;
		carouselJingle = (AudioClip) Resources.Load("Sounds/giostra");
		animOn = true;
		Invoke("StopSpin", 3.2f);		
		audio.PlayOneShot(carouselJingle);
	}

	void StopSpin () {
		animOn = false;
		Invoke("EndAnimation", 1.0f);
	}

	void EndAnimation () {
		Camera.main.GetComponent<JsonSample>().selected_game_number = gameNumber;
		Camera.main.GetComponent<JsonSample>().TEST();
		Destroy(this);
	}

	float topSpeed = 0.004f;
	float rotSpeed;
	float VY;

	/// <summary>
	/// SmoothDamp eases rotSpeed toward 0.004 offset units per fixed step while animOn is set, and
	/// toward 0 after it is cleared; VY carries the smoothing velocity between calls.
	/// </summary>
	void FixedUpdate () {
		if (animOn) {
			rotSpeed = Mathf.SmoothDamp(rotSpeed, topSpeed, ref VY, 0.5f);
		}
		else {
			rotSpeed = Mathf.SmoothDamp(rotSpeed, 0f, ref VY, 0.5f);
		}
		audio.volume = 1.0f;
		audio.pitch = 1.0f;
		carousel3D.mainTextureOffset += new Vector2(rotSpeed, 0f);
		carouselInner.mainTextureOffset += new Vector2(rotSpeed, 0f);
	}
}
