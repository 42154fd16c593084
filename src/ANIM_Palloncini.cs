//Script associato allo SoundEmitter del mobilino dei palloncini, gestisce l'animazione: //suono, apparizione palloncini
using UnityEngine;

public class ANIM_Palloncini : MonoBehaviour {

    GameObject balloon;
    AudioClip balloonSound;
    GameObject balloonEmitter;

    int gameNumber = 6;

    //Dichiarazione variabili
    void Start () {
        // Reset because the shared AudioSource may still hold a pitch left by another animation.
        audio.pitch = 1;

        // One prefab, instantiated three times by GoBalloon.
        balloon = (GameObject) Resources.Load("Animations/PREFAB_Palloncino");
        balloonEmitter = GameObject.Find ("BalloonEmitter");
        balloonSound = (AudioClip)Resources.Load("Sounds/palloncino");

        // Sounds play at 0, 1.6 and 2.8 s. Each balloon appears 0.3 s after its sound, at 0.3, 1.9
        // and 3.1 s, and the animation ends at 5.0 s.
        GenerateBalloon1();
        Invoke("GenerateBalloon2", 1.6f);
        Invoke("GenerateBalloon3", 2.8f);

        Invoke("EndAnimation", 5.0f);
    }

    void GenerateBalloon1 () {
        audio.pitch = 1f;
        audio.PlayOneShot(balloonSound);
        Invoke("GoBalloon", 0.3f);
    }

    void GenerateBalloon2 () {
        // The pitch changes for each balloon (1, 0.9, 1.1), so the same clip sounds different each
        // time. PlayOneShot uses the pitch set at the moment of the call.
        audio.pitch = 0.9f;
        audio.PlayOneShot(balloonSound);
        Invoke("GoBalloon", 0.3f);
    }

    void GenerateBalloon3 () {
        audio.pitch = 1.1f;
        audio.PlayOneShot(balloonSound);
        Invoke("GoBalloon", 0.3f);
    }

    void GoBalloon () {
        // Spawns at the emitter's current position with no rotation.
        Instantiate(balloon, balloonEmitter.transform.position, Quaternion.identity);
    }

    //Fine animazione, resetta le variabili e chiama il nuovo gioco
    void EndAnimation () {
        audio.volume = 1;
        audio.pitch = 1;
        
        Camera.main.GetComponent<JsonSample>().selected_game_number = gameNumber;
        Camera.main.GetComponent<JsonSample>().TEST();

        // Only the script is removed; the emitter object stays for the next animation.
        Destroy(this);
    }
}
