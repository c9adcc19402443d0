using UnityEngine;

/// <summary>
/// Sits on the background. Play() shakes it briefly around where it rests, together with
/// CameraShake on each shot. The shake is kept as an offset, so whatever else moves the background
/// keeps working: each LateUpdate takes back the offset applied last time and adds a new one while
/// the shake lasts.
/// </summary>
public class BackgroundShake : MonoBehaviour
{
	private static BackgroundShake self;

	public float duration = 0.12f;	// 흔들리는 시간(초)
	public float amount = 0.1f;		// 최대 흔들림 거리

	private float shakeUntil = -1f;
	private Vector3 offset = Vector3.zero;

	void Awake()
	{
		self = this;
	}

	void OnDestroy()
	{
		if(self == this)
		{
			self = null;
		}
	}

	void OnDisable()
	{
		// 꺼질 때는 원래 자리로 돌려 놓는다.
		transform.localPosition -= offset;
		offset = Vector3.zero;
		shakeUntil = -1f;
	}

	/// <summary>
	/// Starts (or restarts) the shake. Without a background shake in the scene it does nothing.
	/// </summary>
	public static void Play()
	{
		if(self == null)
		{
			return;
		}
		self.shakeUntil = Time.time + self.duration;
	}

	void LateUpdate()
	{
		transform.localPosition -= offset;

		if(Time.time < shakeUntil)
		{
			offset = new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
		}
		else
		{
			offset = Vector3.zero;
		}

		transform.localPosition += offset;
	}
}
