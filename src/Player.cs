/*
 * Drives the player. FixedUpdate heals every half second, applies its own gravity and arrow-key
 * movement, and tells body parts RUN or IDLE. Update reads the arrows: a second press of the same
 * key within half a second, while grounded, jumps toward that side. shot fires the weapon and
 * plays a short recoil on the upper body and arms. damaged subtracts defended damage, and at zero
 * die flings the body, after which coDie spends a heart to restart or ends the game.
 */
using UnityEngine;
using System;
using System.Collections;

public class Player : MonoBehaviour, IPoolItem
{
	/// <summary>
	/// Fall speed cap. FixedUpdate lowers velocityY by 50 per second until it reaches this.
	/// </summary>
	const float MAX_VELOCITY_Y = -23f;
	const float SPEED = 10;
	
	tk2dSpriteAnimator animator;
	
	public enum Status{IDLE, RUN, JUMP,}
	public Status status = Status.IDLE;
	public GameObject body;
	public GameObject[] bodies;
	public GameObject topAngleObject;
	public GameObject topMoveObject;
	public GameObject armsObject;
	public GameObject armsChildObject;
	public GameObject weaponParent;
	
	IWeapon weapon;
	Transform weaponTranfrom;
	
	/// <summary>
	/// Vertical speed in units per second. jump sets it to 26, and FixedUpdate applies it.
	/// </summary>
	[HideInInspector]
	public float velocityY = 0;
	
	public bool UseGravity{get;set;}
	public bool IsRightDown{get;set;}
	public bool IsLeftDown{get;set;}
	public bool isRightDoubleDown{get;set;}
	public bool isLeftDoubleDown{get;set;}
	
	/// <summary>
	/// Time since the last arrow press. It counts only while one of the flags below is armed, and a
	/// repeat press compares it with 0.5 seconds.
	/// </summary>
	float doubleDownTime;
	bool doubleDownableRRight = false;
	bool doubleDownableRLeft = false;
	bool doubleDownableLRight = false;
	bool doubleDownableLLeft = false;
	
	bool isGround;
	/// <summary>
	/// Setting true levels the upper body that jump tilted.
	/// </summary>
	public bool IsGround{
		get
		{
			return isGround;
		}
		set
		{
			if(value)
			{
				topAngleObject.transform.localEulerAngles = Vector3.zero;
			}
			isGround = value;
		}
	}
	
	public int LastMovedDir{get;set;}
	
	int encHP;
	/// <summary>
	/// HP is stored only in encoded form, so every read decodes and every write encodes.
	/// </summary>
	public int HP {
		get{return SimpleEnc.decInt(encHP);}
		set{encHP = SimpleEnc.encInt(value);}
	}
	
	Shadow shadow;
	public ReloadBar ReloadBar;
	public UILevelUP uiLevelUP;
	public HPBar HPBar;
	public AudioSource walkAudio;
	public AudioSource jumpAudio;
	
	public bool testShot = false;
	
	float lookAtAngleZ;
	/// <summary>
	/// The setter stores an adjusted angle. Within [-80, 90) it subtracts 1 and rotates the weapon
	/// by that. Otherwise it mirrors the angle and flips the weapon on y; for example, 120 becomes
	/// -120-180-1 = -301.
	/// </summary>
	public float LookAt{
		get
		{
			return lookAtAngleZ;
		}
		set
		{
			lookAtAngleZ = value;
			if(-80 <= lookAtAngleZ && lookAtAngleZ < 90)
			{
				lookAtAngleZ = lookAtAngleZ-1;
				weaponTranfrom.rotation = Quaternion.Euler(new Vector3(0,0,lookAtAngleZ));
			} else {
				lookAtAngleZ = -lookAtAngleZ-180 - 1;
				weaponTranfrom.rotation = Quaternion.Euler(new Vector3(0,180, lookAtAngleZ));
			}
		}
	}
	
	/// <summary>
	/// Set by die. It stops FixedUpdate and Update until reset clears it.
	/// </summary>
	bool isDead = false;
	float healTime = 0;
	
	float originAngleZ;
	
	// PoolItem Interface
	public virtual void AwakePoolItem(){
		// Registers with GameMap and takes weaponParent's first child as the current weapon.
		GameMap.registPlayer(this);
		
		weapon = weaponParent.transform.GetChild(0).GetComponent(typeof(IWeapon)) as IWeapon;
	}
	
	public virtual void StartPoolItem(){
	}
	
//==================//
	void Start () {
		reset();
		HPBar.transform.localPosition = new Vector3(0, 1.5f, 0);
		HPBar = HPBar.GetComponent<HPBar>();
		HPBar.sprite.color = new Color(0/255f, 170/255f, 0/255f);
		// The shadow comes from the object pool and follows the player as a child at its origin.
		shadow = ObjectPool.Obtain("Shadow").GetComponent<Shadow>();
		shadow.transform.parent = transform;
		shadow.transform.localPosition = new Vector3(0f, 0, 0);
	}
	
	public void reset(){
		// Max HP is recomputed from the HP skill, and HP is refilled on each reset.
		PlayerData.MaxHP = PlayerData.AbilityDef.HPSkill();
		UseGravity = true;
		
		doubleDownableRRight = 
			doubleDownableRLeft = 
				doubleDownableLRight = 
					doubleDownableLLeft = false;
		
		doubleDownTime = 0;
		HP = PlayerData.MaxHP;
		if(HPBar != null)
		{
			HPBar.set( PlayerData.MaxHP, HP );
		}
		
		if(Weapon != null)
			Weapon.reset();
		
		transform.localPosition = new Vector3(0, -2, 0);
		transform.localEulerAngles = Vector3.zero;
		rigidbody2D.velocity = Vector2.zero;
		// Gravity here comes from velocityY in FixedUpdate, so the physics gravity scale stays 0
		// until die raises it.
		rigidbody2D.gravityScale = 0;
		velocityY = 0;
		isDead = false;
		IsRightDown = false;
		IsLeftDown = false;
		body.transform.localEulerAngles = Vector3.zero;
		// weaponTranfrom points back at weaponParent, which LookAt rotates, until eqiupWeapon
		// switches it to a new weapon.
		weaponTranfrom = weaponParent.transform;
		armsChildObject.transform.localEulerAngles = Vector3.zero;
		armsChildObject.transform.GetChild(0).localEulerAngles = Vector3.zero;
	}
	
	void FixedUpdate ()
	{
		if(GameMap.IsPause || isDead)return;
		
		healTime += Time.fixedDeltaTime;
		
		// Example: with max HP 200 and a heal skill of 0.01, each half second adds RoundToInt(2) =
		// 2 HP, capped at max.
		if(healTime >= 0.5f){
			int maxHP = PlayerData.MaxHP;
			HP = HP + Mathf.RoundToInt(maxHP * PlayerData.AbilityDef.HealSkill());
			if(HP > maxHP){
				HP = maxHP;
			}
			healTime = 0;
			
			HPBar.set( maxHP, HP );
		}
		
		
		float calX =  transform.localPosition.x;
		float calY = transform.localPosition.y;
		float calZ = transform.localPosition.z;
		
		if(UseGravity)
		{
			// Gravity is 50 per second squared, so a jump at 26 peaks after 0.52 seconds.
			velocityY -= Time.fixedDeltaTime * 50;
			if(velocityY <= MAX_VELOCITY_Y)
			{
				velocityY = MAX_VELOCITY_Y;
			}
		}
		
		
		calY += velocityY * Time.fixedDeltaTime;
		
		// Right wins when both keys are held. Each direction also turns the whole player to face
		// it by setting y to 0 or 180.
		if(IsRightDown)
		{
			calX += SPEED * Time.fixedDeltaTime * PlayerData.AbilityDef.SpeedSkill();
		
			if(IsGround)
				notifiToBodies(Status.RUN);
		
			if(Mathf.RoundToInt(transform.localEulerAngles.y) != 0)
			transform.localEulerAngles = new Vector3(0, 0, 0);
		} 
		else if(IsLeftDown)
		{
			calX -= SPEED * Time.fixedDeltaTime* PlayerData.AbilityDef.SpeedSkill();
			
			if(IsGround)
			notifiToBodies(Status.RUN);
			
			if(Mathf.RoundToInt(transform.localEulerAngles.y) != 180)
			transform.localEulerAngles = new Vector3(0, 180, 0);
		}
		else
		{
			if(IsGround)
			notifiToBodies(Status.IDLE);
		}
		
		// Compares the new x with the old one before it is written: 1 means right, -1 left, and 0
		// none.
		if(transform.localPosition.x < calX)
		{
			LastMovedDir = 1;
		} 
		else if(transform.localPosition.x > calX)
		{
			LastMovedDir = -1;
		}
		else
		{
			LastMovedDir = 0;
		}
		
		transform.localPosition = new Vector3( calX, calY, calZ );
		
		// The walking sound plays only while a key is held on the ground.
		if(IsRightDown || IsLeftDown)
		{
			if(IsGround)
			{
				if(!walkAudio.isPlaying)
					walkAudio.Play();
			}
			else
			{
				if(walkAudio.isPlaying)
					walkAudio.Stop();
			}
		}
		else
		{
			if(walkAudio.isPlaying)
				walkAudio.Stop();
		}
		
	}
	
	public void shot(float x, float y)
	{
		// The HP check blocks shooting while dead.
		if(weapon.IsShotable && HP > 0)
		{
			float force = weapon.shot(x, y);
			
			CameraShake.Play();
			BackgroundShake.Play();
			
			{
				// dir is the sign of lookAtDir times the facing, where y 0 counts as 1 and any
				// other y as -1. For example, a negative lookAtDir while facing left gives 1.
				int dir = 0 <= weapon.lookAtDir ? 1 : -1;
				if(dir == 1) {dir *= transform.localEulerAngles.y == 0 ? 1 : -1;}
				else if(transform.localEulerAngles.y != 0 && dir == -1) { dir = 1;}
				
				if(originAngleZ == 0)StopCoroutine("shotRevound");
				StartCoroutine(shotRevound(dir, force));
			}
		}
	}
	
	IEnumerator shotRevound(int dir, float force)
	{
		// The arm z is restored to the field originAngleZ, the rest angle that reset() leaves (0), and
		// not to the angle at the start, which an overlapping recoil may have tilted.
		for(int i = 0;i<5;++i)
		{ 
			yield return null;
			
			// Offsets grow each frame. By the fifth frame the upper body has moved 0.1*dir*force
			// on each axis and tilted 15*dir*force degrees, and the arms have shifted 0.185 and
			// turned 20 degrees.
			topMoveObject.transform.localPosition = new Vector3(-((i+1) * 0.02f)*dir*force, ((i+1) * 0.02f)*dir*force, 0);
			topMoveObject.transform.localEulerAngles = new Vector3(0, 0, ((i+1)*3)*dir*force);
			
			armsObject.transform.localPosition = new Vector3(-((i+1) * 0.037f)*dir*force, 0, 0);
			armsChildObject.transform.localEulerAngles = new Vector3(0
				,armsChildObject.transform.localEulerAngles.y                                                 
				, originAngleZ + ((i+1)*4f * force * dir));
		}
		
		// After one more frame, everything snaps back to rest at once.
		yield return null;
		topMoveObject.transform.localPosition = Vector3.zero;
		topMoveObject.transform.localEulerAngles = Vector3.zero;
		
		armsObject.transform.localPosition = Vector3.zero;
		armsChildObject.transform.localEulerAngles = new Vector3(armsChildObject.transform.localEulerAngles.x
		                                                        ,armsChildObject.transform.localEulerAngles.y
		                                                        ,originAngleZ);
	}
	
	public void notifiToBodies( Status status )
	{
		// Parts are told only on a change, so calling this every physics step with the same status
		// costs no GetComponent calls.
		if(this.status != status )
		{
			for(int i = 0; i < bodies.Length; ++i)
			{
				((IStatus)bodies[i].GetComponent(typeof(IStatus))).setStatus(status);
			}
		}
		
		this.status = status;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(GameMap.IsPause || isDead)return;
		
		// The double-press timer runs only while some flag is armed. Every press resets it.
		if(doubleDownableRRight || doubleDownableRLeft || doubleDownableLRight || doubleDownableLLeft)
		{
			doubleDownTime += Time.deltaTime;
		}
		
		if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			onRRightDown();
		} else if (Input.GetKeyUp(KeyCode.RightArrow))
		{
			onRightUp();
		}
		
		if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			onLLeftDown();
		} else if (Input.GetKeyUp(KeyCode.LeftArrow))
		{
			onLeftUp();
		}
	}
	
	void onRRightDown()
	{
		// Jumping needs this handler's flag to be armed by the previous press at most 0.5 seconds
		// ago, and the player to be grounded. A left press in between clears the flag, so right,
		// left, right does not jump.
		if(doubleDownableRRight && doubleDownTime <= 0.5f && IsGround)
		{
			onRightDoubleDown();
		}
		
		resetKeydownTime();
		IsRightDown = true;
		doubleDownableRRight = true;
		doubleDownableLLeft = doubleDownableLRight = doubleDownableRLeft = false;
	}
	
	void onLRightDown()
	{
		if(doubleDownableLRight && doubleDownTime <= 0.5f && IsGround)
		{
			onRightDoubleDown();
		}
		
		resetKeydownTime();
		IsRightDown = true;
		doubleDownableLRight = true;
		doubleDownableRRight = doubleDownableLLeft = doubleDownableRLeft = false;
	}
	
	
	void onRightUp()
	{
		IsRightDown = false;
	}
	
	void onRLeftDown()
	{
		if(doubleDownableRLeft && doubleDownTime <= 0.5f && IsGround)
		{
			onLeftDoubleDown();
		}
		
		resetKeydownTime();
		IsLeftDown = true;
		doubleDownableRLeft = true;
		doubleDownableRRight = doubleDownableLLeft = doubleDownableLRight = false;
	}
	
	void onLLeftDown()
	{
		if(doubleDownableLLeft && doubleDownTime <= 0.5f && IsGround)
		{
			onLeftDoubleDown();
		}
		
		resetKeydownTime();
		IsLeftDown = true;
		doubleDownableLLeft = true;
		doubleDownableRRight = doubleDownableLRight = doubleDownableRLeft = false;
	}
	
	void onLeftUp()
	{
		IsLeftDown = false;
	}
	
	void onRightDoubleDown()
	{
		notifiToBodies(Status.JUMP);
		jump(1);
	}
	
	void onLeftDoubleDown()
	{
		notifiToBodies(Status.JUMP);
		jump(-1);
	}
	
	void jump(int dir)
	{
		// The launch speed is 26 upward. The upper-body tilt set below stays until IsGround is set
		// true.
		velocityY = 26;
		IsGround = false;
		
		jumpAudio.Play();
		
		if(dir == 1)
		{
			
			topAngleObject.transform.localEulerAngles = new Vector3(0,0,320);
		}
		else if(dir == -1)
		{
			topAngleObject.transform.localEulerAngles = new Vector3(0,0,-40);
		}
	}
	
	void resetKeydownTime()
	{
		doubleDownTime = 0;
	}
	
	void OnCollisionEnter2D(Collision2D collision){
	}
	
	public void damaged( float atk ) {
		// Ignores hits once HP is 0, so die runs once per life.
		if(HP <= 0)return;
		
		// Damage is atk times DefSkill, truncated: atk 15 with DefSkill 0.5 costs 7 HP.
		HP = HP-(int)(atk * PlayerData.AbilityDef.DefSkill());
		if(HP <= 0)
		{
			HP = 0;
			die();
			AudioManager.instance.death.Play();
		} 
		else if(!AudioManager.instance.argh.isPlaying)
		{
			AudioManager.instance.argh.Play();
		}

		HPBar.set( PlayerData.MaxHP, HP );
	}
	
	public void die()
	{
		// A random upward fling under physics gravity 2 takes over, since isDead stops the custom
		// gravity.
		rigidbody2D.velocity = new Vector2(UnityEngine.Random.Range(-5,5), UnityEngine.Random.Range(8, 12));
		rigidbody2D.gravityScale = 2f;
		
		LeanTween.rotateLocal(body, new Vector3(0, 0, 90), 1f).setEase(LeanTweenType.easeOutQuart);
		
		isDead = true;
		StartCoroutine(coDie());
	}
	
	IEnumerator coDie()
	{
		// After 2.5 seconds, a remaining heart is spent to restart with a full magazine. With no
		// hearts left, the game ends.
		yield return new WaitForSeconds(2.5f);
		
		if(PlayerData.Heart >= 1)
		{
			PlayerData.Heart--;
			GameMap.restart();
			UI.showRevival();
			if(weapon != null)
			{
				weapon.CurBullet = weapon.MaxBullet;
			}
			
		} 
		else 
		{
			GameMap.gameOver();
		}
	} 
	
	public IWeapon Weapon{
		get
		{
			return weapon;
		}
		
		set
		{
			// Only the given weapon's type is used. A fresh prefab of that type is loaded, and the
			// passed object is not kept.
			eqiupWeapon( value.Type );
		}
	}
	
	public void levelUP()
	{
		PlayerData.SkillPoint ++;
		uiLevelUP.show();
		PlayerData.update ();
	}
	
	public Transform WeaponTranfrom
	{
		get {
			return weaponTranfrom;
		}
	}
	
	public void eqiupWeapon( Item.Type type )
	{
		// The same type returns early, before even the saved weapon type is written.
		if(weapon.Type == type)return;
		
		Item.status item = Item.getItem(type);
		// Swaps only when the item exists at level 1 or higher. Otherwise the current weapon
		// stays, but the type is still saved below.
		if(item != null && item.ItemLevel >= 1)
		{
			// The old weapon child is destroyed. The new prefab from Resources/Weapons is placed
			// at the parent's origin, and weaponTranfrom now points at it.
			Destroy(weaponParent.transform.GetChild(0).gameObject);
			GameObject go = UnityEngine.Object.Instantiate(Resources.Load("Weapons/"+type.ToString(), typeof(GameObject))) as GameObject;
			go.transform.parent = weaponParent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localEulerAngles = Vector3.zero;
			weaponTranfrom = go.transform;
			
			weapon = go.GetComponent(typeof(IWeapon)) as IWeapon;
		}
		PlayerData.publicDataWeaopn = type;
	}
}
