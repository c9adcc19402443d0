using UnityEngine;

/// <summary>
/// Shakes the object it sits on for a moment around where it rests. SmoothFollow2D moves the
/// camera in FixedUpdate from its current position, so the shake is kept as an offset: each
/// LateUpdate takes back the offset applied last time and adds a new one while the shake lasts.
/// </summary>
public class Shake : MonoBehaviour
{
	public float duration = 0.12f;	// 흔들리는 시간(초)
	public float amount = 0.1f;		// 최대 흔들림 거리

	private float shakeUntil = -1f;
	private Vector3 offset = Vector3.zero;

	protected void begin()
	{
		shakeUntil = Time.time + duration;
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
