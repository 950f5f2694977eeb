using UnityEngine;

public static class ColorExtensions
{
	/// <summary>
	/// hsv holds the hue in degrees (0 to 360), the saturation and the value (0 to 1); the result is
	/// opaque.
	/// </summary>
	public static void FromHSV(this Color color, Vector3 hsv, out Color result)
	{
		float hue = ((hsv.x % 360f) + 360f) % 360f / 60f;
		float chroma = hsv.z * hsv.y;
		float x = chroma * (1f - System.Math.Abs(hue % 2f - 1f));
		float m = hsv.z - chroma;
		float r = 0f, g = 0f, b = 0f;

		switch((int)hue)
		{
		case 0: r = chroma; g = x; break;
		case 1: r = x; g = chroma; break;
		case 2: g = chroma; b = x; break;
		case 3: g = x; b = chroma; break;
		case 4: r = x; b = chroma; break;
		default: r = chroma; b = x; break;
		}

		result = new Color(r + m, g + m, b + m, 1f);
	}
}
