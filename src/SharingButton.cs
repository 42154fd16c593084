/*
 * Starts a Facebook share of the app, with a localized message and store link, on click. The tap
 * is ignored while LoadTest reports walking, or when the first touch has moved threshold or more.
 */
using UnityEngine;

public class SharingButton : MonoBehaviour {
	private float scrolled;
	private float threshold = 50f;
	// Use this for initialization
	void Start () {
		threshold = GameObject.Find("Gamelogic").GetComponent<LoadTest>().threshold;
	}
	
	void Update() {
		// Accumulates the first touch's travel while any finger is down. Lifting every finger
		// resets it, so each new touch starts from zero.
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
			GoogleAnalytics.Client.SendEventHit("Azioni utente","Iniziata condivisione dell'applicazione", string.Empty, 1);
			string androidString = "Get 14 Apps for free with Valentine's Day - 14 days of Love!";
			// The lower-cased language name selects Italian, Spanish, German or French text, and
			// any other language keeps the English default.
			switch(Application.systemLanguage.ToString().ToLower()) {
				case "italian":
					androidString = "Ricevi 14 applicazioni gratis con San Valentino - 14 giorni d'Amore!";
					break;
					
				case "spanish":
					androidString = "¡Obten 14 Aplicaciones gratis con Día de San Valentín - 14 días de Amor!";
					break;
					
				case "german":
					androidString = "Holen Sie sich 14 Apps kostenlos mit Valentinstag - 14 Tagen Liebes!";
					break;
					
				case "french":
					androidString = "Obtiens 14 applications gratuitement avec Saint Valentin - 14 jours d'Amour!";
					break;
					
				default:
					break;
			}
			// The message and store link are joined by a newline into one share string.
			UM_ShareUtility.FacebookShare (androidString+"\n"+
			                               "http://play.google.com/store/apps/details?id=it.prinetia.valentinesday2014");
		}
	}
}
