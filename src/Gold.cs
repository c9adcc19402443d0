/*
 * A pooled gold pickup that launches with a random upward and sideways velocity. It falls under
 * its own gravity in FixedUpdate until a short raycast finds layer 11 beneath it, then bobs in
 * place while its sideways speed decays and the walls clamp its x. When a Player-tagged collider
 * touches it, it turns off its collider, plays its sound, raises a label of "+" followed by value
 * and adds value to PlayerData.Gold. It returns to the pool when the label tween ends. While its
 * collider is off, Update fades the coin and label; otherwise Update spins the coin if rotate is
 * set.
 */
using UnityEngine;

public class Gold : MonoBehaviour, IPoolItem {
	public string value;
	public tk2dTextMesh text;
	public tk2dSprite gold;
	
	public bool rotate = false;

	private float angleY;
	private float time;
	
	private bool UseGravity { get; set; }
	private bool IsGround { get; set; }

	private int waveDir = 0;
	private float groundY = 0;
	
	[HideInInspector]
	public float velocityY = 0;
	[HideInInspector]
	public float velocityX = 0;
	
	public float rightWallX = 0;
	public float leftWallX = 0;

	public virtual void AwakePoolItem ()
	{
		collider2D.enabled = true;
		UseGravity = true;
		gold.color = new Color(1f, 1f, 1f, 1f);
		// Alpha 0 keeps the label hidden until pickup.
		text.color = new Color(1f, 1.123348f, 0f, 0f);
		
		time = 0;
	}
	
	public virtual void StartPoolItem ()
	{
		velocityX = MathUtil.random(-1f, 1f);
		velocityY = MathUtil.random(15f, 20f);

		IsGround = false;
		rightWallX = GameMap.RightWallX;
		leftWallX = GameMap.LeftWallX;
		
		waveDir = 1;

		LeanTween.cancel(gameObject);
	}

	void FixedUpdate () 
	{
		// A coin with no velocity left is skipped, which leaves a landed coin to its bob tween.
		if(GameMap.IsPause || (velocityY == 0 && velocityX == 0)) {
			return;
		}
		
		float x = transform.position.x;
		float y = transform.position.y;
		float z = transform.position.z;
		if(UseGravity) {
			// Gravity is 25 per second, so a coin launched at 15 to 20 rises for about 0.6 to 0.8
			// seconds.
			velocityY -= Time.fixedDeltaTime * 25f;

			if(velocityY <= 0) {
                // Ground is checked only while falling, within 0.1 units below the coin, on layer
                // 11.
                RaycastHit2D hit = Physics2D.Raycast(transform.position, -Vector2.up, 0.1f, 1 << 11);
				if(hit.collider != null && hit.transform.gameObject.layer == 11) {
					IsGround = true;
					velocityY = 0;
					UseGravity = false;

					groundY = y = hit.transform.position.y;

					LeanTween.moveLocalY(gameObject, transform.localPosition.y - 0.25f, 1).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);
				}
			}
		}
		
		if(velocityX != 0) {
			if(0 < velocityX) {
				// Sideways speed shrinks by half of itself per second and is set to zero if it
				// would change sign.
				velocityX -= Time.fixedDeltaTime * Mathf.Abs(velocityX) / 2f;
				if(velocityX <= 0) {
					velocityX = 0;
				}
			}
			else {
				velocityX += Time.fixedDeltaTime * Mathf.Abs(velocityX) / 2f;
				if(velocityX >= 0) {
					velocityX = 0;
				}
			}
			
			if(IsGround) {
				// x moves 10 times velocityX per second in the air but only 1.5 times on the
				// ground.
				x += velocityX * Time.deltaTime * 1.5f;
			}
			else {
				x += velocityX * Time.deltaTime * 10f;				
			}
		}

		if(velocityX != 0 || UseGravity) {
			// The coin stays at least 1 unit inside rightWallX and leftWallX.
			if(transform.position.x >= rightWallX - 1) {
				velocityX = 0;
				x = rightWallX - 1;
			}
			else if(transform.position.x <= leftWallX + 1) {
				velocityX = 0;
				x = leftWallX + 1;
			}
		}

        y += velocityY * Time.fixedDeltaTime;

		transform.position = new Vector3(x, y, z);
	}
	
	void Update () 
	{
		if(collider2D.enabled == false) {
			if(time < 1f) {
				time += Time.deltaTime;
				
				text.color = new Color(1f, 1.123348f, 0f, 1f - time * 2f);
				gold.color = new Color(1, 1, 1, 1f - time * 2f);
			}
		} 
		else {
			if(rotate) {
				angleY = gold.transform.localEulerAngles.y + 400 * Time.deltaTime;
				angleY = angleY % 360;
				gold.transform.localEulerAngles = new Vector3(0f, angleY, 0f);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
        if (other.tag.Equals("Player"))
		{
			collider2D.enabled = false;

			audio.Play();

            UseGravity = false;
			text.text = "+" + value;
            LeanTween.moveLocalY(text.gameObject, 2f, 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(onCompleteEatEffectf);
			
			// value must parse as an int, or int.Parse throws before any gold is added.
			PlayerData.Gold += int.Parse(value);
		}
	}

	void onCompleteEatEffectf()
    {
		ObjectPool.Release(gameObject);
	}
}
