/*
 * Switches the legs between three looks by toggling child objects: standing front and back pieces
 * for IDLE, a looping "run" skeleton animation for RUN, and a separate jump object for JUMP.
 */
using UnityEngine;

public class LegsStatus : Status {

	public GameObject runAnimation;
	public GameObject front, back;
	public GameObject Jump;
	public SkeletonAnimation animation;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// This replaces the base class's position and rotation move. Any other status value leaves
	/// every object as it was.
	/// </summary>
	public override void setStatus (Player.Status status)
	{
		if(status == Player.Status.IDLE)
		{
			runAnimation.SetActive(false);	
			Jump.SetActive(false);
			front.SetActive(true);
			back.SetActive(true);
		} 
		else if (status == Player.Status.RUN)
		{
			runAnimation.SetActive(true);
			animation.AnimationName = "run";
			animation.loop = true;
			Jump.SetActive(false);
			front.SetActive(false);
			back.SetActive(false);
		}
		else if (status == Player.Status.JUMP)
		{
			Jump.SetActive(true);
			runAnimation.SetActive(false);
			front.SetActive(false);
			back.SetActive(false);
		}
	}
}
