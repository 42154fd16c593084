//Script associato allo SoundEmitter del mobilino dei lampioni, gestisce l'animazione: //suono, rotazione mobilino
using UnityEngine;

/// <summary>
/// Lamp animation for game 8: it plays three clips in turn, setting each lamp's rotation to zero at
/// its clip, then puts the lamps back to 180° and passes the game number to JsonSample.
/// </summary>
public class ANIM_Lampioni : MonoBehaviour {

    GameObject lampione1;
    GameObject lampione2;
    GameObject lampione3;
    AudioClip lampioneSound1;
    AudioClip lampioneSound2;
    AudioClip lampioneSound3;

    /// <summary>
    /// Written into JsonSample.selected_game_number just before TEST() is called in EndAnimation.
    /// </summary>
    int gameNumber = 8;

    //Dichiarazione variabili
    void Start () {
        // Every ANIM_ script added to this SoundEmitter plays through the same AudioSource, and
        // some of them change its pitch and volume.
        audio.pitch = 1;

        // These paths must exist in the scene when the component is added, or the later rotations
        // hit a null reference.
        lampione1 = GameObject.Find ("Fioraio/Lamp1/Lampione1");
        lampione2 = GameObject.Find ("Fioraio/Lamp2/Lampione2");
        lampione3 = GameObject.Find ("Fioraio/Lamp3/Lampione3");

        lampioneSound1 = (AudioClip) Resources.Load("Sounds/luce_01");
        lampioneSound2 = (AudioClip) Resources.Load("Sounds/luce_02");
        lampioneSound3 = (AudioClip) Resources.Load("Sounds/luce_03");

        // Timeline: lamp 1 at 0 s, lamp 2 at 0.75 s, lamp 3 at 1.5 s, end at 2.7 s. Invoke finds
        // methods by name, so renaming one silently breaks the sequence.
        Uno();
        Invoke("Due", 0.75f);
        Invoke("Tre", 1.5f);

        Invoke("EndAnimation", 2.7f);
    }

    //Suoni e rotazioni lampioni 
    void Uno () {
        audio.PlayOneShot(lampioneSound1);
        lampione1.transform.localEulerAngles = Vector3.zero;
    }
    void Due () {
        audio.PlayOneShot(lampioneSound2);
        lampione2.transform.localEulerAngles = Vector3.zero;
    }
    void Tre () {
        audio.PlayOneShot(lampioneSound3);
        lampione3.transform.localEulerAngles = Vector3.zero;
    }

    //Fine animazione, resetta le variabili e chiama il nuovo gioco
    void EndAnimation () {
        // Restores the 180° Y rotation so that the next run again turns each lamp from 180° to
        // zero.
        lampione1.transform.localEulerAngles = new Vector3(0, 180, 0);
        lampione2.transform.localEulerAngles = new Vector3(0, 180, 0);
        lampione3.transform.localEulerAngles = new Vector3(0, 180, 0);
        
        audio.volume = 1;
        audio.pitch = 1;
        
        Camera.main.GetComponent<JsonSample>().selected_game_number = gameNumber;
        Camera.main.GetComponent<JsonSample>().TEST();


        // Removes only this component, so the SoundEmitter object stays and can take the next
        // animation script.
        Destroy(this);
    }
}
