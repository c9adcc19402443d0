using UnityEngine;

public static class MathUtil
{
	/// <summary>
	/// Same as Random.Range for ints: min included, max excluded, so random(0, 2) is 0 or 1.
	/// </summary>
	public static int random(int min, int max)
	{
		return Random.Range(min, max);
	}

	/// <summary>
	/// Same as Random.Range for floats: both ends included.
	/// </summary>
	public static float random(float min, float max)
	{
		return Random.Range(min, max);
	}

	/// <summary>
	/// The point distance away in the direction angle, in degrees counter-clockwise from +x.
	/// angle 90 with distance 2 gives (0, 2, 0).
	/// </summary>
	public static Vector3 angleToPosition(float angle, float distance)
	{
		double rad = angle * Mathf.Deg2Rad;
		return new Vector3((float)System.Math.Cos(rad) * distance, (float)System.Math.Sin(rad) * distance, 0);
	}

	/// <summary>
	/// Direction from from to to in degrees clockwise from +y: 0 up, 90 right, -90 left, 180 down.
	/// Vector3 arguments are read through their x and y.
	/// </summary>
	public static float toAngle(Vector2 from, Vector2 to)
	{
		return Mathf.Atan2(to.x - from.x, to.y - from.y) * Mathf.Rad2Deg;
	}
}
