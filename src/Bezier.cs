/*
 * Stores a cubic curve's four control points and evaluates it with Bernstein weights, so t = 0
 * gives start and t = 1 gives end; before initBezier every point is zero.
 */
using UnityEngine;

/// <summary>
/// 三次贝塞尔曲线：从 start 到 end，控制点为 start+handle1 和 end+handle2。
/// </summary>
public class Bezier : MonoBehaviour {
	Vector3 p0, p1, p2, p3;

	public Bezier() { }

	public Bezier(Vector3 start, Vector3 handle1, Vector3 handle2, Vector3 end) {
		initBezier(start, handle1, handle2, end);
	}

	public void initBezier(Vector3 start, Vector3 handle1, Vector3 handle2, Vector3 end) {
		p0 = start;
		p1 = start + handle1;
		p2 = end + handle2;
		p3 = end;
	}

	public Vector3 GetPointAtTime(float t) {
		float u = 1 - t;
		return p0 * (u * u * u) + p1 * (3 * u * u * t) + p2 * (3 * u * t * t) + p3 * (t * t * t);
	}
}
