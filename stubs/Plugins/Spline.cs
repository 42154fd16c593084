// Replacement for the outside spline package's Spline: a path through its child transforms in
// order, straight between them, with the parameter 0..1 running by arc length.
using UnityEngine;

public class Spline : MonoBehaviour
{
	Vector3[] Nodes()
	{
		var nodes = new Vector3[transform.childCount];
		for (int i = 0; i < nodes.Length; i++)
			nodes[i] = transform.GetChild(i).position;
		return nodes;
	}

	public Vector3 GetPositionOnSpline(float param) => At(Nodes(), param);

	static Vector3 At(Vector3[] nodes, float param)
	{
		float length = 0;
		for (int i = 1; i < nodes.Length; i++)
			length += Vector3.Distance(nodes[i - 1], nodes[i]);
		float left = Mathf.Clamp(param, 0, 1) * length;
		for (int i = 1; i < nodes.Length; i++)
		{
			float segment = Vector3.Distance(nodes[i - 1], nodes[i]);
			if (left <= segment || i == nodes.Length - 1)
				return Vector3.Lerp(nodes[i - 1], nodes[i], segment > 0 ? Mathf.Clamp(left / segment, 0, 1) : 0);
			left -= segment;
		}
		return nodes[0];
	}

	/// <summary>
	/// The parameter nearest to point: samples every step from start to end, then refines
	/// iterations times around the best sample with a step ten times finer.
	/// </summary>
	public float GetClosestPointParam(Vector3 point, int iterations, float start, float end, float step)
	{
		var nodes = Nodes();
		float best = start, bestDistance = float.MaxValue, from = start, to = end;
		for (int round = 0; round <= iterations; round++, step /= 10)
		{
			for (float t = from; t <= to + 1e-6f; t += step)
			{
				float distance = Vector3.Distance(At(nodes, t), point);
				if (distance < bestDistance)
					(best, bestDistance) = (t, distance);
			}
			(from, to) = (Mathf.Clamp(best - step, start, end), Mathf.Clamp(best + step, start, end));
		}
		return best;
	}
}
