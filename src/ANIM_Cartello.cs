/*
 * Spins a sign about its own up axis, forward first, then hard in reverse at 1 s, easing to a stop
 * from 3 s, and hands over to JsonSample at 4.5 s.
 */
using UnityEngine;
using Parse;

public class ANIM_Cartello : MonoBehaviour {

	GameObject cartelloObj;
	AudioClip cartelloSound1;
	AudioClip cartelloSound2;

	int gameNumber = 11;



	void Start () {

		cartelloObj = GameObject.Find("Cartello");
		cartelloSound1 = (AudioClip) Resources.Load("Sounds/cartello_01");
		cartelloSound2 = (AudioClip) Resources.Load("Sounds/cartello_02");
		audio.PlayOneShot(cartelloSound1);

		Invoke("Invert", 1.0f);
		Invoke("Stop", 3.0f);
		Invoke("EndAnimation", 4.5f);
	}

	float targetSpeed = 3;

	void Invert () {
		audio.PlayOneShot(cartelloSound2);
		targetSpeed = -6;
	}

	void Stop () {
		targetSpeed = 0;
	}

	float rotSpeed;
	float VY;

	/// <summary>
	/// rotSpeed eases toward targetSpeed, which is 3, then -6, then 0 degrees per fixed step, so
	/// each change ramps in over roughly 0.6 s instead of snapping.
	/// </summary>
	void FixedUpdate () {
		rotSpeed = Mathf.SmoothDamp(rotSpeed, targetSpeed, ref VY, 0.6f);
		cartelloObj.transform.RotateAround(cartelloObj.transform.position, cartelloObj.transform.up, rotSpeed);
	}

	void EndAnimation () {
		audio.volume = 1.0f;
		audio.pitch = 1.0f;
		Camera.main.GetComponent<JsonSample>().selected_game_number = gameNumber;
		Camera.main.GetComponent<JsonSample>().TEST();
		Destroy(this);
	}
}
