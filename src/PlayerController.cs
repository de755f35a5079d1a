/*
 * Drives the player in a side-scrolling 2D game: EasyTouch touch events set velocity, jump force,
 * bullets and animations, while trigger collisions decide power-down, death or a level win. Update
 * reads ground contact each frame, counts down the shared static time, and runs the invincibility
 * and death timers; the death timer ends in a scene reload. Deaths raise a Die counter kept in
 * PlayerPrefs, and when it reaches a threshold an AdMob interstitial is shown and the counter
 * drops back to 1. The ad controller is initialised, and its listeners are registered, in Start.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	private const string MY_BANNERS_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";
	private const string MY_INTERSTISIALS_AD_UNIT_ID = "ca-app-pub-0000000000000000/1111111111";
	public static int score;
	public static float time;
	/// <summary>
	/// Fixed step added to the death and invincibility timers once per frame, so a timer that must
	/// pass 1 needs about 100 frames.
	/// </summary>
	private float deltaTime=0.01f;
	/// <summary>
	/// Upward force added once per jump press through AddForce.
	/// </summary>
	private float forceJump=500f;	
	private float gravity=5f;
	private float afterHitForceDown=1f;

	/// <summary>
	/// Horizontal speed the move buttons set; the left button uses its negative.
	/// </summary>
	private float maxSpeed = 3f;
	private float moveForce = 10f;
	public Vector3 moveDirection;

	private bool canAnimate=true;

	//bullet
	public GameObject bullet;
	public Transform posShot;
	private GameObject objBullet;
	
	//khign len  tren dat

	public Transform botLeft,botRight;
	/// <summary>
	/// Each foot casts a line from its bot point to its ground point, and a hit on the Ground layer
	/// by either one marks the player as grounded.
	/// </summary>
	public Transform groundLeft,groundRight;

	/// <summary>
	/// Line used to sense Ground directly to the right; the result is stored in isRight.
	/// </summary>
	public Transform right,rightEnd;

	private int idRun;
	private int idRunMushroom;
	private bool hasMushroom;
	private bool isShoot;
	/*************Skill******************/
	public GameObject effect;
	public GameObject[] Skills;
	
	private bool isMove;
	public bool isChange;
	public bool isDead;
	public bool isPause;
	private bool isWin;
	/// <summary>
	/// Set after a power-down hit; while true, Enemy and BossBullet contacts are ignored until
	/// timeVisible passes 1.
	/// </summary>
	private bool isInvicible;

	public enum StateDead
	{
		Position,
		Enemy,
	}

	private RaycastHit hit;
	private float timeDead;
	public enum StatePlayer{
		LargePlayer,SmallPlayer
	}
	/// <summary>
	/// A LargePlayer only shrinks when hit and can shoot, while a SmallPlayer dies from the same
	/// hit.
	/// </summary>
	public StatePlayer statePlayer;

	private float timeVisible;

	

	/// <summary>
	/// Makes the win screen's children get activated only once after Home is reached.
	/// </summary>
	private bool ishide;
	private bool isGround;
	public bool isRight;
	public GameObject complete;

	public AudioClip jumpClip;
	public AudioClip powerUp;
	public AudioClip powerDown;//PowerDown
	public AudioClip shoot;
	public AudioClip audioDead;
	private Material animateMat;
	private Animator anim;
	private bool IsInterstisialsAdReady;
	private GameObject BtUlti;


	/// <summary>
	/// Handlers are added here and removed in both OnDisable and OnDestroy; removing a delegate
	/// that is not attached has no effect, so the second removal changes nothing.
	/// </summary>
	void OnEnable()
	{
		EasyTouch.On_TouchDown+=new EasyTouch.TouchDownHandler(On_TouchDown);
		EasyTouch.On_TouchUp+=new EasyTouch.TouchUpHandler(On_TouchUp);
		EasyTouch.On_TouchStart += new EasyTouch.TouchStartHandler(On_TouchStart);
	}
	
	void OnDisable()
	{
		UnsubscribeEvent();
	}
	
	void OnDestroy()
	{
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
		EasyTouch.On_TouchStart -= On_TouchStart;
	}
	void Awake()
	{
	}
	void Start()
	{

	
		// A Die value of 0 means nothing is stored yet, so it starts at 4; the first death then
		// reaches either threshold at once and shows an ad.
		if (PlayerPrefs.GetInt("Die") == 0) {
						PlayerPrefs.SetInt("Die", 4);
				}
		IsInterstisialsAdReady = false;
		// The shared countdown starts at 300 and Update subtracts real frame time from it.
		time = 300f;
		animateMat = gameObject.GetComponent<Renderer>().material;
		anim = gameObject.GetComponent<Animator> ();
		BtUlti = GameObject.FindGameObjectWithTag ("BtUlti");

		Singletone<AndroidAdMobController>.instance.Init(MY_BANNERS_AD_UNIT_ID, MY_INTERSTISIALS_AD_UNIT_ID);
		
		
		Singletone<AndroidAdMobController>.instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);

		// Listeners are registered before the ad is loaded, so the loaded and opened events update
		// IsInterstisialsAdReady.
		Singletone<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_loaded", OnInterstisialsLoaded);
		Singletone<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_opened", OnInterstisialsOpen);

		Singletone<AndroidAdMobController>.instance.StartInterstitialAd();
		
		Singletone<AndroidAdMobController>.instance.LoadInterstitialAd();
		Singletone<AndroidAdMobController>.instance.ShowInterstitialAd();
	}

	void Update () {
	

		if(!isDead && !isPause)
		{
			// 1 << layer builds a mask holding only the Ground layer.
			isGround = Physics2D.Linecast(botLeft.position, groundLeft.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(botRight.position, groundRight.position, 1<<LayerMask.NameToLayer("Ground"));
			isRight = Physics2D.Linecast (right.position, rightEnd.position, 1<< LayerMask.NameToLayer("Ground"));
			time -=  Time.deltaTime;
		}
		
		// A win skips every later step of Update, so the player no longer dies or animates.
		if(isWin)
		{
			if(ishide)
			{
				foreach (Transform trans in complete.transform) {
				trans.gameObject.SetActive(true);
				}
				ishide =false;
			}
			return;
		}
		
		// While dead, the die animation plays and timeDead grows by 0.01 per frame; it passes 2
		// after about 200 frames and the scene reloads.
		if(isDead)
		{
			anim.Play("die");
			DieAnimate();
			timeDead +=deltaTime;
			if(timeDead > 2f)
				Respawn();

			return;
		}
			
		
		if(!isPause)
		{		
			if(isInvicible)
			{
				timeVisible+=deltaTime;
				if(timeVisible>1f)
				{
					timeVisible=0;
					isInvicible =false;
				}
			}
			
			// isChange is public; the power-up sound plays, then ChangeForm applies the current
			// statePlayer and clears the flag.
			if(isChange)
			{
				GetComponent<AudioSource>().clip = powerUp;
				GetComponent<AudioSource>().Play();
				ChangeForm();
			}
			
			if(!isMove && isGround)
			{
				if(statePlayer == StatePlayer.SmallPlayer)
				{
					anim.Play("idle");
				}else{
					anim.Play("idle");
				}
			}

			// Falling below y = -4 counts as a death without any collision.
			if(transform.position.y < -4f)
			{
				Debug.Log("vao 1");
				isDead = true;

			}
		}

		}
	
	
	/// <summary>
	/// Lowers moveDirection.y by gravity times the fixed step, e.g. 5 × 0.01 = 0.05 per frame; the
	/// transform is not moved here.
	/// </summary>
	private void DieAnimate(){
		moveDirection.y -= gravity * deltaTime;
	}
	
	/// <summary>
	/// Brings the power flags and the effect object in line with statePlayer, so callers set
	/// statePlayer before calling it.
	/// </summary>
	public void ChangeForm()
	{
		
		if(statePlayer ==StatePlayer.LargePlayer)
		{
			hasMushroom =true;
			isShoot =true;
			effect.SetActive(true);
		}else
		{
			hasMushroom =false;
			isShoot =false;
			effect.SetActive(false);
		}
		isChange =false;
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		
		if(col.tag=="MushRoom")
		{
			hasMushroom =true;
		}
		
		if(col.tag.Equals("Enemy"))
		{

			// A hit counts only when the player is less than 0.2 above the enemy: with player y
			// 1.0 and enemy y 0.9 the gap of 0.1 hurts, while at player y 1.5 the gap of 0.6 does
			// not.
			if((gameObject.transform.position.y-col.gameObject.transform.position.y)<0.2f && !isInvicible)
			{

				if(statePlayer==StatePlayer.SmallPlayer)
				{
					Debug.Log("vao 2");
					isDead = true;
					moveDirection.y =1.4f;
					gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0,300));
					gameObject.layer = 11;
					GetComponent<AudioSource>().clip = audioDead;
					GetComponent<AudioSource>().Play();
					foreach (Transform trans in transform) {
						trans.gameObject.SetActive(false);
					}
					// Enemy deaths use a threshold of 3: from 1 the counter goes to 2, and on the
					// next death to 3, which shows the interstitial and resets the counter to 1.
					if(PlayerPrefs.GetInt("Die")<3)
					{
					PlayerPrefs.SetInt("Die",PlayerPrefs.GetInt("Die")+1);


					}
					if(PlayerPrefs.GetInt("Die")>=3)
					{

					Singletone<AndroidAdMobController>.instance.ShowInterstitialAd();
						PlayerPrefs.SetInt("Die",1);
					}
				}
				else{
			
					GetComponent<AudioSource>().clip = powerDown;
					GetComponent<AudioSource>().Play();
					statePlayer = StatePlayer.SmallPlayer;
					hasMushroom = false;
					ChangeForm();
					moveDirection.y=1.4f;
					gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0,300));
					isInvicible = true;
				}				
			}			
		}
		if(col.tag=="Home")
		{
			isWin = true;
			ishide=true;
			// The current level index is the key, so winning level 3 writes 1 under key "3".
			PlayerPrefs.SetInt(""+Application.loadedLevel,1);

			Debug.Log("Win");
		}
		//kiem tra bomp chuot
		if(col.tag == "Bomp")
		{ 	Debug.Log("vao 3");
			isDead = true;
			GetComponent<AudioSource>().clip = audioDead;
			GetComponent<AudioSource>().Play();
			GetComponent<Rigidbody2D>().velocity = new Vector2(0,5f);
			foreach (Transform trans in transform) {
				trans.gameObject.SetActive(false);
			}
			// Bomp, Laser and BossBullet deaths use a threshold of 5: starting from 1, the fourth
			// such death raises the counter to 5, which shows the ad and resets it to 1.
			if(PlayerPrefs.GetInt("Die")<5)
			{
				PlayerPrefs.SetInt("Die",PlayerPrefs.GetInt("Die")+1);
				
				
			}
			if(PlayerPrefs.GetInt("Die")>=5)
			{
				Singletone<AndroidAdMobController>.instance.ShowInterstitialAd();
				PlayerPrefs.SetInt("Die",1);
			}
		}
		//Laser
		if(col.tag =="Laser")
		{
			// Laser contact is not checked against isInvicible, unlike Enemy and BossBullet
			// contact.
			if(statePlayer == StatePlayer.SmallPlayer)
			{
				isDead = true;
                GetComponent<AudioSource>().clip = audioDead;
				GetComponent<AudioSource>().Play();
				GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x,5f);
				foreach (Transform trans in transform) {
					trans.gameObject.SetActive(false);
				}
				if(PlayerPrefs.GetInt("Die")<5)
				{
					PlayerPrefs.SetInt("Die",PlayerPrefs.GetInt("Die")+1);
					
					
				}
				if(PlayerPrefs.GetInt("Die")>=5)
				{
				Singletone<AndroidAdMobController>.instance.ShowInterstitialAd();
					PlayerPrefs.SetInt("Die",1);
				}				
			}
			else{
				GetComponent<AudioSource>().clip = powerDown;
				GetComponent<AudioSource>().Play();
				statePlayer = StatePlayer.SmallPlayer;
				hasMushroom = false;
				ChangeForm();
				GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x,5f);
				isInvicible = true;
			}
		}
		if(col.tag.Equals("BossBullet") && !isInvicible)
		{
			if(statePlayer == StatePlayer.SmallPlayer)
			{
				isDead = true;
				gameObject.layer = 11;
				GetComponent<AudioSource>().clip = audioDead;
				GetComponent<AudioSource>().Play();
				foreach (Transform trans in transform) {
					trans.gameObject.SetActive(false);
				}
				if(PlayerPrefs.GetInt("Die")<5)
				{
					PlayerPrefs.SetInt("Die",PlayerPrefs.GetInt("Die")+1);
					
					
				}
				if(PlayerPrefs.GetInt("Die")>=5)
				{
				Singletone<AndroidAdMobController>.instance.ShowInterstitialAd();
					PlayerPrefs.SetInt("Die",1);
				}
			}else
			{
				GetComponent<AudioSource>().clip = powerDown;
				GetComponent<AudioSource>().Play();
				statePlayer = StatePlayer.SmallPlayer;
				hasMushroom = false;
				ChangeForm();
				isInvicible = true;
			}
		}
	}

	/// <summary>
	/// Sets the velocity straight to (0, 8), so any horizontal speed is dropped.
	/// </summary>
	public void AddForceJump()
	{
		gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0,8f);
	}

	#region Gesture Event Function
	/// <summary>
	/// A move button raises the horizontal speed to maxSpeed when it is below that: a velocity x of
	/// 1 becomes 3 while y is kept. Facing is flipped through localScale.x, and the run animation
	/// starts only while grounded.
	/// </summary>
	void On_TouchDown(Gesture gesture)
	{
		GameObject go = EasyTouch.GetCurrentPickedObject(gesture.fingerIndex);		

		if(go != null && !isDead && !isPause)
		{
			switch(go.name)
			{
			case "ButtonRight":
				isMove = true;
				
				if(gameObject.GetComponent<Rigidbody2D>().velocity.x < maxSpeed)
				{
					gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(maxSpeed, gameObject.GetComponent<Rigidbody2D>().velocity.y);
				}
				
				
				if(isGround && canAnimate)
				{
					transform.localScale = new Vector3(1,1,1);
					
					if(!hasMushroom)
					{
						anim.Play ("run");
					}else{
						anim.Play("run");
					}
				}

				break;
			case "ButtonLeft":
				isMove = true;
				
				if(gameObject.GetComponent<Rigidbody2D>().velocity.x > -maxSpeed)
				{
					gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-1*maxSpeed,gameObject.GetComponent<Rigidbody2D>().velocity.y);
				}
				
				
				if(isGround && canAnimate)
				{
					transform.localScale = new Vector3(-1,1,1);
					
					if(!hasMushroom)
					{
						anim.Play ("run");
					}else{
						anim.Play ("run");
					}
				}

				break;

			}
		}
	}

	/// <summary>
	/// Releasing a move button stops horizontal motion but keeps the vertical velocity; unlike
	/// touch down, this also runs while paused.
	/// </summary>
	void On_TouchUp(Gesture gesture)
	{
		if(gesture.pickObject!=null && !isDead)
		{
			switch(gesture.pickObject.name)
			{
			case "ButtonRight":
				isMove = false;
				gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, gameObject.GetComponent<Rigidbody2D>().velocity.y);
				
				if(isGround)
				{
					if(!hasMushroom)
					{
						anim.Play ("idle");
					}else{
						anim.Play ("idle");
					}
				}
				break;
			case "ButtonLeft":
				isMove = false;				
				
				gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, gameObject.GetComponent<Rigidbody2D>().velocity.y);
				
				if(isGround)
				{
					if(!hasMushroom)
					{
						anim.Play("idle");
					}else{
						anim.Play ("idle");
					}
				}
				break;
			case "ButtonJump":
				
				if(isGround)
				{
					if(!hasMushroom)
					{
						anim.Play("idle");
					}else{
						anim.Play ("idle");
					}
				}
				break;
			}

		}
	}
	void On_TouchStart(Gesture gesture)
	{
		if(gesture.pickObject!=null)
		{
			
			if(!isDead && !isPause)
			{
				// A jump happens only when grounded and adds forceJump once per touch start.
				if(gesture.pickObject.name == "ButtonJump" && isGround)
				{
					GetComponent<AudioSource>().clip = jumpClip;
					GetComponent<AudioSource>().Play();
					gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0,forceJump));
					
					if(statePlayer == StatePlayer.SmallPlayer)
					{
						anim.Play("jump");
					}else{
						anim.Play("jump");
					}
					
				}
				
				if(gesture.pickObject.name == "ButtonShot" && statePlayer == StatePlayer.LargePlayer)
				{
					//attack
					GetComponent<AudioSource>().clip = shoot;
					GetComponent<AudioSource>().Play();
					objBullet =Instantiate(bullet,posShot.position,transform.rotation) as GameObject;
					// The bullet's x speed is 15 times the offset from the player to posShot, so
					// its sign sets the direction: an offset of 0.4 gives 6, and -0.4 gives -6.
					objBullet.GetComponent<Rigidbody2D>().velocity = new Vector2((posShot.position.x-transform.position.x)*15,0f);
				}
				
			}
		}
	}
	/// <summary>
	/// Reloading the current level index restarts the scene, and Start then sets time back to 300.
	/// </summary>
	void Respawn()
	{
		isDead = false;
		timeDead = 0;
		
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// The flag is true between a loaded event and an opened event.
	/// </summary>
	void OnInterstisialsLoaded()
	{
		IsInterstisialsAdReady = true;
		
	}
	void OnInterstisialsOpen()
	{
		IsInterstisialsAdReady = false;
		
	}
#endregion
}
