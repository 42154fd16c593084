/*
 * Holds the shared state other scripts read (day tiles, the walking flag and the tap threshold)
 * and tracks which of 14 promoted apps are installed. Each slot's state lives in ObscuredPrefs
 * under "CheckApp" plus its index. On every resume from background, CheckIfAppsAreInstalled looks
 * for each package's data directory. A found slot at 1 becomes 2 and is reported to Parse, and one
 * at 0 becomes 2 with no report. Prefs are saved on pause.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Parse;

public class LoadTest : MonoBehaviour {
		
	public Casella[] caselle;
	public bool isWalking;
	public int giornoMese	;
	public GameObject downloadbar;
	public GameObject reviewtext;
	public bool reviewLock;
	public float threshold = 50f;

	void Awake(){
		reviewLock = false;
		// The tap threshold scales with screen height, with integer division truncating: 1920 rows
		// give 64 and 800 give 26.
		threshold = Screen.height/30;
		GoogleAnalytics.Client.SendEventHit ("Sistema", "Applicazione avviata", string.Empty, 1);

		Invoke("ChangeItemsRes",0.3f);
	}

	void ChangeItemsRes() {
		//DOWNLOAD BAR
		Vector3 dbarpos = GameObject.Find("Main Camera").camera.ScreenToWorldPoint(new Vector3(Screen.width/2,0,0));
		downloadbar.transform.parent = null;
		downloadbar.transform.position = new Vector3(dbarpos.x,dbarpos.y,10.5f);
		downloadbar.transform.parent = GameObject.Find("ModalWindow0").transform;
		Vector3 revpos = GameObject.Find("Main Camera").camera.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height,0));
		if(reviewtext) {
			// The review text sits 24 units below the top-centre of the screen, at z -20.25.
			reviewtext.transform.position = new Vector3(revpos.x,revpos.y-24f,-20.25f);
		}

	}

	void OnApplicationPause(bool pauseStatus) {

		if(pauseStatus == true) {
			GoogleAnalytics.Client.SendEventHit ("Sistema", "App entrata in background", string.Empty, 1);
			// Writes the CheckApp states to storage on entering background, so they persist if the
			// app is closed there.
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
		}
		else {
			GoogleAnalytics.Client.SendEventHit ("Sistema", "App riaperta dal background", string.Empty, 1);
			CheckIfAppsAreInstalled();
		}

	}

	public void CheckIfAppsAreInstalled() {
		JsonSample json = Camera.main.GetComponent<JsonSample>();
		// Fixed at 14 slots, so JsonSample's app_name and package_name must each hold at least 14
		// entries.
		for(int i=0; i<14; ++i) {
			string appname = json.app_name[i];
			// Empty or null names are skipped, and reviewLock set to true stops every check.
			if(appname != string.Empty && appname != null && reviewLock == false && ExistCondition(json.package_name[i])) {
				// The slot is marked 2 and saved before the Parse upload starts. WriteInParse puts
				// it back to 1 if the save fails, so it is retried on a later resume.
				if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("CheckApp"+i) == 1) {
					Debug.Log(appname+" IS NEWLY INSTALLED");
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("CheckApp"+i,2);
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
					GoogleAnalytics.Client.SendEventHit ("Sistema", "Il gioco "+appname+" è stato appena installato", string.Empty, 1);
					StartCoroutine(WriteInParse(i));
				}
				else if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("CheckApp"+i) == 0) {
					Debug.Log(appname+" WAS ALREADY ON THE DEVICE");
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("CheckApp"+i,2);
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
				}
			}
		}
	}

	bool ExistCondition(object valueToCheck) {
        // Treats the app as installed when Directory.Exists finds data/data/ followed by the
        // package name.
        if(Directory.Exists("data/data/"+valueToCheck)) {
        	return true;
        }
        return false;  
    }

	/// <summary>
	/// Sends one AppInstallate record with the app name, system language, stored country, device
	/// type and the slot's stored protocol string. It polls the save task each frame until it
	/// finishes.
	/// </summary>
	IEnumerator WriteInParse (int appnum) {
		string device = "UNITY EDITOR";
		device = "Android";
		
		// DATA SEND TO PARSE
		ParseObject write = new ParseObject("AppInstallate");
		write["nome"] = Camera.main.GetComponent<JsonSample>().app_name[appnum];
		write["lingua_device"] = Application.systemLanguage.ToString();
		write["paese_device"] = PlayerPrefs.GetString("YourCountry");
		write["tipo_device"] = device;
		write["protocol"] = PlayerPrefs.GetString("protocol"+appnum);
		var saveTask = write.SaveAsync();
		while(!saveTask.IsCompleted) yield return null;
		// A failed save puts the slot back to 1, so the next resume sends it again.
		if(saveTask.IsFaulted) {
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("CheckApp"+appnum,1);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
		}
		yield return null;
	}

	void Update() {
		// F12 wipes both PlayerPrefs and ObscuredPrefs, clearing every CheckApp slot as well as
		// the stored country and protocol strings.
		if(Input.GetKeyDown(KeyCode.F12)) {
			Debug.Log("ALL ObscuredPrefs DELETED");
			PlayerPrefs.DeleteAll();
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteAll();
			PlayerPrefs.Save();
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();

		}
	}

}
