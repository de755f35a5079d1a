using UnityEngine;

public class MushRoomScript : MonoBehaviour {
	private bool mushRoomDirection; 
	public GameObject player;

	// Use this for initialization
	void Start () 
	{
		player = GameObject.Find ("teemo");
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void  OnTriggerEnter2D(Collider2D col)
	{
		// Touching the player sets LargePlayer and raises isChange, then removes the mushroom so
		// it grants growth once.
		if (col.tag == "Player") {
			player.GetComponent<PlayerController>().statePlayer = PlayerController.StatePlayer.LargePlayer;
			player.GetComponent<PlayerController>().isChange = true;
			Destroy(gameObject);
		} 
	}

}
