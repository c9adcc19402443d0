/*
 * Spinner that turns its sprite at -360 degrees per second around z, one full turn each second,
 * beside a settable label.
 */
using UnityEngine;

public class UIProgress : MonoBehaviour
{
	public tk2dSprite	progress;
	public tk2dTextMesh	text;

	void Update()
	{
		progress.transform.localEulerAngles = new Vector3(0, 0, progress.transform.localEulerAngles.z - 360 * Time.deltaTime);
	}

	public void show(string text)
	{
		this.text.text = text;
	}
}
