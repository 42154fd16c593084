/*
 * Runs a ticker: the text moves 0.1 units left each fixed step. Every 0.5 s, once the text is off
 * screen, it jumps back to x 16 and shows the next string. The list starts with one intro line and
 * is replaced by a JSON array fetched from a server. On a network error, or a reply that does not
 * look like JSON, the whole object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public class ScrollingTxt : MonoBehaviour {

	public GameObject parentObj;
	public Camera cam;
	int currentText = 0;
	ArrayList	texts = new ArrayList();

	void Start () {

		texts.Add("And now... The best Valentine's Day Calendar user reviews!");
		StartCoroutine("RetrieveTexts");
		InvokeRepeating("CheckRenderer",2f,0.5f);
		Invoke("AlignText",1f);
	}

	void AlignText () {
		Vector3 topCentre = cam.ScreenToWorldPoint(new Vector3((Screen.width/2f),Screen.height,0));
		// Pins the parent 1.4 units below the top-centre of the screen, keeping its z.
		parentObj.transform.position = new Vector3(topCentre.x, topCentre.y-1.4f, parentObj.transform.position.z);
	}
	
	IEnumerator RetrieveTexts () {
		#region 	WWW RETRIEVING TEXTS 
		WWW www = new WWW("http://cloud.mitenor.example/product/VD2014/frasi.php");
		yield return www;
		if (www.error != null)
		{
			Debug.Log(www.error);
			GoogleAnalytics.Client.SendEventHit ("Errori", "Errore di connessione sui testi ticker: "+www.error, string.Empty, 1);
			Destroy(gameObject);
			yield break;
		}
		
		bool is_that_a_json = IsJson(www.text);
		if(!is_that_a_json) {
			Destroy(gameObject);
			yield break;
		}
		
		string response = www.text;
		ReadTexts(response);
		yield return true;
		#endregion
	}

	public bool IsJson(string input) 
	{
		input = input.Trim();
		// Only the outer brackets are checked after trimming, so "{}" and "[1,2]" both pass, and
		// the content is not parsed here.
		return input.StartsWith("{") && input.EndsWith("}")
		|| input.StartsWith("[") && input.EndsWith("]"); 
	}

	public void ReadTexts(string json_text) {
		// The fetched list replaces the intro line, and each entry must be a JSON string for the
		// cast in the loop.
		texts = new ArrayList();
		JsonData data = JsonMapper.ToObject(json_text);
		for(int i=0; i < data.Count; ++i) {
			texts.Add((string)data[i]);
		}
	}
	
	void FixedUpdate () {
		transform.localPosition += new Vector3(-0.1f,0f,0f);
	}

	void CheckRenderer() {
		if(!renderer.isVisible && texts.Count > 0) {
			transform.localPosition = new Vector3(16f,transform.localPosition.y, transform.localPosition.z);
			currentText++;
			// Mathf.Repeat wraps the index: with 5 texts, index 5 becomes 0.
			currentText = (int)Mathf.Repeat(currentText,texts.Count);
			GetComponent<TextMesh>().text = (string)texts[currentText];
			// Restarting the repeat gives the new text 2 s to scroll on screen before visibility
			// is checked again.
			CancelInvoke("CheckRenderer");
			InvokeRepeating("CheckRenderer",2f,0.5f);
		}
	}
}
