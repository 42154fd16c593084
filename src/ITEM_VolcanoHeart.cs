using UnityEngine;

/// <summary>
/// Like the flower but with a faster growth of 0.02 per step; it is destroyed after about 154 steps
/// of fading.
/// </summary>
public class ITEM_VolcanoHeart : MonoBehaviour {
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
        // The public shiftX is replaced by a random value in [-shiftX, shiftX], so it is the
        // spread, not a fixed push.
        shiftX = Random.Range(-shiftX, shiftX);
        tempShiftX = shiftX;
        tempShiftY = shiftY;
    }
    //Update is called once per frame
    void FixedUpdate () {
        tempShiftX = Mathf.SmoothDamp(tempShiftX, 0, ref VX, time);
        tempShiftY = Mathf.SmoothDamp(tempShiftY, -shiftY, ref VY, time);
        transform.localPosition += new Vector3(tempShiftX, tempShiftY, 0);
        transform.localScale += new Vector3(0.02f,0.02f,0.02f);
        renderer.material.color = new Color(1, 1, 1, alpha);
        alpha -= 0.0065f;
        if (alpha < 0) {
            Destroy (this.gameObject);
        }
    }
}
