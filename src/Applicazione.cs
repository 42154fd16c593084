//Script associato alle icone di gioco 1-14 posizionate sugli edifici. Gestice suono clic, chiamata omino, chiamata finestra modale e animazione
using UnityEngine;

/// <summary>
/// Sits on each building icon; a tap sends the walker, and when it stops the matching animation is
/// attached.
/// </summary>
public class Applicazione : MonoBehaviour {
    public int gamenumber;
    public string appurl;
    float scrolled;
    public GameObject mesh_modalwindow;
    public GameObject omino;
    /// <summary>
    /// Total finger travel in pixels above which a touch counts as a drag, not a tap.
    /// </summary>
    float threshold = 50;
    bool ominoArrived = true;

    //Setup
    void Start () {
        this.gameObject.AddComponent<AudioSource>();
        audio.playOnAwake = false;
        audio.clip = (AudioClip) Resources.Load("Sounds/click");
        mesh_modalwindow = GameObject.Find("ModalWindow0");
        omino = GameObject.Find("Omino");
    }

    //Continuamente controlla se omino è arrivato. Se sì toglie animazione sprite
    void Update () {
        //controlla drag
        if (Input.touchCount > 0) {
            // Accumulates over the whole touch and resets only when no finger is down, so one long
            // drag blocks the tap.
            scrolled += Input.GetTouch(0).deltaPosition.magnitude;
        } else {
            scrolled = 0;
        }
        
        // ominoArrived stops this from running again every frame while the walker stands still;
        // only the icon that was tapped has it false.
        if (!ominoArrived && omino.GetComponent<SplineAnimator>().speed == 0) {
            ominoArrived = true;
            omino.GetComponent<Omino>().CancelInvoke("Footstep"); //Resetta gli step di camminata
            GameObject.Find("Omino/Sprite").renderer.enabled = true; //Attiva il mini sprite
            GameObject.Find("Omino/SpriteAnimated").renderer.enabled = false; //Disattiva il camminare
            AttachAnimation();
        }
    }

    //Evento al UP tattile associato anche al tap
    void OnMouseUp () {
        // Hidden icons, drags and taps during a walk are ignored, so one walk runs at a time.
        if(gameObject.renderer.enabled && scrolled < threshold && !GameObject.Find("Gamelogic").GetComponent<LoadTest>().isWalking) {
            ClickActions();
            audio.Play();
        }
    }

    public void ClickActions () {
        //Toglie ritaglio
        GameObject redRitaglio = GameObject.Find("RitaglioRed");
        // Unparenting first lets the world position be set directly before the marker joins the
        // top parallax layer; z -15 draws it in front.
        redRitaglio.transform.parent = null;
        redRitaglio.transform.position = new Vector3(transform.position.x, transform.position.y, -15);
        redRitaglio.transform.parent = GameObject.Find("PARALLAX_Top").transform;

        GameObject.Find("CalendarBlock").GetComponent<CalendarScroller>().followTarget = true; //Attiva l'inseguimento di omino
        GameObject.Find("Gamelogic").GetComponent<LoadTest>().isWalking = true; //Attiva passaggio fase di camminata omino
        ominoArrived = false;

        //Disabilita mini sprite e abilita quello animato
        GameObject.Find("Omino/Sprite").renderer.enabled = false;
        GameObject.Find("Omino/SpriteAnimated").renderer.enabled = true;

        // Tapping the building already targeted keeps the current path; gotoDay is one more than
        // the game number.
        if (omino.GetComponent<Omino>().gotoDay != gamenumber+1) {
            omino.GetComponent<SplineAnimator>().speed = 0.1f; //Setta velocità di basso profilo perchè partirà in fase di camminata
            omino.GetComponent<Omino>().Footstep(); //Applica camminata
            omino.GetComponent<Omino>().gotoDay = gamenumber+1; //Fa inseguire a omino il gioco selezionato
            omino.GetComponent<Omino>().UpdateDestination(); //Barricades: aggiorna la destinazione alla variabile gotoDay, considerando la posizione in tempo reale di omino
        }
    }

    /// <summary>
    /// Game numbers 0 to 13 map to their animations; any other value attaches nothing, so no game
    /// opens.
    /// </summary>
    void AttachAnimation () {
        //Chiamato al fermo dell'omino, attacca soundemittel allo script dell'animazione
        GameObject mySoundEmitter = GameObject.Find("SoundEmitter");
        switch (gamenumber) {           
            case 0:
                mySoundEmitter.AddComponent<ANIM_Carousel>();
                break;
            case 1:
                mySoundEmitter.AddComponent<ANIM_Pizzeria>();
                break;
            case 2:
                mySoundEmitter.AddComponent<ANIM_Bakery>();
                break;
            case 3:
                mySoundEmitter.AddComponent<ANIM_Volcano>();
                break;
            case 4:
                mySoundEmitter.AddComponent<ANIM_Birds>();
                break;
            case 5:
                mySoundEmitter.AddComponent<ANIM_Jewelry>();
                break;
            case 6:
                mySoundEmitter.AddComponent<ANIM_Palloncini>();
                break;
            case 7:
                mySoundEmitter.AddComponent<ANIM_Fish>();
                break;
            case 8:
                mySoundEmitter.AddComponent<ANIM_Lampioni>();
                break;
            case 9:
                mySoundEmitter.AddComponent<ANIM_FlowerShop>();
                break;
            case 10:
                mySoundEmitter.AddComponent<ANIM_Fontana>();
                break;
            case 11:
                mySoundEmitter.AddComponent<ANIM_Cartello>();
                break;
            case 12:
                mySoundEmitter.AddComponent<ANIM_Cigni>();
                break;
            case 13:
                mySoundEmitter.AddComponent<ANIM_Girl>();
                break;
        }
    }
}
