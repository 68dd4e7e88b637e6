using System.Collections.Generic;
using UnityEngine;

// A path through the positions of this object's children, in child order, covered in Duration
// seconds at an even pace per segment.
public class SplineController : MonoBehaviour {
	public float Duration = 10;
	private List<Vector3> points = new List<Vector3>();

	// closed: the path ends back at its first point, so a follower that starts over after Duration
	// (as SplineRunTest does) goes round without a jump. Needs at least two points.
	public void Setup(bool closed)
	{
		points.Clear();
		for (int i = 0; i < transform.childCount; i++)
		{
			points.Add(transform.GetChild(i).position);
		}
		if (closed)
		{
			points.Add(points[0]);
		}
	}

	public Vector3 getPointAtTime(float time)
	{
		float f = Mathf.Clamp01(time / Duration) * (points.Count - 1);
		int i = (int)f;
		if (i > points.Count - 2)
		{
			i = points.Count - 2;
		}
		return points[i] + (points[i + 1] - points[i]) * (f - i);
	}
}
