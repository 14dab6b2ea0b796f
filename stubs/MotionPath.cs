// Stand-in for the motion-path asset (MotionPath): a path of straight segments through controlPoints (local to the object),
// measured in world space; positions along it are given as 0..1 of its length.
using System;
using UnityEngine;

public class MotionPath : MonoBehaviour
{
	public Vector3[] controlPoints = new Vector3[0];
	/// <summary>For each stage on this path, the index of its control point (the game fills it).</summary>
	public int[] stageindex;

	Vector3[] m_BuiltFrom;
	Vector3[] m_World = new Vector3[0];
	float[] m_Distance = new float[0];
	Vector3 m_BuiltPosition;

	/// <summary>True while the measured path still matches the control points and the object's place.</summary>
	public bool IsRebuild
	{
		get
		{
			if (m_BuiltFrom == null || controlPoints == null || m_BuiltFrom.Length != controlPoints.Length || m_BuiltPosition != transform.position) return false;
			for (int i = 0; i < controlPoints.Length; i++)
				if (m_BuiltFrom[i] != controlPoints[i]) return false;
			return true;
		}
	}

	public float length
	{
		get
		{
			Check();
			return m_Distance.Length == 0 ? 0f : m_Distance[m_Distance.Length - 1];
		}
	}

	public void Rebuild()
	{
		Vector3[] points = controlPoints ?? new Vector3[0];
		m_BuiltFrom = (Vector3[])points.Clone();
		m_BuiltPosition = transform.position;
		m_World = new Vector3[points.Length];
		m_Distance = new float[points.Length];
		for (int i = 0; i < points.Length; i++)
		{
			m_World[i] = transform.TransformPoint(points[i]);
			m_Distance[i] = i == 0 ? 0f : m_Distance[i - 1] + Distance(m_World[i - 1], m_World[i]);
		}
	}

	/// <summary>Distance along the path to that control point, as a share of the whole length.</summary>
	public float GetNormalizedUV(int controlPointIndex)
	{
		float total = length;
		if (total <= 0f) return 0f;
		return m_Distance[Math.Clamp(controlPointIndex, 0, m_Distance.Length - 1)] / total;
	}

	public Vector3 PointOnNormalizedPath(float uv)
	{
		int i;
		float f;
		if (!Locate(uv, out i, out f)) return m_World.Length == 1 ? m_World[0] : transform.position;
		if (f >= 1f) return m_World[i + 1];
		Vector3 a = m_World[i], b = m_World[i + 1];
		return new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
	}

	/// <summary>Unit direction of travel at that point.</summary>
	public Vector3 NormalOnNormalizedPath(float uv)
	{
		int i;
		float f;
		if (!Locate(uv, out i, out f)) return new Vector3(0f, 0f, 1f);
		Vector3 a = m_World[i], b = m_World[i + 1];
		float d = Distance(a, b);
		return new Vector3((b.x - a.x) / d, (b.y - a.y) / d, (b.z - a.z) / d);
	}

	void Check()
	{
		if (!IsRebuild) Rebuild();
	}

	/// <summary>Finds the segment (of non-zero length) holding uv, clamped to 0..1, and how far along it uv lies.</summary>
	bool Locate(float uv, out int segment, out float along)
	{
		float total = length;
		segment = 0;
		along = 0f;
		if (total <= 0f) return false;
		float at = Math.Clamp(uv, 0f, 1f) * total;
		int last = -1;
		for (int i = 0; i + 1 < m_World.Length; i++)
		{
			float seg = m_Distance[i + 1] - m_Distance[i];
			if (seg <= 0f) continue;
			last = i;
			if (at <= m_Distance[i + 1]) break;
		}
		segment = last;
		along = Math.Clamp((at - m_Distance[last]) / (m_Distance[last + 1] - m_Distance[last]), 0f, 1f);
		return true;
	}

	static float Distance(Vector3 a, Vector3 b)
	{
		float x = b.x - a.x, y = b.y - a.y, z = b.z - a.z;
		return (float)Math.Sqrt(x * x + y * y + z * z);
	}
}
