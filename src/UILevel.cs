using UnityEngine;

public class UILevel : MonoBehaviour
{
	public tk2dTextMesh	levelText;

	/// <summary>
	/// Starting at 0.1 fills the text on the first frame; time is never reset, so every later frame
	/// refreshes it too.
	/// </summary>
	private float		time = 0.1f;

	// Update is called once per frame
	void Update ()
	{
		time += Time.deltaTime;
		if(0.1f <= time)
		{
			levelText.text	= PlayerData.Level.ToString();
		}
	}
}
