/*
 * Opens a Facebook page on click, unless LoadTest reports walking or the touch travelled threshold
 * or more. Update sums the first touch's movement and resets once no finger is down, so a drag is
 * not taken as a tap.
 */
using UnityEngine;

public class FacebookButton : MonoBehaviour {
	private float scrolled;
	private float threshold = 50f;
	// Use this for initialization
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
			audio.Play();
			GoogleAnalytics.Client.SendEventHit("Azioni utente","Visitata la pagina FB di PrineTia", string.Empty, 1);
			Application.OpenURL("http://www.facebook.com/example");
		}
	}
}
