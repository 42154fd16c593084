/*
 * Sprays water drops from an emitter for about 3 s, then waits until 5.6 s before handing the game
 * number to JsonSample.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using Parse;


public class ANIM_Fontana : MonoBehaviour {

	GameObject waterDrop;
	GameObject fontanaEmitter;
	AudioClip waterSound;
	float VY;
	float tempShake;
	Vector3 volcanoFirstPos;

	int gameNumber = 10;

	void Start () {
		audio.pitch = 1.0f;
		audio.volume = 0.2f;
		waterDrop = (GameObject) Resources.Load("Animations/PREFAB_Goccia");
		fontanaEmitter = GameObject.Find("Fontana/FontanaEmitter");
		waterSound = (AudioClip) Resources.Load("Sounds/spruzzo");
		audio.PlayOneShot(waterSound);
		InvokeRepeating("SpawnDrop", 0f, 0.18f);
		Invoke("StopSpawn", 3f);
		Invoke("EndAnimation", 5.6f);
	}

	/// <summary>
	/// Repeats every 0.18 s from 0 until StopSpawn at 3 s, which is 17 calls. Each call delays its
	/// drop by a random 0.001 to 0.15 s, so the last drop can appear up to about 3.03 s.
	/// </summary>
	void SpawnDrop () {
		Invoke("GoSpawn", Random.Range(0.001f, 0.15f));
	}

	void GoSpawn () {
		GameObject tempDrop = (GameObject)Instantiate(waterDrop, fontanaEmitter.transform.position, Quaternion.identity);
		// Each drop is parented under CalendarBlock, which is looked up by name on every spawn.
		tempDrop.transform.parent = GameObject.Find("CalendarBlock").transform;
	}

	void StopSpawn () {
		CancelInvoke("SpawnDrop");
	}

	float targetShake = 0.3f;

	void EndAnimation () {
		audio.volume = 1.0f;
		audio.pitch = 1.0f;
		Camera.main.GetComponent<JsonSample>().selected_game_number = gameNumber;
		Camera.main.GetComponent<JsonSample>().TEST();
		Destroy(this);
	}
}
