using UnityEngine;

public class ScreenshotBtn : MonoBehaviour {

	public GameObject mesh_bigscreenshot;
	// Use this for initialization
	void Start () {
		mesh_bigscreenshot = GameObject.Find("BigScreenshot");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseUp () {
		// z -30 brings the big screenshot in front; CloseBtn checks the sign of its z.
		mesh_bigscreenshot.transform.position = new Vector3(0f,0f,-30f);
		GoogleAnalytics.Client.SendEventHit ("Azioni utente", "Visualizzato lo screenshot grande", string.Empty, 1);
	}
}
