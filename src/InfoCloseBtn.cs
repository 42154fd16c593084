/*
 * Closes the info modal on click or Escape release while this button is in front (negative z). It
 * moves the modal back to z 15, clears the calendar's waitForAnimation and zeroes its vertical
 * scroll.
 */
using UnityEngine;

public class InfoCloseBtn : MonoBehaviour {

	public GameObject mesh_modalwindow;

	
	void OnMouseDown () {
		DoAction();
	}

	void Update() {
		if(Input.GetKeyUp(KeyCode.Escape)) {
			DoAction();
		}
	}

	void DoAction() {
		if (this.transform.position.z < 0f) {
			GameObject.Find("CalendarBlock").GetComponent<CalendarScroller>().waitForAnimation = false;
			GameObject.Find("CalendarBlock").GetComponent<CalendarScroller>().scrollY = 0;
			audio.Play ();
			mesh_modalwindow.transform.position = new Vector3(0.8f,0.85f,15f);
		}
	}
}
