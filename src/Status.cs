/*
 * Base reaction of a body part to player status. IDLE and RUN move this part to the local position
 * and rotation set for that status in the inspector, and other statuses change nothing. LegsStatus
 * overrides setStatus.
 */
using UnityEngine;

public class Status : MonoBehaviour, IStatus {

	[System.Serializable]
	public class StatusInfo
	{
		public Vector3 position;
		public Vector3 rotation;
		
	};
	
	public StatusInfo idle;
	public StatusInfo run;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public virtual void setStatus( Player.Status status )
	{
		if(status == Player.Status.IDLE)
		{
			transform.localPosition = idle.position;
			transform.localEulerAngles = idle.rotation;
		} 
		else if (status == Player.Status.RUN)
		{
			transform.localPosition = run.position;
			transform.localEulerAngles = run.rotation;
		}
	}	
}
