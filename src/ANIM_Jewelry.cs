/*
 * Plays five sparkles at about 0, 0.4, 0.8, 1.2 and 1.6 s, each jittered by up to 0.1 s. Each
 * sparkle plays its own clip at a random volume and spawns one of two sparkle prefabs at the
 * emitter. EndAnimation at 2.5 s comes after the latest possible sparkle at 1.7 s; it restores
 * audio and hands the game number to JsonSample. The five spawn methods differ only in which clip
 * they play, so any change to the volume range or the prefab choice has to be made in all five.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using Parse;


public class ANIM_Jewelry : MonoBehaviour {

	GameObject sparkle1;
	GameObject sparkle2;
	AudioClip sparkleSound1;
	AudioClip sparkleSound2;
	AudioClip sparkleSound3;
	AudioClip sparkleSound4;
	AudioClip sparkleSound5;
	GameObject sparkleEmitter;

	int gameNumber = 5;

	void Start () {
		audio.pitch = 1.0f;
		sparkle1 = (GameObject) Resources.Load("Animations/PREFAB_Sparkle1");
		sparkle2 = (GameObject) Resources.Load("Animations/PREFAB_Sparkle2");
		sparkleEmitter = GameObject.Find("GioielleriaEmitter");
		sparkleSound1 = (AudioClip) Resources.Load("Sounds/diamond_01");
		sparkleSound2 = (AudioClip) Resources.Load("Sounds/diamond_02");
		sparkleSound3 = (AudioClip) Resources.Load("Sounds/diamond_03");
		sparkleSound4 = (AudioClip) Resources.Load("Sounds/diamond_04");
		sparkleSound5 = (AudioClip) Resources.Load("Sounds/diamond_05");
		// Mathf.Abs keeps the first delay non-negative: 0.001 plus a jitter of -0.1 gives -0.099,
		// which becomes 0.099.
		Invoke("SpawnSparkleOne", Mathf.Abs(0.001f+Random.Range(-0.1f, 0.1f)));
		Invoke("SpawnSparkleTwo", Mathf.Abs(0.4f+Random.Range(-0.1f, 0.1f)));
		Invoke("SpawnSparkleThree", Mathf.Abs(0.8f+Random.Range(-0.1f, 0.1f)));
		Invoke("SpawnSparkleFour", Mathf.Abs(1.2f+Random.Range(-0.1f, 0.1f)));
		Invoke("SpawnSparkleFive", Mathf.Abs(1.6f+Random.Range(-0.1f, 0.1f)));
		Invoke("EndAnimation", 2.5f);

	}

	/// <summary>
	/// The random volume from 0.6 to 1 scales this one-shot. The integer Random.Range excludes 100,
	/// so the values 51 to 99 (49 of 100) pick sparkle1 and the other 51 pick sparkle2.
	/// </summary>
	void SpawnSparkleOne () {
		audio.volume = Random.Range(0.6f, 1f);
		audio.PlayOneShot(sparkleSound1);
		if (Random.Range(0, 100) > 50) {
		Instantiate(sparkle1, sparkleEmitter.transform.position, Quaternion.identity);
		}
		else {
			Instantiate(sparkle2, sparkleEmitter.transform.position, Quaternion.identity);
		}
	}

	void SpawnSparkleTwo () {
		audio.volume = Random.Range(0.6f, 1f);
		audio.PlayOneShot(sparkleSound2);
		if (Random.Range(0, 100) > 50) {
			Instantiate(sparkle1, sparkleEmitter.transform.position, Quaternion.identity);
		}
		else {
			Instantiate(sparkle2, sparkleEmitter.transform.position, Quaternion.identity);
		}
	}

	void SpawnSparkleThree () {
		audio.volume = Random.Range(0.6f, 1f);
		audio.PlayOneShot(sparkleSound3);
		if (Random.Range(0, 100) > 50) {
			Instantiate(sparkle1, sparkleEmitter.transform.position, Quaternion.identity);
		}
		else {
			Instantiate(sparkle2, sparkleEmitter.transform.position, Quaternion.identity);
		}
	}

	void SpawnSparkleFour () {
		audio.volume = Random.Range(0.6f, 1f);
		audio.PlayOneShot(sparkleSound4);
		if (Random.Range(0, 100) > 50) {
			Instantiate(sparkle1, sparkleEmitter.transform.position, Quaternion.identity);
		}
		else {
			Instantiate(sparkle2, sparkleEmitter.transform.position, Quaternion.identity);
		}
	}

	void SpawnSparkleFive () {
		audio.volume = Random.Range(0.6f, 1f);
		audio.PlayOneShot(sparkleSound5);
		if (Random.Range(0, 100) > 50) {
			Instantiate(sparkle1, sparkleEmitter.transform.position, Quaternion.identity);
		}
		else {
			Instantiate(sparkle2, sparkleEmitter.transform.position, Quaternion.identity);
		}
	}

	/// <summary>
	/// Volume goes back to 1 because each sparkle left it at a random level.
	/// </summary>
	void EndAnimation () {
		audio.pitch = 1.0f;
		audio.volume = 1f;
		Camera.main.GetComponent<JsonSample>().selected_game_number = gameNumber;
		Camera.main.GetComponent<JsonSample>().TEST();
		Destroy(this);
	}
}
