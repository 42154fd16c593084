/*
 * Runs one calendar cell that unlocks on or after its day in February, or in any later month. Once
 * it has been opened, that is remembered under the key "casella" plus the day. A tap that is not a
 * drag reveals the cell and then, after a delay, triggers the click action of the matching inner
 * cube. CalendarScroller.waitForAnimation is set during that delay to block further taps until
 * SimulateClick clears it.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class Casella : MonoBehaviour
{
	public GameObject cubeInside;
	public GameObject cross;
	public int giornoCasella;
	public bool attiva = false;

	public float myscale;
	public float midscale;
	public int daytoday;
	public int monthtoday;
	private AudioClip clic;

	/// <summary>
	/// Fallback only; Start replaces it with LoadTest's threshold.
	/// </summary>
	private float threshold = 50;
	private float scrolled;

	void Awake() {
		clic = Resources.Load("Sounds/Click")as AudioClip;
		CheckCasella();
	}

	void Start() {
		threshold = GameObject.Find("Gamelogic").GetComponent<LoadTest>().threshold;
	}

	public void CheckCasella()
	{
		// Only the month is compared, so in January the cell stays inactive, and the year is never
		// checked.
		if(System.DateTime.Now.Month == 2){
			if(System.DateTime.Now.Day >= giornoCasella){
				attiva = true;
			}
		} else if(System.DateTime.Now.Month > 2) {
			attiva = true;
		}

		if(giornoCasella == daytoday)
		{
			cubeInside.transform.localScale = new Vector3(4.7f,4.7f,4.7f);
		}
		gameObject.renderer.enabled=false;
		// A stored 1 means the cell was already opened, so it is restored as open without
		// replaying sounds or effects.
		if(ObscuredPrefs.GetInt("casella"+giornoCasella) == 1)
		{
			if(GameObject.Find("Gamelogic").GetComponent<LoadTest>().reviewLock){
				
				renderer.enabled = true;
				cross.renderer.enabled = true;
				cubeInside.renderer.enabled = false;
				cubeInside.transform.localPosition = new Vector3(0,0,12);
			} else {
				cross.renderer.enabled = false;
				MainCheck();
			}
		}
	}

	void Update()
	{
		// This adds up how far the first touch has travelled and resets when no finger is down, so
		// OnMouseUp can tell a tap from a scroll.
		if(Input.touchCount > 0){
			scrolled+=Input.GetTouch(0).deltaPosition.magnitude;
		} else {
			scrolled = 0;
		}

		if(giornoCasella == daytoday)
		{
			cubeInside.transform.Rotate(Vector3.up,80 * Time.deltaTime);
		}
		if(attiva)
		{
			gameObject.renderer.enabled=true;
		}
	}

	void SimulateClick()
	{
		GameObject.Find("CalendarBlock").GetComponent<CalendarScroller>().waitForAnimation = false;
		// This targets the cube one below the day number, so day 5 clicks "CubeInside4".
		GameObject.Find("CubeInside"+(giornoCasella-1)).GetComponent<Applicazione>().ClickActions();
	}
	
	void MainCheck()
	{
		cubeInside.renderer.enabled = true;
		cubeInside.transform.localPosition = new Vector3(0,0,12);
		gameObject.renderer.enabled=false;
		gameObject.transform.localPosition = new Vector3(0,0,50);
		if(GameObject.Find("Data"+giornoCasella+"/Text"))
			GameObject.Find("Data"+giornoCasella+"/Text").SetActive(false);
	}

	void  OnMouseUp ()
	{
		if(scrolled<threshold && !GameObject.Find("Gamelogic").GetComponent<LoadTest>().isWalking && !GameObject.Find("CalendarBlock").GetComponent<CalendarScroller>().waitForAnimation) {
			GameObject redRitaglio = GameObject.Find("RitaglioRed");
			// The cell is detached first so the world position it is given is kept when it is
			// reparented under PARALLAX_Top.
			redRitaglio.transform.parent = null;
			redRitaglio.transform.position = new Vector3(transform.position.x,transform.position.y,-15);
			redRitaglio.transform.parent = GameObject.Find("PARALLAX_Top").transform;
			if(attiva)
			{
				if(GameObject.Find("Gamelogic").GetComponent<LoadTest>().reviewLock){
					renderer.enabled = true;
					cross.renderer.enabled = true;
					cubeInside.renderer.enabled = false;
					cubeInside.transform.localPosition = new Vector3(0,0,12);
					audio.Play();
					ObscuredPrefs.SetInt("casella"+giornoCasella,1);
					GameObject.Find("CalendarBlock").GetComponent<CalendarScroller>().waitForAnimation = true;
					Invoke("SimulateClick",0.3f);
				} else {
					cross.renderer.enabled = false;
					GameObject heartPrefab = (GameObject)Resources.Load("Animations/PREFAB_UnlockHeart");
					GameObject parallaxTop = GameObject.Find("PARALLAX_Top");
					for(int i = 0; i < 6; i++) {
						GameObject heart = (GameObject)Instantiate(heartPrefab, transform.position, Quaternion.identity);
						heart.transform.parent = parallaxTop.transform;
					}
					audio.Play();
					MainCheck();
					ObscuredPrefs.SetInt("casella"+giornoCasella,1);
					GameObject.Find("CalendarBlock").GetComponent<CalendarScroller>().waitForAnimation = true;
					// This waits 1.5 s rather than 0.3 s, leaving time for the six hearts.
					Invoke("SimulateClick",1.5f);
				}
			} else {
				// A locked cell keeps taps blocked and moves CasellaScreen into view, and nothing
				// here clears the flag.
				GameObject.Find("CalendarBlock").GetComponent<CalendarScroller>().waitForAnimation = true;
				AudioClip fail2_sound = Resources.Load("Sounds/click")as AudioClip;
				audio.PlayOneShot(fail2_sound);
				GameObject.Find("CasellaScreen").transform.position = new Vector3(0.8f,0.85f,-21);
			}
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus){
		} else {
			// When the app resumes, the cell rechecks whether it is unlocked in case the date has
			// changed.
			CheckCasella();
		}
	}
}
