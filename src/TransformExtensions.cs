/*
 * Sets one axis of a transform's world position and leaves the other two unchanged.
 */
using UnityEngine;

public static class TransformExtensions 
{
	public static void SetPosX(this Transform transform, float x)
	{
		// Vector3 is a struct, so the position is copied, edited and assigned back.
		Vector3 pos = transform.position;
		pos.x = x;
		transform.position = pos;
	}

	public static void SetPosY(this Transform transform, float y)
	{
		Vector3 pos = transform.position;
		pos.y = y;
		transform.position = pos;
	}

	public static void SetPosZ(this Transform transform, float z)
	{
		Vector3 pos = transform.position;
		pos.z = z;
		transform.position = pos;
	}
}
