using UnityEngine;

public class UIGold : MonoBehaviour
{
	public tk2dTextMesh	textMesh;

	private float time;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		time += Time.deltaTime;
		// The text refreshes at most once every 0.1 s instead of every frame.
		if(0.1f <= time)
		{
			time = 0;
			textMesh.text	= PlayerData.Gold.ToString();
		}
	}
}
