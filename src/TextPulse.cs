using UnityEngine;

public class TextPulse : MonoBehaviour
{
    Vector3 startScale;

    float Xangle;
    float Yangle;

    // Use this for initialization
    void Start()
    {
        startScale = this.transform.localScale;

        // A random start phase keeps several labels from pulsing in step.
        Xangle = UnityEngine.Random.Range(0, 360);
        // Adding 10 degrees every 0.03 s gives one cycle per 36 calls, about 1.08 s.
        InvokeRepeating("Pulse", .1f, .03f);
    }

    void Pulse()
    {
        //the numbers I add in here (10, 180) adjust the start angle and rate at which it grows and shrinks.
        Xangle += 10;
        // Sin of the angle plus 180 equals minus sin, so Y moves opposite in sign.
        Yangle = (Xangle + 180);
        //These divisions control how far it grows/shrinks
        float Xstretch = (Mathf.Cos(Mathf.Deg2Rad * Xangle)) / 5000;
        float Ystretch = (Mathf.Sin(Mathf.Deg2Rad * Yangle)) / 1000;

        transform.localScale = new Vector3(startScale.x + Xstretch, startScale.y + Ystretch, 1);
    }
}
