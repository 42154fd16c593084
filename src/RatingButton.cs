/*
 * Opens the store rating page through AndroidNativeUtility on click. The tap is ignored while
 * LoadTest reports walking, or when the first touch has moved threshold or more, a sum Update
 * resets once no finger is down.
 */
using UnityEngine;

public class RatingButton : MonoBehaviour {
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
			GoogleAnalytics.Client.SendEventHit("Azioni utente","Cliccato il tasto 'Rate us'", string.Empty, 1);
			AndroidNativeUtility.OpenAppRatingPage("https://play.google.com/store/apps/details?id=it.prinetia.valentinesday2014&reviewId=0");
		}
	}
}
