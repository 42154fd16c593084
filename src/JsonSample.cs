/*
 * Fetches a JSON list of apps from a web service, fills the parallel per-app arrays, and drives
 * the icon grid, the detail window and seasonal notifications. The Main coroutine downloads the
 * list, and OnApplicationPause reruns the download through RicaricaJSON when the app resumes.
 * LoadAlbumData parses the list, then starts TextureLoad to fetch the icons and schedules the
 * notifications. TEST opens a single app through TESTA. The coroutines share the ping request
 * started by CheckConnection, and every failure path shows the ErrorScreen by moving it to z -26.
 */
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using GoogleAnalytics;
using LitJson;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class JsonSample : MonoBehaviour
{
    /// <summary>
    /// Parallel arrays indexed by app slot, filled by LoadAlbumData. Each must hold at least limit
    /// entries.
    /// </summary>
    public string[] app_name;
    public string[] app_url;
    public string[] img_url;
    public string[] screenshot_url;
    public string[] screenshot_orient;
    public GameObject[] img_material;
    public string[] app_protocol;
    public string[] package_name;
    public string[] ifa_key;
    public GameObject cartello_full;
    public GameObject cartello_limited;
    public Casella[] caselle;
    public string screenshot_url_temp;
    public Texture2D loadingTex;
    /// <summary>
    /// Number of app slots handled everywhere: the cubes named CubeInside0 to CubeInside13, the
    /// JSON entries and the icon textures.
    /// </summary>
    private int limit = 14;
    public TextMesh mesh_gamename;
    public GameObject mesh_screenshot;
    public GameObject mesh_closebtn;
    public GameObject mesh_downloadbtn;
    public GameObject mesh_modalwindow;
    public GameObject mesh_bigscreenshot;
    public int selected_game_number;
    public GameObject loadingimage;
    public GameObject gamelogic;
	private ErrorScreen errorscreen;
	
	/// <summary>
	/// Connectivity request created by CheckConnection and awaited by TESTA and RicaricaJSON.
	/// </summary>
	private WWW ping;
	/// <summary>
	/// Set by KillRequest, so CheckConnection can tell a timed-out request from one that finished
	/// on its own.
	/// </summary>
	private bool pingKilled;
	
	public Texture2D atlasData;
	/// <summary>
	/// One texture per icon slot, created in TextureLoad and assigned to the matching cube's shared
	/// material.
	/// </summary>
	public Texture2D[] atlasDataa;
	
    private void Awake()
    {
		cartello_full.SetActive(false);
		cartello_limited.SetActive(true);
        errorscreen = GameObject.Find("ErrorScreen").GetComponent<ErrorScreen>();

        selected_game_number = 1;
        for (int i = 0; i < limit; i++)
        {
            // Every cube from CubeInside0 to CubeInside13 must exist in the scene, since the
            // result is dereferenced without a check.
            GameObject cubeInside = GameObject.Find("CubeInside" + i);

            cubeInside.renderer.material.mainTexture = loadingTex;
            img_material[i] = cubeInside;
        }
        // Parks the detail window at z 15. TESTA moves it to z -22 to present it.
        mesh_modalwindow.transform.position = new Vector3(0.8f, 2.5f, 15);
    }

    void Start()
    {

    }

    /// <summary>
    /// When LoadTest.reviewLock is set, the detail window is not opened; walking and the calendar's
    /// follow and animation wait flags are cleared instead.
    /// </summary>
    public void TEST() {
        if (GameObject.Find("Gamelogic").GetComponent<LoadTest>().reviewLock == true)
        {
            GameObject.Find("Gamelogic").GetComponent<LoadTest>().isWalking = false;
            GameObject.Find("CalendarBlock").GetComponent<CalendarScroller>().waitForAnimation = false;
            GameObject.Find("CalendarBlock").GetComponent<CalendarScroller>().followTarget = false;
        }else{
            StartCoroutine("TESTA");
        }
    }

    IEnumerator Main()
    {
	    StartCoroutine("CheckConnection");
	    
        string country = "en";
        string version = "1.1";
        string device = "UNITY EDITOR";

        country = PlayerPrefs.GetString("YourCountry");
        device = "Android";

        // country comes from the stored "YourCountry" preference, which is empty if it was never
        // saved.
        WWW www = new WWW("https://cloud.example/product/VD2014/apps.php?country=" + country + "&device=" + device + "&version=" + version);

        float elapsedTime = 0.0f;

        // Wait until the download is done
        while (!www.isDone)
        {
            elapsedTime += Time.deltaTime;

            // The timeout accumulates Time.deltaTime, so it counts game-time frames rather than
            // wall-clock time.
            if (elapsedTime >= 10.0f)
            {
                break; // break out of the loop!
            }

            yield return null;
        }

        // A false isDone here means the loop left through the 10-second timeout rather than by
        // completing.
        if (!www.isDone || !string.IsNullOrEmpty(www.error))
        {
            Debug.Log(string.Format("Json non caricato. Errore: " + www.error));

            Client.SendEventHit("Errori", "Errore nel download del Json: "+www.error, string.Empty, 1);
            
            errorscreen.doShow = true;
            // The error screen is shown by moving it to z -26 and hidden by moving it to z 36, as
            // on the success path below.
            errorscreen.transform.position = new Vector3(0, 0, -26);
            yield break;
        }


        bool is_that_a_json = IsJson(www.text);
        if (!is_that_a_json)
        {
            Debug.Log("NOT A JSON");
            errorscreen.doShow = true;
            errorscreen.transform.position = new Vector3(0, 0, -26);
            yield break;
        }

        // Starts the music cycle once, after 1.5 s. Audio and ResetMusic then keep rescheduling
        // each other.
        Invoke("Audio", 1.5f);
        errorscreen.doShow = false;
        errorscreen.transform.position = new Vector3(0, 0, 36);

        string response = www.text;

        LoadAlbumData(response);

        foreach (Casella casella in caselle)
        {
            casella.CheckCasella();
        }
        yield return true;
    }

    public void Audio()
    {
        gamelogic.audio.Play();
        // The track plays for 19 s. ResetMusic then stops it and restarts it after a random 9 to
        // 12 s pause, and the cycle repeats indefinitely.
        Invoke("ResetMusic", 19);
    }

    public void ResetMusic()
    {
        gamelogic.audio.Stop();
        Invoke("Audio", UnityEngine.Random.Range(9f, 12f));
    }

    /// <summary>
    /// This is only a bracket-shape check, and &amp;&amp; binds tighter than ||. For example, "
    /// [1]\n" trims to "[1]" and passes, while "{ x" fails. The body is not parsed here.
    /// </summary>
    public bool IsJson(string input)
    {
        input = input.Trim();
        return input.StartsWith("{") && input.EndsWith("}")
               || input.StartsWith("[") && input.EndsWith("]");
    }

    public void LoadAlbumData(string json_text)
    {
        LitJson.JsonData json_data = LitJson.JsonMapper.ToObject(json_text);

		//IN MODALITA REVIEW
		if((string)json_data["enabled"] == "KO"){
			GameObject.Find("Gamelogic").GetComponent<LoadTest>().reviewLock = true;
			cartello_full.SetActive(false);
			cartello_limited.SetActive(true);
		}else{
			
			GameObject.Find("Gamelogic").GetComponent<LoadTest>().reviewLock = false;
			cartello_full.SetActive(true);
			cartello_limited.SetActive(false);
		}

        string new_year_value = (string)json_data["year"];
        // A change of "year" wipes both the plain and the obscured preferences, including the
        // CheckApp flags. The new year is then stored so the wipe happens once per change.
        if (ObscuredPrefs.GetString("yearKey") != new_year_value)
        {
            PlayerPrefs.DeleteAll();
            ObscuredPrefs.DeleteAll();
            ObscuredPrefs.SetString("yearKey", new_year_value);
        }

        // The boxes are re-checked after the possible wipe above, so they reflect the cleared
        // preferences.
        Casella[] caselle2 = GameObject.Find("Gamelogic").GetComponent<LoadTest>().caselle;
        foreach (Casella casella in caselle2)
        {
            casella.CheckCasella();
        }

        // Reads entries 0 to limit-1 of "data", so the response is expected to hold at least limit
        // entries.
        for (int i = 0; i <= limit-1; i++)
        {
            app_name[i] = (string)json_data["data"][i]["nome"];
            img_url[i] = (string)json_data["data"][i]["link_icona"];
            screenshot_url[i] = (string)json_data["data"][i]["link_screenshot"];
            screenshot_orient[i] = (string)json_data["data"][i]["screenshot_orientation"];

            string ifa_key = (string)json_data["data"][i]["ifa_key"];
            string adid = string.Empty;
            // Reads the Android "android_id" secure setting through JNI, once per entry.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject contentResolver = activity.Call<AndroidJavaObject>("getContentResolver");

                AndroidJavaClass secureClass = new AndroidJavaClass("android.provider.Settings$Secure");
                adid = secureClass.CallStatic<string>("getString", contentResolver, "android_id");
                activity.Dispose(); contentResolver.Dispose(); secureClass.Dispose();
            }
            // A tracking parameter is appended only when both the entry's ifa_key and the device
            // id are non-empty. For example, link_store "…?id=x" with ifa_key "aid" and id "abc"
            // gives "…?id=x&aid=abc".
            if (ifa_key != null
                && ifa_key != string.Empty
                && adid != null
                && adid != string.Empty)
                app_url[i] = (string)json_data["data"][i]["link_store"] + "&" + ifa_key + "=" + adid;
            else
                app_url[i] = (string)json_data["data"][i]["link_store"];

            package_name[i] = (string)json_data["data"][i]["package_name"];
        }
        // Runs after package_name is filled, because the installed-app check needs those names.
        GameObject.Find("Gamelogic").GetComponent<LoadTest>().CheckIfAppsAreInstalled();
        StartCoroutine("TextureLoad");
        ScheduleNotifications();
    }

    IEnumerator TextureLoad()
    {
		StartCoroutine("CheckConnection");
        for (int i = 0; i < limit; i++)
        {
            WWW iconWww = new WWW(img_url[i]);
            yield return iconWww;
            if (iconWww.error != null)
            {
                // Waits 10 s before trying the icons again
                for (float waited = 0.0f; waited < 10.0f; waited += Time.deltaTime)
                    yield return null;
                // On any icon error, the coroutine waits about 10 s of frame time, then restarts
                // from icon 0 and ends this run. It retries until every icon succeeds.
                StartCoroutine("TextureLoad");
                yield break;
            }
            if (iconWww.isDone)
            {
                // Each icon gets its own RGB24 texture with no mipmaps, sized from the downloaded
                // image.
                atlasDataa[i] = new Texture2D(iconWww.texture.width, iconWww.texture.height, TextureFormat.RGB24, false);
                iconWww.LoadImageIntoTexture(atlasDataa[i]);
            }
            if (iconWww.isDone)
            {
				// Assigning to sharedMaterial changes the material itself, so it affects every
				// renderer that uses it.
				img_material[i].renderer.sharedMaterial.mainTexture = atlasDataa[i];
                iconWww.Dispose();
                iconWww = null;
            }
        }
    }
    
    void ScheduleNotifications()
    {
		// Clears earlier schedules first, so repeated calls from reloads do not pile up
		// duplicates.
		UM_NotificationController.instance.CancelAllLocalNotifications ();
        string notificationText = "Every day's full of love with Valentine's day! Discover now today's romantic surprise!";

        // The enum name is lowercased, for example SystemLanguage.Italian becomes "italian".
        // Unlisted languages keep the English text.
        string language = Application.systemLanguage.ToString().ToLower();
        switch (language)
        {
            case "italian":
                notificationText = "Ogni giorno è pieno d'amore con San Valentino! Scopri subito la romantica sorpresa di oggi!";
                break;
            case "spanish":
                notificationText = "¡Cada día está lleno de amor! ¡Descubre ahora la sorpresa romántica del día!";
                break;
            case "german":
                notificationText = "Jeder Tag ist voller Liebe mit Valentinstag !Entdecken jetzt die romantische Überraschung!";
                break;
            case "french":
                notificationText = "Chaque jour est plein d'amour avec Saint Valentin! Découvre la surprise romantique aujourd'hui!";
                break;
        }

        // Schedules a notification at 15:50 local time for each of 1 to 14 February of this year
        // and next year, skipping times already past. For example, on 5 February at 16:00, days 6
        // to 14 of this year and all 14 of next year are scheduled, 23 in total. Delays are
        // truncated to whole seconds.
        for (int i = 1; i <= 14; i++)
        {
            DateTime globalNotificationDate = new DateTime(DateTime.Now.Year, 2, i, 15, 50, 0);

            TimeSpan GlobalAlarmTime = globalNotificationDate.Subtract(System.DateTime.Now);
            if (GlobalAlarmTime.CompareTo(TimeSpan.Zero) > 0)
                UM_NotificationController.instance.ScheduleLocalNotification("Valentine's Day", notificationText, (int)GlobalAlarmTime.TotalSeconds);
        }

        for (int i = 1; i <= 14; i++)
        {
            DateTime globalNotificationDate = new DateTime(DateTime.Now.Year + 1, 2, i, 15, 50, 0);

            TimeSpan GlobalAlarmTime = globalNotificationDate.Subtract(System.DateTime.Now);
            if (GlobalAlarmTime.CompareTo(TimeSpan.Zero) > 0)
                UM_NotificationController.instance.ScheduleLocalNotification("Valentine's Day", notificationText, (int)GlobalAlarmTime.TotalSeconds);
        }
    }

    private IEnumerator TESTA() {

		// CheckConnection assigns ping before its first yield, so ping is already set when it is
		// awaited on the next line.
		StartCoroutine("CheckConnection");
		yield return ping;

        if (ping.error != null)
        {
             Debug.Log("NO CONNECTION! "+ping.error);
             errorscreen.doShow = true;
             errorscreen.transform.position = new Vector3(0, 0, -26);
             yield break;
        }

        // Marks the selected app as viewed by storing 1 under "CheckApp" plus its slot number.
        if (ObscuredPrefs.GetInt("CheckApp" + selected_game_number) == 0)
        {

            ObscuredPrefs.SetInt("CheckApp" + selected_game_number, 1);
            ObscuredPrefs.Save();
        }

        mesh_modalwindow.transform.position = new Vector3(0.8f, 2.5f, -22);
        Client.SendEventHit("Azioni utente", "Visualizzato il gioco: " + app_name[selected_game_number], string.Empty, 1);
		WWW screenshotWww = new WWW (screenshot_url[selected_game_number]);
		mesh_gamename.text = app_name [selected_game_number];
		mesh_downloadbtn.GetComponent<DownloadBtn> ().gameurl = app_url [selected_game_number];
		mesh_downloadbtn.GetComponent<DownloadBtn> ().gamename = app_name [selected_game_number];
		// The loading image stands in for the screenshot until the download finishes.
		mesh_screenshot.renderer.enabled = false;
		loadingimage.renderer.enabled = true;
		yield return screenshotWww;
		mesh_screenshot.renderer.enabled = true;
		loadingimage.renderer.enabled = false;
		
		if(screenshotWww.isDone){
			atlasData = new Texture2D(screenshotWww.texture.width, screenshotWww.texture.height, TextureFormat.RGB24, false);
			screenshotWww.LoadImageIntoTexture(atlasData);
			mesh_screenshot.renderer.sharedMaterial.mainTexture = atlasData;
			screenshotWww.Dispose();
			screenshotWww = null;
			// "L" rotates both screenshot meshes by -90° and gives them landscape proportions, and
			// "P" restores them to upright portrait. Any other value leaves the previous
			// transforms in place.
			if (screenshot_orient [selected_game_number] == "L") {
				mesh_screenshot.transform.localRotation = Quaternion.Euler (0, 0, -90);
				mesh_screenshot.transform.localScale = new Vector3 (1.05f, 0.91f, 2.068103f);

				mesh_bigscreenshot.transform.localRotation = Quaternion.Euler (0, 0, -90);
				mesh_bigscreenshot.transform.localScale = new Vector3 (39.8f, 22.4f, 2.485194f);
			} 

			if (screenshot_orient [selected_game_number] == "P") {
				mesh_screenshot.transform.localRotation = Quaternion.Euler (0, 0, 0);
				mesh_screenshot.transform.localScale = new Vector3 (0.9159008f, 1.049261f, 2.068103f);

				mesh_bigscreenshot.transform.localRotation = Quaternion.Euler (0, 0, 0);
				mesh_bigscreenshot.transform.localScale = new Vector3 (22.36675f, 39.76311f, 2.485194f);
			}
		}		
	}

    void OnApplicationPause(bool pauseStatus)
    {
        // Reloads only on resume, not on pause. The 3-second guard skips resume events in the
        // first seconds after launch.
        if (!pauseStatus && Time.realtimeSinceStartup > 3)
        {
            StartCoroutine("RicaricaJSON");
        }
    }
    
      /// <summary>
      /// Starts a request to a fixed web address, with an 8-second timeout handled by KillRequest.
      /// A finished request without error cancels the timeout, and an error shows the error screen.
      /// </summary>
      IEnumerator CheckConnection() {
    	
    	pingKilled = false;
    	ping = new WWW ("http://www.google.com");
    	Invoke("KillRequest", 8);
    	yield return ping;
    	
    	if(!pingKilled) {
    		if(ping.error != null) {
    			Debug.Log(ping.error);
	    		Debug.Log("PING ERROR");
	    		errorscreen.doShow = true;
	    		errorscreen.transform.position = new Vector3(0, 0, -26);
    		}
    		else {
    			CancelInvoke("KillRequest");
    		}
    	}
    }
    
    /// <summary>
    /// Fires 8 s after CheckConnection starts. It disposes the pending request and shows the error
    /// screen, and pingKilled stops CheckConnection from handling the result again.
    /// </summary>
    void KillRequest() {
    	pingKilled = true;
    	ping.Dispose();
    	Debug.Log("CONNECTION TIMEOUT!");
    	errorscreen.doShow = true;
    	errorscreen.transform.position = new Vector3(0, 0, -26);
    }
    
    /// <summary>
    /// Differs from Main in three ways. It requires the connectivity check to pass first, and a
    /// failed download is only logged and reported as an analytics event without showing the error
    /// screen. Music is not restarted and the caselle boxes are not re-checked here.
    /// </summary>
    IEnumerator RicaricaJSON() {
        StartCoroutine("CheckConnection");
		        yield return ping;
		        if (ping.error != null)
		        {
		             Debug.Log("NO CONNECTION!");
		             errorscreen.doShow = true;
		             errorscreen.transform.position = new Vector3(0, 0, -26);
		             yield break;
		        }
		
		        string country = "en";
		        string version = "1.1";
		        string device = "UNITY EDITOR";
		
		        country = PlayerPrefs.GetString("YourCountry");
		        device = "Android";

        WWW www = new WWW("https://cloud.example/product/VD2014/apps.php?country=" + country + "&device=" + device + "&version=" + version);

        float elapsedTime = 0.0f;

        // Wait until the download is done
        while (!www.isDone)
        {
            elapsedTime += Time.deltaTime;

            if (elapsedTime >= 10.0f)
            {
                break; // break out of the loop!
            }

            yield return null;
        }

        if (!www.isDone || !string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Json non caricato. Errore: " + www.error);

            Client.SendEventHit("Errori", "Errore nel download del Json: " + www.error, string.Empty, 1);
            yield break;
        }


        bool is_that_a_json = IsJson(www.text);
        if (!is_that_a_json)
        {
            Debug.Log("NOT A JSON");
            errorscreen.doShow = true;
            errorscreen.transform.position = new Vector3(0, 0, -26);
            yield break;
        }

        errorscreen.doShow = false;
        errorscreen.transform.position = new Vector3(0, 0, 36);
        string response = www.text;
        // Reparses the whole list, which also reapplies review mode, the yearly wipe, the icon
        // loading and the notification schedule.
        LoadAlbumData(response);
        yield return true;
    }
	
}
