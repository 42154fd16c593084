//Script associato all'omino. Gestisce l'animazione sprite, ovvero il movimento del camminare
using UnityEngine;

/// <summary>
/// Cycles the walking textures every 0.12 s.
/// </summary>
public class OminoAnim : MonoBehaviour {

    public Texture2D[] frames = new Texture2D[0];
    int currentFrame;

    //Chiama l'animazione
    void Start () {
        InvokeRepeating("Animate", 0.001f, .12f);
    }

    //Scorre frame dopo frame le texture assegnate e le applica al mesh
    void Animate () {
        // The wrap is checked before indexing, so the count can change at run time; an empty array
        // fails here.
        if (currentFrame == frames.Length) {
            currentFrame = 0;
        }
        renderer.material.mainTexture = frames[currentFrame];
        currentFrame++;
    }
}
