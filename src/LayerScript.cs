/*
 * Scrolls this renderer's main texture horizontally with the player's x velocity while the
 * player's isRight is false.
 */
using UnityEngine;

public class LayerScript : MonoBehaviour {
	
	public GameObject Player;
	private PlayerController pc;	
	private float offset;
	public float deltaTime = 0.02f;
	// Use this for initialization
	void Start () 
	{
		Player = GameObject.Find("teemo");
		pc = Player.GetComponent<PlayerController>();
	}
	
	// Update is called once per frame
	void Update () {		
		if(!pc.isRight)
		{
			// Offset grows by velocity times 0.02 each frame; e.g. velocity 5 adds 0.1.
			offset += pc.GetComponent<Rigidbody2D>().velocity.x*deltaTime;			
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(offset, 0));			
		}
	}
}
