/*
 * Moves two swans along splines, reverses them at 2.5 s, and from 2.1 s lifts and fades a heart,
 * with sounds cued at 0, 2.1 and 2.7 s. EndAnimation at 5.5 s cancels the heart motion, stops and
 * rewinds both splines, and hides the heart. It then returns the heart to its start position at
 * full opacity and hands the game number to JsonSample.
 */
using UnityEngine;
using Parse;

public class ANIM_Cigni : MonoBehaviour {

	GameObject SwanSX;
	GameObject SwanDX;
	GameObject SwanHeart;
	AudioClip SwanGo;
	AudioClip SwanKiss;
	AudioClip SwanReturn;
	Vector3 startPosition;

	int gameNumber = 12;

	void Start () {
		audio.pitch = 1.0f;
		SwanSX = GameObject.Find("CignoSX_FOLLOW");
		SwanDX = GameObject.Find("CignoDX_FOLLOW");
		SwanHeart = GameObject.Find("Cigno_CUORE");
		SwanGo = (AudioClip) Resources.Load("Sounds/cigni_andata");
		SwanKiss = (AudioClip) Resources.Load("Sounds/cigni_bacio");
		SwanReturn = (AudioClip) Resources.Load("Sounds/cigni_ritorno");
		// Captured before FlyAway moves the heart, so EndAnimation can put it back in place.
		startPosition = SwanHeart.transform.localPosition;
		SwansGo();
		Invoke("ReverseSwan", 2.5f);
		Invoke("KissSound", 2.1f);
		Invoke("ReverseSound", 2.7f);
		InvokeRepeating("FlyAway", 2.1f, Time.fixedDeltaTime);
		Invoke ("EndAnimation", 5.5f);

	}
	
	void SwansGo () {
		audio.PlayOneShot(SwanGo);
		SwanDX.GetComponent<SplineAnimator>().speed = 0.5f;
		SwanSX.GetComponent<SplineAnimator>().speed = 0.5f;
	}

	void ReverseSwan () {
		SwanDX.GetComponent<SplineAnimator>().speed = -0.5f;
		SwanSX.GetComponent<SplineAnimator>().speed = -0.5f;
	}

	void KissSound () {
		audio.PlayOneShot(SwanKiss);
	}

	void ReverseSound () {
		audio.PlayOneShot(SwanReturn);
	}

	/// <summary>
	/// Runs every fixed step from 2.1 s until EndAnimation cancels it; each call raises the heart
	/// 0.035 world units and lowers only its alpha by 0.01, so from an alpha of 1 it takes 100
	/// calls to reach 0.
	/// </summary>
	void FlyAway () {
		SwanHeart.renderer.enabled = true;
		SwanHeart.transform.position += Vector3.up*0.035f;
		SwanHeart.renderer.material.color -= new Color(0,0,0,0.01f);
	}

	void EndAnimation () {
		CancelInvoke("FlyAway");
		SwanSX.GetComponent<SplineAnimator>().speed = 0;
		SwanDX.GetComponent<SplineAnimator>().speed = 0;
		SwanSX.GetComponent<SplineAnimator>().passedTime = 0;
		SwanDX.GetComponent<SplineAnimator>().passedTime = 0;
		SwanHeart.transform.localPosition = startPosition;
		SwanHeart.renderer.enabled = false;
		SwanHeart.renderer.material.color = new Color(1f,1f,1f,1f);
		audio.volume = 1.0f;
		audio.pitch = 1.0f;
		Camera.main.GetComponent<JsonSample>().selected_game_number = gameNumber;
		Camera.main.GetComponent<JsonSample>().TEST();
		Destroy(this);
	}
}
