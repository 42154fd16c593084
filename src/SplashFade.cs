/*
 * Shows a splash texture over other GUI and fades it out. Start fits the texture to screen height,
 * centres it horizontally and schedules GoFade from two seconds on. GoFade lowers c_alpha, which
 * OnGUI draws with, and once it goes negative it enables calendar scrolling and destroys this
 * object.
 */
using UnityEngine;

public class SplashFade : MonoBehaviour
{

	private Texture2D basicTex;
	public Texture2D splashAndroid;
	public Texture2D splashiPhone4;
	public Texture2D splashiPhone5;
	public Texture2D splashiPhone6;
	public Texture2D splashiPad;

	private float sizeX;
	private float sizeY;
	private float difference;

	// Use this for initialization
	private void  Start ()
	{
		Application.targetFrameRate = 60;

		basicTex = splashAndroid;

		float ratio = (float)Screen.height / basicTex.height;
		sizeX = basicTex.width *ratio;
		sizeY = basicTex.height * ratio;
		// difference is the leftover screen width, and OnGUI offsets the texture by half of it: a
		// screen 800 wide with sizeX 600 draws it at x = 100.
		difference = Screen.width - sizeX;

		InvokeRepeating("GoFade", 2f, Time.fixedDeltaTime);
	}

	public float c_alpha = 4.0f;
 
	private void OnGUI ()
	{
		GUI.depth = -100;
		GUI.color = new Color (1.0f, 1.0f, 1.0f, c_alpha);

		if (basicTex != splashAndroid)
			GUI.DrawTexture (new Rect (0f, 0f, Screen.width, Screen.height), basicTex, ScaleMode.StretchToFill, true, 1);
		else
			GUI.DrawTexture (new Rect (difference/2, 0f, sizeX, Screen.height), basicTex, ScaleMode.ScaleToFit, true, 1);
	}
 

	private void GoFade ()
	{
		c_alpha -= Time.deltaTime;
		if (c_alpha < 0f) {
			GameObject.Find ("CalendarBlock").GetComponent<CalendarScroller> ().canScrollY = true;
			Destroy (this.gameObject);
		}
	}
}
