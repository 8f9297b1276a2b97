// Working replacement for the spline component: GetPosition(distance) is the point at that distance
// along the closed path through the spline object's children in order, wrapping past the end.
using System.Linq;
using UnityEngine;

public class SplineComponent : MonoBehaviour
{
	public Vector3 GetPosition(float distance)
	{
		var points = transform.Cast<Transform>().Select(t => t.position).ToArray();
		if (points.Length == 0) return transform.position;
		float length = 0;
		for (int i = 0; i < points.Length; i++) length += (points[(i + 1) % points.Length] - points[i]).magnitude;
		if (length <= 0) return points[0];
		distance %= length;
		if (distance < 0) distance += length;
		for (int i = 0; ; i++)
		{
			Vector3 a = points[i % points.Length], b = points[(i + 1) % points.Length];
			float segment = (b - a).magnitude;
			if (distance <= segment) return Vector3.Lerp(a, b, segment > 0 ? distance / segment : 0);
			distance -= segment;
		}
	}
}
