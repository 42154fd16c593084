/*
 * Opens the info modal by moving it to z -22, and sets the calendar's waitForAnimation. The tap is
 * ignored while LoadTest reports walking, or once the first touch has moved threshold or more, as
 * summed in Update and cleared when no finger is down.
 */
using UnityEngine;

public class InfoButton : MonoBehaviour {

	public GameObject mesh_infomodal;
	private float scrolled;
	private float threshold = 50f;

	void Start () {
		threshold = GameObject.Find("Gamelogic").GetComponent<LoadTest>().threshold;
	}

	void Update() {
		if(Input.touchCount > 0) {
			scrolled += Input.GetTouch(0).deltaPosition.magnitude;
		}
		else {
			scrolled = 0f;
		}
	}

	void OnMouseUp () {
		if(!GameObject.Find("Gamelogic").GetComponent<LoadTest>().isWalking && scrolled < threshold) {
			GameObject.Find("CalendarBlock").GetComponent<CalendarScroller>().waitForAnimation = true;
			audio.Play ();
			mesh_infomodal.transform.position = new Vector3(0.8f,0.85f,-22f);
			GoogleAnalytics.Client.SendEventHit ("Azioni utente", "Visualizzate le info", string.Empty, 1);
		}
	}
}
