//Script associato ai fiori dell'animazione del fioraio, gestisce l'animazione: //sparo fiori e scomparsa
using UnityEngine;

/// <summary>
/// A flower shot out with a random push that slows and turns into a fall while it grows and fades.
/// </summary>
public class ITEM_Fiore : MonoBehaviour {
    //velocità
    float VX, VY;

    //Direzione spinta inziale
    public float shiftX = 0.4f, shiftY = 1;

    //temporanee
    float tempShiftX, tempShiftY;

    //Tempo entro al quale applica la forza smoothDamp
    public float time = 3;

    float alpha = 1;

    void Start () {
        // The public values act as limits: X ends anywhere in [-0.4, 0.4], Y in [0.5, 1.5] with
        // the defaults.
        shiftX = Random.Range(-shiftX, shiftX);
        shiftY = shiftY + Random.Range(-shiftY/2, shiftY/2);
        tempShiftX = shiftX;
        tempShiftY = shiftY;
        // A random forward Z offset of 0.1 to 0.5 keeps overlapping flowers from sharing a depth.
        transform.position = transform.position - new Vector3(0,0, Random.Range(0.1f,0.5f));
        transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
        transform.parent = GameObject.Find ("PARALLAX_Front").transform;
    }

    //Movimento fiore, ingrandimento e dissolvenza
    void FixedUpdate () {
        tempShiftX = Mathf.SmoothDamp(tempShiftX, 0, ref VX, time);
        tempShiftY = Mathf.SmoothDamp(tempShiftY, -shiftY, ref VY, time);
        transform.localPosition += new Vector3(tempShiftX, tempShiftY, 0);
        transform.localScale += new Vector3(0.01f,0.01f,0.01f);
        renderer.material.color = new Color(1, 1, 1, alpha);
        // At 0.0065 per physics step alpha is below zero after about 154 steps, when the object is
        // destroyed.
        alpha -= 0.0065f;
        if (alpha < 0) {
            Destroy (this.gameObject);
        }
    }
}
