using UnityEngine;

/// <summary>
/// Drags the town by touch or wheel, coasts after release, follows the walker on request and pulls
/// the view back inside the bounds.
/// </summary>
public class CalendarScroller : MonoBehaviour {
	void Start () {
        target = GameObject.Find("Omino");
        // Orthographic size is read after 0.2 s because it is not ready on the first frame; until
        // then camSize is 0 and drags do not move.
        Invoke("CamSize", 0.2f);
        threshold = GameObject.Find("Gamelogic").GetComponent<LoadTest>().threshold;
    }

    void CamSize () {
        //inizializzo il calcolo in frame sulla grandezza del viewport via codice perchè non riesco a fare il calcolo nella prima frame.
        camSize = (GameObject.Find("Main Camera").camera.orthographicSize)*2;
    }

    float threshold = 50;

    float touchDistance;
    public Vector2 nowPos = Vector2.zero;
    public Vector2 oldPos = Vector2.zero;
    public float scrollY, scrollX;

    float dividerX = 1.1f, dividerY = 1.1f;
    public bool canScrollX = true;
    public bool canScrollY = true;
    
    bool canScrollAll;
    public bool waitForAnimation;
    
    bool outBoundX, outBoundY;
    public float GoBackX, GoBackY;

    public bool followTarget = false;
    GameObject target;
    float camSize;
    public float TOP, LEFT, RIGHT, BOTTOM;
    float V1, V2, V3;

    //GESTIONE DRAG E BOUNDING BOX
    void Update () {
        //Calcoliamo il viewport

        float sizeX = Screen.width;
        float sizeY = Screen.height;
        float ratio = (sizeY/sizeX);
        // Vertical limits come from the screen ratio and a base of 55; for 480x800, ratio 1.667,
        // orthSize 91.7 and the limits are ±55.
        float orthSize = ratio * 55f; //Size ortografia camera; 
        BOTTOM = (sizeX / sizeY)*orthSize;
        TOP = -((sizeX / sizeY)*orthSize);//Height guardo le dimensioni dello schermo, e mi calcolo quanto spazio il frustrum della telecamera copre spostandomi dal centro. Moltiplico per 2 lo spazio ortogonale all'osservatore, che è di 55 utito, e ho il valore totale

        //Aggiorniamo la variabile se il target può ancora cercare di seguirci
        if(!followTarget && !waitForAnimation)
            canScrollAll = true;
        else
            canScrollAll = false;

        //DRAG
        if(canScrollAll && !followTarget && Input.touchCount > 0) {
            Touch touch0 = Input.GetTouch(0);
        
            // On a new touch the old position is set equal to the new one, so the jump from the
            // last touch is not counted as movement.
            oldPos = nowPos;
            nowPos = touch0.position;
        
        
            if (touch0.phase == TouchPhase.Began)
                oldPos = nowPos;
        
            dividerX = 1.0f;
            dividerY = 1.0f;

            touchDistance += Vector2.Distance(oldPos, nowPos);
            // Scrolling starts only after the finger travels past the threshold, matching the tap
            // test on the icons.
            if(touchDistance > threshold) {
                // Pixels become world units through the full view height over screen height, so
                // content follows the finger.
                scrollX = (nowPos.x - oldPos.x) * (camSize/Screen.height);
                scrollY = (nowPos.y - oldPos.y) * (camSize/Screen.height);
            }
        }
        ////////

        //SCROLL se mouse, altrimenti resetta drag
        else if(Input.GetAxis("Mouse ScrollWheel") != 0 && !followTarget) {
            dividerX = 1.0f;
            dividerY = 1.0f;
            scrollY -= Input.GetAxis("Mouse ScrollWheel")/1.6f;
        } else {
            touchDistance = 0;
            if(!followTarget) {
                if(Input.touchCount == 0)
                {
                    // After release the speed divides by a divisor growing 0.025 per frame, so the
                    // coast slows faster each frame.
                    dividerX += 0.025f;
                    dividerY += 0.025f;
                    scrollX /= dividerX;
                    scrollY /= dividerY;
                }
            }
            else
            {
                //Desidero che con l'auto scroll di followtarget l'omino raggiunga press'a poco le coordinate sullo schermo della posizione (0,1300)
                //Usiamo una mappa in cui la telecamera rimane fissa dov'è, e le coordinate di tutti gli elementi circostanti siano in ralazione allo schermo.
                //Con follow target la posizione dell'omino rimane nel viewport. Nella variabile "scrollY" scriviamo scorrimento dell'asse Y della telecamera.
                //Essendo omino fuori dall'asse telecamera l'effetto di scrollarlo dall'asse non ha effetto sulla telecamera, per cui metto le sue coordinate sullo 
                //schermo divise per 1300
                Vector3 pos = Camera.main.ViewportToScreenPoint(target.transform.position + new Vector3(0, 15, 0));
                // Clamped to ±2 per frame so a far walker does not make the view jump.
                scrollY = Mathf.Clamp(-pos.y/1300, -2, 2);
            }
        }
        ////////
        
        //Blocco facoltativo per non far spostare la telecamera a segiconda dell'asse
        if(!canScrollX)
            scrollX = 0;
        if(!canScrollY)
            scrollY = 0;

        Move();
    }

    //GESTIONE BOUNDING BOX NELLE CAMERE
    void Move () {
        // Overshoot is recomputed each frame; inside the bounds GoBack is 0.
        outBoundX = false;
        outBoundY = false;

        
        //Calcoliamo la distanza di sicurezza che dobbiamo tenere dai confini/oltre i confini
        if(transform.position.x > RIGHT)
        {
            GoBackX = transform.position.x - RIGHT;
            outBoundX = true;
        }
        else if(transform.position.x < LEFT)
        {
            GoBackX = transform.position.x - LEFT;
            outBoundX = true;
        }
        else
            GoBackX = 0;

        if(transform.position.y < TOP)
        {
            GoBackY = transform.position.y - TOP;
            outBoundY = true;
        }
        else if (transform.position.y > BOTTOM)
        {
            GoBackY = transform.position.y - BOTTOM;
            outBoundY = true;
        }
        else
            GoBackY = 0;
        ////////
        
        //Cancelliamo anche la distanza di ritorno per evitare che la camera sgancini l'ominoquando egli è in fase di camminata e la telecamera lo stà inseguendo (altrimenti arriverebbe non perfettamente al centro dell'asse X).
        //Controllo anche che non abbia le dita sullo schermo, per evitare che quando si lascia il video scatti un po' indietro in fase di sgancio.
        if(followTarget || Input.touchCount > 0)
        {
            GoBackX = 0;
            GoBackY = 0;
        }
        /////////
        
        //Applichiamo il dividendo di protezione e aggiorniamo la posizione VISIVA della telecamera
        if(outBoundX) scrollX /= 3;
        if(outBoundY) scrollY /= 3;
        transform.position += new Vector3(scrollX - GoBackX/8, scrollY - GoBackY/8, 0);
        ////////
    }
}
