using UnityEngine;

public class UIHeart : MonoBehaviour
{
	public tk2dSprite[]		hearts;

	private float time;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		time += Time.deltaTime;

		if(time >= 0.2f)
		{
			for(int i = 0; i < hearts.Length; ++i) {
				hearts[i].gameObject.SetActive(true);
			}
			
			// Hearts from index PlayerData.Heart onward are hidden; a count at or above
			// hearts.Length hides none.
			for(int i = PlayerData.Heart; i < hearts.Length; ++i) {
				hearts[i].gameObject.SetActive(false);
			}
		
			time = 0;
		}
	}
}
