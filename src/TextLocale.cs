/*
 * Replaces this object's TextMesh text during Awake with the editor string for Italian, Spanish,
 * German or French, chosen by the system language; any other language keeps the existing text.
 */
using System;
using UnityEngine;

public class TextLocale : MonoBehaviour
{
	#region Editor Vars
	public string text_IT;
	public string text_ES;
	public string text_DE;
	public string text_FR;
	#endregion

	// Use this for initialization
	private void  Awake ()
	{
		String textToUse = GetComponent<TextMesh> ().text;
		switch (Application.systemLanguage.ToString ().ToLower ()) {
		case "italian" :
			textToUse = text_IT;
			break;
		case "spanish" :
			textToUse = text_ES;
			break;
		case "german" :
			textToUse = text_DE;
			break;
		case "french" :
			textToUse = text_FR;
			break;
		}

		GetComponent<TextMesh> ().text = textToUse;
	}
}
