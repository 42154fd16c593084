/*
 * Scrolls the material texture sideways by rot each physics step, 0.004 by default.
 */
using UnityEngine;

public class SpinCarousel : MonoBehaviour {
	public float rot = 0.004f;
	void FixedUpdate () {
		renderer.material.mainTextureOffset += new Vector2(rot, 0.0f);
	}
}
