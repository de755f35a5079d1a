/*
 * Collectible coin that runs its Animator only while the player is horizontally near, and on
 * player contact adds one to the shared PlayerController.score, spawns a particle and destroys
 * itself. Start and each pickup refresh the button tagged BtUlti so it becomes clickable once
 * score reaches 50.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinAnimate : MonoBehaviour {

	private int idAnimate;
	private bool direction; //hướng di chuyển của đồng xu
	public GameObject player;
	public GameObject coinParticle;
	public GameObject myBtUlti;

	private float distanceToPlayer;
	private Transform myTransform;
	private Animator anim;

	// Use this for initialization
	void Start () 
	{
		player = GameObject.Find ("teemo");		
		anim = gameObject.GetComponent<Animator>();
		anim.enabled = false;
		myTransform = transform;
		myBtUlti = GameObject.FindGameObjectWithTag ("BtUlti");
		UpdateStateBtUlti();
	}
	
	// Update is called once per frame
	void Update () 
	{
		distanceToPlayer = myTransform.position.x - player.transform.position.x;
		distanceToPlayer = Mathf.Abs (distanceToPlayer);
		// Only horizontal distance counts; e.g. coin at x=10 and player at x=5 gives 5, under 6,
		// so the animation plays.
		if (distanceToPlayer < 6f) {			
			anim.enabled = true;
		} else {			
			anim.enabled = false;
		}
	}

	void AddCoin()
	{
		PlayerController.score++;
	}
	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.tag == "Player") {
			AddCoin();
			// Runs after AddCoin so the 50 threshold sees the new score.
			UpdateStateBtUlti();
			Instantiate(coinParticle,myTransform.position,transform.rotation);
			Destroy(gameObject);
		}
	}

	public void UpdateStateBtUlti()
	{
		if (PlayerController.score >= 50) {
			myBtUlti.GetComponent< UnityEngine.UI.Button >().interactable = true;	

		} else {
			myBtUlti.GetComponent< UnityEngine.UI.Button >().interactable = false;
		}
	}
}
