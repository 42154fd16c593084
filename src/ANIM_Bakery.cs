//Script associato allo SoundEmitter del mobilino della panetteria, gestisce l'animazione e chiama il gioco
using UnityEngine;

/// <summary>
/// Added to the SoundEmitter for building 2; sets the pitch, then opens game 2 at 2 s.
/// </summary>
public class ANIM_Bakery : MonoBehaviour {

    int gameNumber = 2;

    //Dichiarazione variabili
    void Start () {
        audio.pitch = 1;

        Invoke("EndAnimation", 2.0f);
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
