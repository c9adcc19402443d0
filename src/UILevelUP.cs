using UnityEngine;

public class UILevelUP : MonoBehaviour
{
	public tk2dTextMesh	text;

	private float time;

	private bool isAnimation;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{	
		// Any y rotation resets all three Euler angles to zero.
		if(transform.eulerAngles.y != 0) {
			transform.eulerAngles = new Vector3(0, 0, 0);
		}
	}
	
	public void show()
	{
		gameObject.SetActive(true);
		
		// The rise starts from y 2 every time, where the last one ended at 3.
		transform.localPosition = new Vector3(0, 2, 0);
		text.transform.localPosition = new Vector3(0, 2, 0);
		text.color = new Color(1, 1, 1, 1);

		audio.Play();
		
		LeanTween.cancel(gameObject);
		// Cancelling first lets a repeated level-up restart the 1.5 s rise; onComplete deactivates
		// the object.
		LeanTween.moveLocalY(gameObject, 3, 1.5f).setEase(LeanTweenType.easeOutQuart).setOnUpdate(onUpdate).setOnComplete(onComplete);
	}
	
	void onUpdate(float val)
	{
		text.color	= new Color(1, 1, 1, val-2);
	}
	
	void onComplete()
	{
		gameObject.SetActive(false);
	}
}
