// Stand-in for the iTween library (not its code): MoveTo along a straight line to a position or along a
// Catmull-Rom curve through a path's points, from where the object is, over "time" seconds of game time,
// linear, played once.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { none }

	Vector3[] points;
	float duration, elapsed;
	bool orientToPath;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Starts the move at once, replacing any move the object had.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		object position = args["position"];
		Vector3 from = target.transform.position;
		Vector3[] path = args["path"] as Vector3[] ?? new[] { position is Transform t ? t.position : (Vector3)position };
		tween.points = path.Length > 1 && path[0] == from ? path : new[] { from }.Concat(path).ToArray();
		tween.duration = args["time"] is float time ? time : 1f;
		tween.orientToPath = args["orientToPath"] is bool orient && orient;
		tween.elapsed = 0;
		tween.enabled = true;
	}

	public static void DrawPath(Transform[] path) { }

	void Update()
	{
		elapsed += Time.deltaTime;
		float u = duration > 0 ? Mathf.Clamp(elapsed / duration, 0, 1) : 1;
		Vector3 from = transform.position;
		transform.position = PointAt(u);
		Vector3 way = transform.position - from;
		if (orientToPath && way.magnitude > 1e-5f)
			transform.rotation = Quaternion.Euler(
				(float)(-Math.Asin(way.y / way.magnitude) * 180 / Math.PI), (float)(Math.Atan2(way.x, way.z) * 180 / Math.PI), 0);
		if (u >= 1)
			enabled = false;
	}

	/// <summary>The point at u (0..1) along the Catmull-Rom curve through every point, ends included.</summary>
	Vector3 PointAt(float u)
	{
		int segments = points.Length - 1;
		if (segments < 1)
			return points[0];
		if (segments == 1)
			return Vector3.Lerp(points[0], points[1], u);
		float s = u * segments;
		int i = Math.Min((int)s, segments - 1);
		float t = s - i;
		Vector3 p0 = points[Math.Max(i - 1, 0)], p1 = points[i], p2 = points[i + 1], p3 = points[Math.Min(i + 2, segments)];
		return 0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t));
	}
}
