/*
 * Moves a sprite along a smoothed arc, with a random sideways push and an upward push that turns
 * into a fall. It turns the sprite 180° whenever a step moved it upward. At 2.3 s it hides the
 * sprite and plays its AudioSource at a random volume and pitch. At 3 s it destroys the object.
 */
using UnityEngine;

public class ITEM_WaterDrop : MonoBehaviour {

    //velocità
    float VX, VY;
    
    //Direzione spinta inziale
    public float shiftX = 0.4f, shiftY = 1;

    //temporanee
    float tempShiftX, tempShiftY;

    //Tempo entro al quale applica la forza smoothDamp
    public float time = 3;
    
    /// <summary>
    /// Starts at zero, so the first Mirror call compares against the origin.
    /// </summary>
    Vector3 oldPos;

    float alpha = 1;

	// Use this for initialization
	void Start () {
        Invoke("Deactivate",2.3f);
        Invoke("Destruct",3);
        InvokeRepeating("Mirror", 0.0001f, 0.05f);

        shiftX = Random.Range(-shiftX, shiftX);
        tempShiftX = shiftX;
        tempShiftY = shiftY;
    }

    void Mirror () {
        // A negative yDist means the object moved up since the last check.
        float yDist = oldPos.y - transform.position.y;
        if (yDist < 0)
            transform.localEulerAngles = new Vector3(0, 0, 180);
        else
            transform.localEulerAngles = new Vector3(0, 0, 0);
        oldPos = transform.position;
    }
    
    // Update is called once per frame
    void FixedUpdate () {
        tempShiftX = Mathf.SmoothDamp(tempShiftX, 0, ref VX, time);
        // Starts at +shiftY and is pulled toward −shiftY over about 3 s, so the vertical steps
        // shrink, reverse, and become a fall.
        tempShiftY = Mathf.SmoothDamp(tempShiftY, -shiftY, ref VY, time);
        transform.localPosition += new Vector3(tempShiftX, tempShiftY, 0);
        renderer.material.color = new Color(1, 1, 1, alpha);
    }

    void Deactivate () {
        audio.volume = Random.Range(0.3f, 1.0f);
        audio.pitch = Random.Range(0.6f, 1.3f);
        // The object is hidden but kept for 0.7 s more so that its sound can play before Destruct.
        renderer.enabled = false;

        CancelInvoke("Mirror");
        
        audio.Play();
    }

    void Destruct () {
        Destroy(this.gameObject);
    }
}
