/*
 * Closes the app-detail modal on click or Escape release, sending it back to z 15 and clearing
 * LoadTest.isWalking. For half a second afterward, LateUpdate zeroes the CalendarScroller's scroll
 * and go-back values and copies nowPos into oldPos, so the calendar holds still. EndKeepSteady
 * then releases the calendar.
 */
using UnityEngine;

public class CloseBtn : MonoBehaviour {

	public TextMesh mesh_gamename;
	public GameObject mesh_screenshot;
	public GameObject mesh_closebtn;
	public GameObject mesh_downloadbtn;
	public GameObject mesh_modalwindow;
	public GameObject mesh_bigscreenshot;

	CalendarScroller CS;
	bool keepSteady;

	public GameObject loadingimage;
	void Start () {
		CS = GameObject.Find("CalendarBlock").GetComponent<CalendarScroller>();
	}
	
	void OnMouseUp () {
		DoAction();
	}

	void Update() {
		if(Input.GetKeyUp(KeyCode.Escape)) {
			DoAction();
		}
	}

	void LateUpdate() {
		if(keepSteady) {
			CS.scrollX = 0;
			CS.scrollY = 0;
			CS.GoBackX = 0;
			CS.GoBackY = 0;
			CS.oldPos = CS.nowPos;
		}
	}

	void DoAction() {
		if (this.transform.position.z < 0f) {
			// Acts only while this button is in view (negative z) and the big screenshot is not,
			// so a click or Escape over the enlarged screenshot leaves the modal open.
			if(mesh_bigscreenshot.transform.position.z > 0f) {
				audio.Play ();
				GoogleAnalytics.Client.SendEventHit ("Azioni utente", "Chiusa la schermata dell'app", string.Empty, 1);
				CS.followTarget = false;
				keepSteady = true;
				CS.waitForAnimation = true;
				Invoke("EndKeepSteady",0.5f);
				GameObject.Find("Gamelogic").GetComponent<LoadTest>().isWalking = false;
				loadingimage.renderer.enabled = false;
				mesh_modalwindow.transform.position = new Vector3(0.8f, 2.5f, 15f);
			}
		}
	}

	void EndKeepSteady() {
		keepSteady = false;
		CS.waitForAnimation = false;
	}

}
