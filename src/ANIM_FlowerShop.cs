/*
 * Plays three flower beats at 0, 0.75 and 1.5 s. Each beat plays its own clip, resets one flower
 * object's local rotation to zero and spawns four copies of a matching prefab at that object. The
 * rotations set by Uno, Due and Tre stay in place until EndAnimation at 3.2 s turns all three
 * objects back to 180 degrees on Y. EndAnimation then restores audio and hands the game number to
 * JsonSample.
 */
using UnityEngine;
using Parse;

public class ANIM_FlowerShop : MonoBehaviour {

	GameObject fiore1;
	GameObject fiore2;
	GameObject fiore3;
	/// <summary>
	/// Prefabs loaded from Resources rather than scene objects; each is instantiated four times by
	/// its beat.
	/// </summary>
	GameObject spawnFiore1;
	GameObject spawnFiore2;
	GameObject spawnFiore3;
	AudioClip fioreSound1;
	AudioClip fioreSound2;
	AudioClip fioreSound3;

	int gameNumber = 9;

	void Start () {
		audio.pitch = 1.0f;
		fiore1 = GameObject.Find("Fioraio/Fiori1");
		fiore2 = GameObject.Find("Fioraio/Fiori2");
		fiore3 = GameObject.Find("Fioraio/Fiori3");
		fioreSound1 = (AudioClip) Resources.Load("Sounds/fiori_01");
		fioreSound2 = (AudioClip) Resources.Load("Sounds/fiori_02");
		fioreSound3 = (AudioClip) Resources.Load("Sounds/fiori_03");
		spawnFiore1 = (GameObject) Resources.Load("Animations/PREFAB_FioreViola");
		spawnFiore2 = (GameObject) Resources.Load("Animations/PREFAB_FioreBianco");
		spawnFiore3 = (GameObject) Resources.Load("Animations/PREFAB_FioreRosa");
		Uno();
		Invoke("Due", 0.75f);
		Invoke("Tre", 1.5f);
		Invoke("EndAnimation", 3.2f);
	}

	/// <summary>
	/// The four copies start at the same position with identity rotation.
	/// </summary>
	void Uno () {
		audio.PlayOneShot(fioreSound1);
		fiore1.transform.localEulerAngles = Vector3.zero;
		Instantiate(spawnFiore1, fiore1.transform.position, Quaternion.identity);
		Instantiate(spawnFiore1, fiore1.transform.position, Quaternion.identity);
		Instantiate(spawnFiore1, fiore1.transform.position, Quaternion.identity);
		Instantiate(spawnFiore1, fiore1.transform.position, Quaternion.identity);
	}

	void Due () {
		audio.PlayOneShot(fioreSound2);
		fiore2.transform.localEulerAngles = Vector3.zero;
		Instantiate(spawnFiore2, fiore2.transform.position, Quaternion.identity);
		Instantiate(spawnFiore2, fiore2.transform.position, Quaternion.identity);
		Instantiate(spawnFiore2, fiore2.transform.position, Quaternion.identity);
		Instantiate(spawnFiore2, fiore2.transform.position, Quaternion.identity);
	}

	void Tre () {
		audio.PlayOneShot(fioreSound3);
		fiore3.transform.localEulerAngles = Vector3.zero;
		Instantiate(spawnFiore3, fiore3.transform.position, Quaternion.identity);
		Instantiate(spawnFiore3, fiore3.transform.position, Quaternion.identity);
		Instantiate(spawnFiore3, fiore3.transform.position, Quaternion.identity);
		Instantiate(spawnFiore3, fiore3.transform.position, Quaternion.identity);
	}

	/// <summary>
	/// Puts the three flower objects back to a Y rotation of 180 degrees; the spawned copies are
	/// left as they are.
	/// </summary>
	void EndAnimation () {
		fiore1.transform.localEulerAngles = new Vector3(0,180,0);
		fiore2.transform.localEulerAngles = new Vector3(0,180,0);
		fiore3.transform.localEulerAngles = new Vector3(0,180,0);
		audio.volume = 1.0f;
		audio.pitch = 1.0f;
		Camera.main.GetComponent<JsonSample>().selected_game_number = gameNumber;
		Camera.main.GetComponent<JsonSample>().TEST();
		Destroy(this);
	}
}
