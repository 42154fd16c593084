/*
 * Stages a wedding scene. The background music on Gamelogic fades out, and a wedding clip starts
 * at 0.5 s. At 3.5 s the girl and boy switch to kiss sprites, with a heart spawned 0.3 s later,
 * and at 4.5 s they switch back. At 8.2 s EndAnimation hands over to JsonSample, restores
 * Gamelogic's volume and calls ResetMusic. This class calls into the camera's JsonSample,
 * including its Audio and ResetMusic methods by name.
 */
using UnityEngine;
using Parse;

public class ANIM_Girl : MonoBehaviour {

	AudioClip girlMusic;
	AudioClip girlKissSound;
	GameObject GameLogic;
	GameObject Heart;
	GameObject boyNormal;
	GameObject boyWalk;
	GameObject boyKiss;
	GameObject HeartSpawn;
	Texture2D girlNormal;
	Texture2D girlKiss;
	GameObject girl;

	int gameNumber = 13;

	void Start () {
		audio.pitch = 1.0f;
		girlMusic = (AudioClip) Resources.Load("Sounds/wedding_01");
		girlKissSound = (AudioClip) Resources.Load("Sounds/kiss");
		GameLogic = GameObject.Find("Gamelogic");
		girlNormal = (Texture2D) Resources.Load("Animations/ragazza1");
		girlKiss = (Texture2D) Resources.Load("Animations/ragazza2");
		girl = GameObject.Find("Ragazza");
		Heart = (GameObject) Resources.Load("Animations/PREFAB_VulcanoCuoreGrande");
		HeartSpawn = GameObject.Find("RagazzaSpawn");
		boyNormal = GameObject.Find("Omino/Sprite");
		boyWalk = GameObject.Find("Omino/Sprite");
		boyKiss = GameObject.Find("Omino/SpriteKiss");
		InvokeRepeating("FadeOutBGM", 0.0001f, Time.fixedDeltaTime);
		Invoke("StartWedding", 0.5f);
		Invoke("StartKiss", 3.5f);
		Invoke("StopKiss", 4.5f);
		Invoke("EndAnimation", 8.2f);
		GameObject.Find("Omino").transform.localScale = new Vector3(1,1,1);

	}

	/// <summary>
	/// Each fixed step cancels the pending Audio and ResetMusic invokes on JsonSample so those
	/// scheduled calls do not run during the scene, and lowers Gamelogic's volume by 0.015; from
	/// full volume that is about 67 steps to silence.
	/// </summary>
	void FadeOutBGM () {
		GameObject tempCam = GameObject.Find("Main Camera");
		tempCam.GetComponent<JsonSample>().CancelInvoke("Audio");
		tempCam.GetComponent<JsonSample>().CancelInvoke("ResetMusic");
		GameLogic.audio.volume -= 0.015f;
		if (GameLogic.audio.volume < 0) {
			GameLogic.audio.Stop();
			CancelInvoke("FadeOutBGM");
		}
	}

	void StartWedding () {
		audio.PlayOneShot(girlMusic);
	}

	void StartKiss () {
		audio.PlayOneShot(girlKissSound);
		girl.renderer.material.mainTexture = girlKiss;
		boyNormal.renderer.enabled = false;
		boyWalk.renderer.enabled = false;
		boyKiss.renderer.enabled = true;
		Invoke("SpawnHeart", 0.3f);
	}

	void SpawnHeart () {
		Instantiate(Heart, HeartSpawn.transform.position, Quaternion.identity);
	}

	/// <summary>
	/// Restores the girl's normal texture and swaps the boy's kiss sprite back for the normal one.
	/// </summary>
	void StopKiss () {
		girl.renderer.material.mainTexture = girlNormal;
		boyNormal.renderer.enabled = true;
		boyKiss.renderer.enabled = false;
	}

	void EndAnimation () {
		audio.volume = 1.0f;
		audio.pitch = 1.0f;
		Camera.main.GetComponent<JsonSample>().selected_game_number = gameNumber;
		Camera.main.GetComponent<JsonSample>().TEST();
		GameLogic.audio.volume = 1.0f;
		GameObject tempCam = GameObject.Find("Main Camera");
		tempCam.GetComponent<JsonSample>().ResetMusic();
		Destroy(this);
	}
}
