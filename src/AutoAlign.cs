//Script associato agli elementi cincischiati. Ne gestisce capovolgimento, per creare l'effetto flip//
using UnityEngine;

/// <summary>
/// Flips a sprite horizontally to face the way it is moving and, if asked, keeps its local rotation
/// at zero.
/// </summary>
public class AutoAlign : MonoBehaviour {
    public bool alignDirection = true;
    public int mult = -1;
    public bool alignRotation = false;


    Vector3 oldPos;
    float myXscale;

    void Start() {
        myXscale = transform.localScale.x; //Prendo la mia scala X
        oldPos = transform.position; //Prendo la mia posizione

        //Attivo le chiamate a Mirror, che gestisce l'orientamento
        if(alignDirection)
            InvokeRepeating("Mirror", 0.0001f, 0.05f);
    }

    /// <summary>
    /// Sampled every 0.05 s; movement within 0.1 units is ignored so small jitter does not flicker
    /// the facing.
    /// </summary>
    void Mirror () {
        float xDist = oldPos.x - transform.position.x;
        if (xDist < -0.1f || xDist > 0.1f)
            transform.localScale = new Vector3(myXscale * mult * Mathf.Sign(xDist), transform.localScale.y, transform.localScale.z);
        oldPos = transform.position;
    }

    //In fase update alignRotation gestisce l'allineamento degli elementi cincischiati alle fontane e stand dove sono posizionati.
    //Questo perchè ogni elemento non è in realtà un oggetto cincischiato, ma uno step di un oggetto cincischiato. Le catene sono
    //multiple, il che porta all'obbligatorietà del dover aggiustare la rotazione ad ogni frame
    void LateUpdate () {
        // Run after other updates so it overrides any rotation applied earlier in the frame.
        if(alignRotation)
            transform.localEulerAngles = Vector3.zero;
    }

}
