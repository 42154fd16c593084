//Script associato allo SoundEmitter del mobilino del vulcano, gestisce l'animazione: //suono, shake vulcano, apparizione cuori piccoli e grandi
using UnityEngine;

/// <summary>
/// Volcano animation: a rumble clip and a shake at once, then a stream of small hearts and one big
/// heart, then the game hand-off.
/// </summary>
public class ANIM_Volcano : MonoBehaviour {
    GameObject heartSmall;
    GameObject heartBig;
    GameObject volcanoObj;
    AudioClip volcanoSound;
    AudioClip heartSound;
    GameObject heartEmitter;
    Vector3 volcanoFirstPos;
    /// <summary>
    /// Velocity state that SmoothDamp reads and updates between steps. It must stay a field, not a
    /// local.
    /// </summary>
    float VY;

    float tempShake;
    /// <summary>
    /// The shake rises toward 0.3; once it passes 0.29 the target becomes 0, so the shake builds up
    /// and then dies away.
    /// </summary>
    float targetShake = 0.3f;

    int gameNumber = 3;

    //Dichiarazione variabili
    void Start () {
        audio.pitch = 1;
        // Lowered for this animation only; EndAnimation sets it back to 1.
        audio.volume = 0.6f;

        heartSmall = (GameObject) Resources.Load("Animations/PREFAB_VulcanoCuorePiccolo");
        heartBig = (GameObject) Resources.Load("Animations/PREFAB_VulcanoCuoreGrande");
        heartEmitter = GameObject.Find ("VulcanoGenerator");
        volcanoSound = (AudioClip)Resources.Load("Sounds/volcano_pre");
        heartSound = (AudioClip)Resources.Load("Sounds/volcano_bubble");
        volcanoObj = GameObject.Find ("Vulcano");
        // Rest position. Each shake offset is added to it, not to the current position, so the
        // volcano doesn't drift.
        volcanoFirstPos = volcanoObj.transform.localPosition;

        audio.PlayOneShot(volcanoSound);
        // Small hearts fire every 0.3 s from 1.6 s (1.6, 1.9 … 3.7). StopSmallHearts at 3.9 s
        // cancels them before 4.0 s, so about eight appear. The big heart comes at 2.6 s.
        InvokeRepeating("GenerateSmallHeart", 1.6f, 0.3f);
        Invoke("GenerateBigHeart", 2.6f);
        Invoke("StopSmallHearts", 3.9f);

        Invoke("EndAnimation", 5.3f);
    }

    void FixedUpdate () {
        //Gestione shake vulcano
        tempShake = Mathf.SmoothDamp(tempShake, targetShake, ref VY, 0.85f);
        if (tempShake > 0.29f) {
            targetShake = 0;
        }
        // Random x/y jitter within ±tempShake/1.4. At the 0.3 peak that is up to about 0.21 units.
        volcanoObj.transform.localPosition = volcanoFirstPos + new Vector3(Random.Range(-tempShake,tempShake)/1.4f, Random.Range(-tempShake,tempShake)/1.4f, 0);
    }

    void GenerateSmallHeart () {
        // Small hearts use a wider pitch range than the big one.
        audio.pitch = Random.Range(0.7f, 1.3f);
        audio.PlayOneShot(heartSound);
        GameObject myHeart = (GameObject) Instantiate(heartSmall, heartEmitter.transform.position, Quaternion.identity);
        // Parented to CalendarBlock so the hearts scroll with the calendar.
        myHeart.transform.parent = GameObject.Find ("CalendarBlock").transform;
    }

    void GenerateBigHeart () {
        audio.pitch = Random.Range(0.95f, 1.15f);
        audio.PlayOneShot(heartSound);
        GameObject myHeart = (GameObject) Instantiate(heartBig, heartEmitter.transform.position, Quaternion.identity);
        myHeart.transform.parent = GameObject.Find ("CalendarBlock").transform;
    }

    void StopSmallHearts () {
        // Cancels only the repeating small-heart calls; the pending EndAnimation call is
        // unaffected.
        CancelInvoke("GenerateSmallHeart");
    }

    //Fine animazione, resetta le variabili e chiama il nuovo gioco
    void EndAnimation () {
        audio.volume = 1;
        audio.pitch = 1;
        
        Camera.main.GetComponent<JsonSample>().selected_game_number = gameNumber;
        Camera.main.GetComponent<JsonSample>().TEST();

        Destroy(this);
    }
}
