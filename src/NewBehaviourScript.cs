/*
 * When a collider tagged Foot enters, its parent object is sent AddForceJump to bounce.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {
	
	public GameObject player;

	void Start () {	
		player = GameObject.Find ("teemo");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void  OnTriggerEnter2D(Collider2D col)
	{
	
		if (col.tag == "Foot") {
			col.transform.parent.SendMessage ("AddForceJump");
		} 
	}	
}
