// Replacement for the outside spline package's SplineAnimator: moves its object along the spline,
// passedTime growing by speed each second, the position taken at passedTime clamped to 0..1.
using UnityEngine;

public class SplineAnimator : MonoBehaviour
{
	public Spline spline;
	public float speed;
	public float passedTime;

	void Update()
	{
		passedTime += Time.deltaTime * speed;
		transform.position = spline.GetPositionOnSpline(Mathf.Clamp(passedTime, 0, 1));
	}
}
