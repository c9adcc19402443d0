/*
 * Blinks a sprite and a text while the player has skill points. Every 0.25 s it polls
 * PlayerData.SkillPoint. While that is positive, both objects toggle every 0.5 s; when it drops to
 * zero, they are hidden at once and blinking stops. isTurnShow is never reset, so the blink phase
 * carries over.
 */
using UnityEngine;

public class UIAlertSkill : MonoBehaviour 
{
	public GameObject sprite;
	public GameObject text;
	
	private float time = 0;
	private float showTime = 0;
	private bool hasSkillPoint = false;
	private bool isTurnShow = false;
	
	void Awake()
	{
		if(sprite != null)
			sprite.gameObject.SetActive(false);
		
		if(text != null)
			text.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{	
		time += Time.deltaTime;
		if(0.25f <= time)
		{
			time = 0;
			if(PlayerData.SkillPoint > 0)
			{
				hasSkillPoint = true;
			}else
			{
				hasSkillPoint = false;
				
				if(sprite != null)
					sprite.gameObject.SetActive(false);
				
				if(text != null)
					text.gameObject.SetActive(false);
			}
		}
		if(hasSkillPoint)
		{
			showTime += Time.deltaTime;
			
			if(0.5f <= showTime)
			{
				showTime = 0;
				isTurnShow = !isTurnShow;
				
				if(sprite != null)
					sprite.gameObject.SetActive(isTurnShow);
				
				if(text != null)
					text.gameObject.SetActive(isTurnShow);
			}
		}
	}
}
