/*
 * Hides the enlarged screenshot on click or Escape release by moving it to z 50, the positive side
 * that CloseBtn reads as closed.
 */
using UnityEngine;

public class ScreenshotCloseBtn : MonoBehaviour {

	void Update() {
		if(Input.GetKeyUp(KeyCode.Escape)) {
			DoAction();
		}
	}

	void OnMouseDown () {
		DoAction();
	}

	void DoAction () {
		gameObject.transform.position = new Vector3(0f,0f,50f);
	}
}
