using UnityEngine;

/// <summary>
/// Sits on the main camera; Play(), called on every shot, shakes it briefly.
/// </summary>
public class CameraShake : Shake
{
	private static CameraShake self;

	void Awake()
	{
		self = this;
	}

	public static void Play()
	{
		if(self != null)
		{
			self.begin();
		}
	}
}
