//Script associato ai palloncini dell'animazione dei palloncini: //sparo palloncino che oscilla verso l'alto e si elimina
using UnityEngine;

/// <summary>
/// A balloon that rises to the right on a wave path and is destroyed after 5 s.
/// </summary>
public class ITEM_Palloncino : MonoBehaviour {

    float Xangle, dist, ang;
    public GameObject filo;
    
    // Use this for initialization
    void Start () {

        ang = Random.Range(7.5f, 8.5f);
        // A larger dist gives a smaller wave: the vertical swing per move is cos(angle)/dist, at
        // most 0.1 with dist 10.
        dist = Random.Range(10, 20);

        transform.position = transform.position + new Vector3(0, Random.Range(-1.3F, 1.3f), 0);
        transform.parent = GameObject.Find ("CalendarBlock").transform;
        filo.transform.RotateAround(filo.transform.position, filo.transform.up, Random.Range(0, 360));
        Xangle = Random.Range(0, 360);
        InvokeRepeating("Move",0.001f,0.03f);
        Invoke("DestroyItem",5);
    }
    
    // Update is called once per frame
    void FixedUpdate () {
        Xangle += ang;
        filo.transform.RotateAround(filo.transform.position, filo.transform.up, 5);
    }

    void DestroyItem() {
        Destroy(this.gameObject);
    }

    void Move () {
        float Yshift = Mathf.Cos(Xangle * Mathf.Deg2Rad)/dist;
        // The constant 0.07 up and 0.13 right is the steady drift; the cosine term only adds the
        // sway.
        transform.position += new Vector3(0.13f, Yshift + 0.07f, 0);
        transform.localEulerAngles = new Vector3(0, 0, Yshift);
    }
}
