/*
 * Shorthand for setting one or two axes of a Transform's world or local position while keeping the
 * others, plus a uniform scale: each position setter reads the current vector and writes a whole
 * new one back, because Unity returns position as a copy that cannot be edited in place.
 */
using UnityEngine;

public static class TransformExtensions
{
	//-- world position

	public static float GetPositionX(this Transform t)
	{
		return t.position.x;
	}

	public static float GetPositionY(this Transform t)
	{
		return t.position.y;
	}

	public static void SetPositionXY(this Transform t, float x, float y)
	{
		t.position = new Vector3(x, y, t.position.z);
	}

	public static void SetPositionZ(this Transform t, float z)
	{
		Vector3 p = t.position;
		t.position = new Vector3(p.x, p.y, z);
	}

	//-- local position

	public static void SetLocalPositionX(this Transform t, float x)
	{
		Vector3 p = t.localPosition;
		t.localPosition = new Vector3(x, p.y, p.z);
	}

	public static void SetLocalPositionY(this Transform t, float y)
	{
		Vector3 p = t.localPosition;
		t.localPosition = new Vector3(p.x, y, p.z);
	}

	public static void SetLocalPositionZ(this Transform t, float z)
	{
		Vector3 p = t.localPosition;
		t.localPosition = new Vector3(p.x, p.y, z);
	}

	public static void SetLocalPositionXY(this Transform t, float x, float y)
	{
		t.localPosition = new Vector3(x, y, t.localPosition.z);
	}

	//-- scale

	public static void SetScaleUniform(this Transform t, float scale)
	{
		// Sets all three axes, so any earlier non-uniform scale is lost.
		t.localScale = new Vector3(scale, scale, scale);
	}
}
