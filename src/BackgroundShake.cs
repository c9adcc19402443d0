using UnityEngine;

/// <summary>
/// Sits on the background; Play(), called on every shot, shakes it briefly.
/// </summary>
public class BackgroundShake : Shake
{
	private static BackgroundShake self;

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
