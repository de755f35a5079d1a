/*
 * Enemy logic driven each frame while the player is alive: activityState chooses how ground
 * linecasts flip direction or, for Stay, fires a boss bullet on a cooldown, then currentState
 * dispatches Move, Die or DieBrick. Trigger contacts drive the state changes: a Foot stomp kills
 * or grounds a flyer and bounces the player, Brick and Bullet hits kill, and a BigBoss loses heal
 * per bullet. Triggers tagged ColliderRight and ColliderLeft enable and disable this component.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {

	public Sprite Turtle;
	public enum NameState
	{
		Turtle,
		Creep,
		Nhim,	
		ChuonChuon,
		BigBoss
	};

	/// <summary>
	/// Update's switch acts on move, die and dieBrick; any other value does nothing there.
	/// </summary>
	public enum EnemyState
	{	
		move = 1,
		die = 2,
		gohome = 3,
		dieBrick = 4,							
	}

	public enum ActivityState
	{
		Walk,
		Around,
		Fly,
		Stay
	}

	public float moveSpeed = 500f;
	public float timeWait = 0.5f;

	public NameState nameState;
	public ActivityState activityState;

	public Transform shell;

	public GameObject player;
	private GameObject shellObj;


	private Vector3 velocity = Vector3.zero;
	private float gravity = 1f;
	private float deltaTime = 0.001f;
	private  EnemyState currentState;
	public Sprite[] runSprite;
	public Sprite dieSprite;
	
	private bool canAnimate = true;
	
	private bool isRight;
	private Vector3 myTransform;
	private float distanceToHome;
	private float distanceToPlayer;
	private CharacterController controller;
	private SpriteRenderer sr;
	private int idRun;			
	/// <summary>
	/// Starts at -1 (leftward); ChangeDirection negates it and Move mirrors the sprite with
	/// localScale x = -direction.
	/// </summary>
	private int direction = -1;
	public GameObject BossBullet;
	private GameObject PoitFirePos;
	public float cdTime = 2;
	public Transform botLeft;
	public Transform groundLeft;
	public Transform botRight;
	public Transform groundRight;
	public Transform left;
	private bool isGround;
	private bool isChangeDirection;
	private bool isJump;
	private bool isBack;
	private GameObject objBossBullet;
	/// <summary>
	/// Bullet hits a BigBoss absorbs; each hit subtracts one and the boss dies when it reaches
	/// zero.
	/// </summary>
	public int heal = 10;
	public GameObject Skill;
	void Start()
	{		
		player = GameObject.Find ("teemo");
		sr = gameObject.GetComponent<SpriteRenderer>();
		currentState = EnemyState.move;
		myTransform = transform.position;
		if (nameState == NameState.BigBoss) {
			// PoitFirePos is set only here, and the Stay branch of Update reads it to spawn
			// bullets.
			PoitFirePos = gameObject.GetComponentInChildren<PoitFire>().gameObject;
		}
	}

	void Update()
	{		
		// Everything, including state handling, pauses while the player's isDead is set.
		if (!player.GetComponent<PlayerController>().isDead) {

			if(activityState == ActivityState.Around)
			{
				// isChangeDirection is true while the left probe touches ground, isGround while
				// either does; when only the right probe still touches ground the enemy is at an
				// edge and turns.
				isChangeDirection = Physics2D.Linecast (botLeft.position, groundLeft.position, 1<<LayerMask.NameToLayer("Ground"));
				isGround = isChangeDirection || Physics2D.Linecast (botRight.position, groundRight.position, 1<<LayerMask.NameToLayer("Ground"));
				if(isGround && !isChangeDirection)
				{
					ChangeDirection();
				}
			}else if (activityState == ActivityState.Fly)
			{
				// A flyer hops whenever the left probe touches ground (see the isJump check below)
				// and turns when the line towards left hits a wall.
				isJump = Physics2D.Linecast (botLeft.position, groundLeft.position, 1<<LayerMask.NameToLayer("Ground"));
				isBack = Physics2D.Linecast (botLeft.position, left.position, 1<<LayerMask.NameToLayer("Ground"));			
				if(isBack)
				{
					ChangeDirection();
				}
			}else if (activityState == ActivityState.Walk)
			{
				isBack = Physics2D.Linecast (botLeft.position, left.position, 1<<LayerMask.NameToLayer("Ground"));
				if(isBack)
				{
					ChangeDirection();
				}
			}else if(activityState == ActivityState.Stay)
			{
				// Frame time is subtracted so the boss fires every 2 seconds; the force is
				// proportional to the offset, e.g. an offset of (3,1) gives (90,30), so farther
				// targets get a harder push.
				cdTime -= Time.deltaTime;
				if(cdTime <= 0)
				{
					objBossBullet =  Instantiate(BossBullet, PoitFirePos.transform.position, Quaternion.identity) as GameObject;
					Vector3 offset = (player.gameObject.transform.position - PoitFirePos.transform.position);
					objBossBullet.GetComponent<Rigidbody2D>().AddForce(offset*30);
					cdTime = 2;
				}
			}

			// Die and DieBrick run again on every frame while their state lasts.
			switch(currentState)
			{
				case EnemyState.move:
					Move();
				break;
				case EnemyState.die:
					Die();
				break;
				case EnemyState.dieBrick:
					DieBrick();
				break;
			}
			// isJump is set only by the Fly branch and cleared by a stomp; it replaces vertical
			// velocity with 4 and keeps x.
			if(isJump)
			{
				GetComponent<Rigidbody2D>().velocity = new Vector2(velocity.x,4);
			}
		}
	}
	
	void  OnTriggerEnter2D(Collider2D col)
	{				
		if (col.tag == "ColliderRight") {
			   		// Unity still delivers trigger messages to a disabled MonoBehaviour, so this
			   		// can switch the component back on after ColliderLeft turned it off.
			   		gameObject.GetComponent<Enemy>().enabled = true;
		} 
		if (col.tag == "Foot") {
			// Any kind but Nhim bounces the player through AddForceJump on the Foot's parent; a
			// flyer becomes a walking Turtle sprite, the others die. Stomping a Nhim sets the
			// player's isDead instead.
			if(nameState != NameState.Nhim)
			{
				if(activityState == ActivityState.Fly)
				{
					gameObject.GetComponent<SpriteRenderer>().sprite = Turtle;
					activityState = ActivityState.Walk;
					isJump = false;
					col.transform.parent.SendMessage("AddForceJump");					
				}else 
				{
					col.transform.parent.SendMessage ("AddForceJump");
					currentState = EnemyState.die;
				}
			}else if(nameState == NameState.Nhim)
			{

			Debug.Log ("vao day r");
				col.gameObject.GetComponentInParent<PlayerController>().isDead = true;
			}
		} 
		if (col.tag == "Brick") {

			currentState = EnemyState.dieBrick;			
		}
		if (col.tag == "Bullet") {	

			// Nhim ignores bullets; ordinary enemies die on one hit.
			if(nameState != NameState.Nhim && nameState != NameState.BigBoss)
			{
				currentState = EnemyState.die;
			}

			if(nameState == NameState.BigBoss)
			{
				// heal never drops below zero; with heal 10 the tenth bullet kills.
				if(heal > 0)
				{
					heal--;
				}
				if(heal == 0)
				{
					currentState = EnemyState.die;
				}
			}
		}
	}	
	void OnTriggerExit2D (Collider2D col)
	{
		if (col.tag == "ColliderLeft") {			
			gameObject.GetComponent<Enemy>().enabled = false;
		} 		
	}
	void ChangeDirection()
	{
		direction = -direction;
	}
	void Move()
	{		
		if(nameState == NameState.Turtle)
		{
			// direction -1 gives scale x 1, direction 1 mirrors it.
			transform.localScale = new Vector3(-direction,1,1);
			if(canAnimate)
			{
				StartCoroutine(RunAnimate());
			}
		}else if(nameState == NameState.Creep)
		{
			transform.localScale = new Vector3(-direction,1,1);
			if(canAnimate)
			{				
				StartCoroutine(RunAnimate());
			}
		}else if(nameState == NameState.Nhim)
		{		
			transform.localScale = new Vector3(-direction,1,1);		
		}
		// With moveSpeed 500, deltaTime 0.001 and direction -1, x velocity is -0.5; y is copied
		// from the body so gravity still acts.
		velocity.x = moveSpeed * direction * deltaTime;
		velocity.y = GetComponent<Rigidbody2D>().velocity.y;
		GetComponent<Rigidbody2D>().velocity = velocity;
		// StartCoroutine runs RunAnimate up to its first yield at once, clearing canAnimate, so
		// this check does not start a second coroutine after the Turtle or Creep branch.
		if(canAnimate)
		{			
			StartCoroutine(RunAnimate());
		}
	}
	void Die()
	{
		if(nameState == NameState.Turtle)
		{		
			Instantiate(shell, transform.position, transform.rotation);
			Destroy(gameObject);		
		}else if(nameState == NameState.Creep)
		{
			sr.sprite = dieSprite;
			moveSpeed = 0;
			gameObject.GetComponent< CircleCollider2D >().enabled = false;
			GetComponent< Rigidbody2D >().gravityScale = 0;
			Destroy(gameObject,0.5f);		
		}else if(nameState == NameState.ChuonChuon)
		{
			moveSpeed = 0;
			gameObject.GetComponent< BoxCollider >().enabled = false;
			gameObject.GetComponent< CharacterController >().enabled = false;
			// Because Die runs every frame, this sinks the body one unit per frame until
			// destroyed.
			transform.position -= new Vector3(0,gravity,0);
			Destroy(gameObject,1f);
		}else if(nameState == NameState.Nhim)
		{
			moveSpeed = 0;
			gameObject.GetComponent< BoxCollider >().enabled = false;
			gameObject.GetComponent< CharacterController >().enabled = false;
			transform.position -= new Vector3(0,gravity,0);
		}else if(nameState == NameState.BigBoss)
		{
			sr.sprite = dieSprite;
			gameObject.GetComponent< CircleCollider2D >().enabled = false;			
		}
	}
	
	void  DieBrick()
	{
		if(nameState == NameState.Turtle)
		{
			shellObj = (Instantiate(shell, transform.position, transform.rotation) as Transform).gameObject;
			// Integer Random.Range excludes its max, so x is -2, -1 or 0; e.g. -1 gives a force of
			// (-1000, 2000).
			shellObj.GetComponent< Rigidbody2D >().AddForce(new Vector3( Random.Range(-2, 1), 2 , 0) * 1000);
			Destroy(gameObject);
		}else if(nameState == NameState.Creep)
		{
			moveSpeed = 0;
			gameObject.GetComponent< BoxCollider >().enabled = false;
			gameObject.GetComponent< CharacterController >().enabled = false;
			Destroy(gameObject,3f);
		}
	}
				
	/// <summary>
	/// Shows the next runSprite after timeWait, wrapping the index; with three sprites it cycles 0,
	/// 1, 2, 0.
	/// </summary>
	IEnumerator RunAnimate()
	{
		canAnimate = false;
		yield return new WaitForSeconds(timeWait);
		
		sr.sprite = runSprite[idRun];
		idRun ++;
		
		if(idRun >= runSprite.Length)
		{
			idRun = 0;
		}		
		canAnimate = true;
	}

	public void OnSkill()
	{					
		// Random.Range(0,2) with ints yields 0 or 1, so only the first two Skills entries are
		// picked; the skill spawns 0.73 units left and this enemy is destroyed 0.3 s later.
		Skill = player.GetComponent<PlayerController>().Skills[Random.Range(0,2)];
				Instantiate(Skill,new Vector2(gameObject.transform.position.x -0.73f,gameObject.transform.position.y),Quaternion.identity);
				Destroy(gameObject,0.3f);		
	}
}
