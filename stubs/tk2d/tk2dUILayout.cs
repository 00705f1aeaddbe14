// Stand-in for 2D Toolkit's tk2dUILayout: a box whose corners are kept relative to its transform.
using UnityEngine;

public class tk2dUILayout : MonoBehaviour
{
	Vector3 mMin;
	Vector3 mMax;

	// World-space corners.
	public void SetBounds(Vector3 pMin, Vector3 pMax)
	{
		mMin = pMin - transform.position;
		mMax = pMax - transform.position;
	}

	public Vector3 GetMinBounds()
	{
		return transform.position + mMin;
	}

	public Vector3 GetMaxBounds()
	{
		return transform.position + mMax;
	}
}
