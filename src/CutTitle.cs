/*
 * Shortens the text mesh each physics step: text longer than 26 characters keeps its first 24 and
 * gains "...", giving 27 characters.
 */
using UnityEngine;

public class CutTitle : MonoBehaviour {

	TextMesh txt;
	// Use this for initialization
	void Start () {
		txt = GetComponent<TextMesh>();
		
	}
	
	void FixedUpdate () {
		if(txt.text.Length > 26)
		{
			txt.text = txt.text.Remove(24);
			txt.text += "...";
		}
	
	}
}
