/*
 * Plays a short scene in which a blue bird and then an orange bird leave their resting sprites and
 * fly along spline paths with a two-frame flap, then puts both back and hands a game number to the
 * main camera's JsonSample. Start loads the scene objects and assets, then schedules the rest by
 * method-name strings: the blue bird starts at once, the orange one at 0.5 s, a frame toggle runs
 * every 0.1 s, and EndAnimation runs at 4 s. Renaming any invoked method breaks its timer without
 * a compile error.
 */
using UnityEngine;
using Parse;


public class ANIM_Birds : MonoBehaviour {

		GameObject BirdOrange;
		GameObject BirdBlue;
		GameObject BirdOrangeSTOP;
		GameObject BirdBlueSTOP;
		AudioClip BirdSound1;
		AudioClip BirdSound2;
		Texture2D BirdBlue1;
		Texture2D BirdBlue2;
		Texture2D BirdOrange1;
		Texture2D BirdOrange2;
		/// <summary>
		/// Handed to JsonSample as selected_game_number when the scene ends.
		/// </summary>
		int gameNumber = 4;
		bool frame = true;

		void Start () {
		audio.pitch = 1.0f;
		BirdOrange = GameObject.Find("UccellinoArancio_FOLLOW");
		BirdBlue = GameObject.Find("UccellinoBlu_FOLLOW");
		BirdOrangeSTOP = GameObject.Find("UccellinoArancio_STOP");
		BirdBlueSTOP = GameObject.Find("UccellinoBlu_STOP");
		BirdBlue1 = (Texture2D)Resources.Load("Animations/uccellino_blu_2");
		BirdBlue2 = (Texture2D)Resources.Load("Animations/uccellino_blu_3");
		BirdOrange1 = (Texture2D)Resources.Load("Animations/uccellina_arancio_2");
		BirdOrange2 = (Texture2D)Resources.Load("Animations/uccellina_arancio_3");
		BirdSound1 = (AudioClip)Resources.Load("Sounds/uccellino_01");
		BirdSound2 = (AudioClip)Resources.Load("Sounds/uccellino_02");
		BlueBirdGo();
		InvokeRepeating("ChangeFrame", 0.001f, 0.1f);
		Invoke("OrangeBirdGo", 0.5f);
		audio.volume = 0.5f;
		Invoke("EndAnimation", 4.0f);
		
	}
	
	void OrangeBirdGo () {
		audio.PlayOneShot(BirdSound1);
		BirdOrangeSTOP.renderer.enabled = false;
		BirdOrange.renderer.enabled = true;
		BirdOrange.GetComponent<SplineAnimator>().speed = 0.35f;
	}

	void BlueBirdGo () {
		audio.PlayOneShot(BirdSound2);
		BirdBlueSTOP.renderer.enabled = false;
		BirdBlue.renderer.enabled = true;
		BirdBlue.GetComponent<SplineAnimator>().speed = 0.35f;
	}

	/// <summary>
	/// The first call, at 0.001 s, flips frame from true to false, so each moving bird shows its
	/// second texture first and then alternates every 0.1 s; a bird whose speed is 0 keeps whatever
	/// texture it has.
	/// </summary>
	void ChangeFrame () {
		frame = !frame;
		if (BirdBlue.GetComponent<SplineAnimator>().speed > 0.0f) {
		if (frame) {
				BirdBlue.renderer.material.mainTexture = BirdBlue1;
		}
		else {
				BirdBlue.renderer.material.mainTexture = BirdBlue2;
		}
		}
		if (BirdOrange.GetComponent<SplineAnimator>().speed > 0.0f) {
			if (frame) {
				BirdOrange.renderer.material.mainTexture = BirdOrange1;
			}
			else {
				BirdOrange.renderer.material.mainTexture = BirdOrange2;
			}
		}
	}

	/// <summary>
	/// Resetting passedTime and speed puts both birds back at the start of their paths and stops
	/// ChangeFrame from swapping their textures; Destroy(this) removes only this component, not its
	/// GameObject.
	/// </summary>
	void EndAnimation () {
		BirdBlueSTOP.renderer.enabled = true;
		BirdOrangeSTOP.renderer.enabled = true;
		BirdBlue.renderer.enabled = false;
		BirdOrange.renderer.enabled = false;
		BirdBlue.GetComponent<SplineAnimator>().passedTime = 0;
		BirdOrange.GetComponent<SplineAnimator>().passedTime = 0;
		BirdBlue.GetComponent<SplineAnimator>().speed = 0;
		BirdOrange.GetComponent<SplineAnimator>().speed = 0;
		audio.volume = 1.0f;
		audio.pitch = 1.0f;
		Camera.main.GetComponent<JsonSample>().selected_game_number = gameNumber;
		Camera.main.GetComponent<JsonSample>().TEST();
		Destroy(this);
	}
}
