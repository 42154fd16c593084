/*
 * On Awake, picks the material texture from the lower-cased system language name. Italian,
 * Spanish, German and French each get their own texture, and any other language leaves the
 * material's existing texture unchanged.
 */
using UnityEngine;

public class ImageLocale : MonoBehaviour {

	public Texture2D tex_IT;
	public Texture2D tex_ES;
	public Texture2D tex_DE;
	public Texture2D tex_FR;
	
	void Awake () {
		switch(Application.systemLanguage.ToString().ToLower()) {
			case "italian":
				renderer.material.mainTexture = tex_IT;
				break;
			case "spanish":
				renderer.material.mainTexture = tex_ES;
				break;
			case "german":
				renderer.material.mainTexture = tex_DE;
				break;
			case "french":
				renderer.material.mainTexture = tex_FR;
				break;
			default:
				break;
		}
	}
}
