//Script associato allo SoundEmitter del mobilino della pizzeria, gestisce l'animazione: //suono, apparizione nubi di fumo
using UnityEngine;

public class ANIM_Pizzeria : MonoBehaviour {

    GameObject fumo;
    AudioClip smokeSound;
    GameObject smokeEmitter;

    int gameNumber = 1;

    //Dichiarazione variabili
    void Start () {
        // Clears any pitch left on the shared AudioSource before the first cloud sets a random
        // one.
        audio.pitch = 1;

        // The same prefab serves all three clouds.
        fumo = (GameObject) Resources.Load("Animations/PREFAB_Fumo");
        smokeEmitter = GameObject.Find ("SmokeEmitter");
        smokeSound = (AudioClip)Resources.Load("Sounds/pizzeria_fumo");

        // Clouds appear at 0, 0.75 and 1.5 s, and the game hand-off comes at 3.2 s, 1.7 s after
        // the last cloud.
        GenerateCloud1();
        Invoke("GenerateCloud2", 0.75f);
        Invoke("GenerateCloud3", 1.5f);

        Invoke("EndAnimation", 3.2f);
    }

    void GenerateCloud1 () {
        // Each puff gets a random pitch between 0.95 and 1.15 so the three repeats of the clip
        // don't sound identical.
        audio.pitch = Random.Range(0.95f, 1.15f);
        audio.PlayOneShot(smokeSound);
        GameObject myCloud = (GameObject) Instantiate(fumo, smokeEmitter.transform.position, Quaternion.identity);
        // Parenting the cloud to the front parallax layer makes it move with that layer when the
        // calendar scrolls, instead of staying fixed in world space. The layer is looked up again
        // on every call.
        myCloud.transform.parent = GameObject.Find ("CalendarBlock/PARALLAX_Front").transform;
    }
    void GenerateCloud2 () {
        audio.pitch = Random.Range(0.95f, 1.15f);
        audio.PlayOneShot(smokeSound);
        GameObject myCloud = (GameObject) Instantiate(fumo, smokeEmitter.transform.position, Quaternion.identity);
        myCloud.transform.parent = GameObject.Find ("CalendarBlock/PARALLAX_Front").transform;
    }

    void GenerateCloud3 () {
        audio.pitch = Random.Range(0.95f, 1.15f);
        audio.PlayOneShot(smokeSound);
        GameObject myCloud = (GameObject) Instantiate(fumo, smokeEmitter.transform.position, Quaternion.identity);
        myCloud.transform.parent = GameObject.Find ("CalendarBlock/PARALLAX_Front").transform;
    }

    //Fine animazione, resetta le variabili e chiama il nuovo gioco
    void EndAnimation () {
        audio.volume = 1;
        audio.pitch = 1;
        
        // Hands game number 1 to JsonSample, then calls its TEST().
        Camera.main.GetComponent<JsonSample>().selected_game_number = gameNumber;
        Camera.main.GetComponent<JsonSample>().TEST();

        // Destroys only this component, so the SoundEmitter can take another animation script
        // later.
        Destroy(this);
    }
}
