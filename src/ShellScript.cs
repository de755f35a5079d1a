/*
 * Makes a shell react to Foot, Body or Brick triggers: it is pushed away from the contact, turns
 * off its collider, spins, and destroys itself after three seconds.
 */
using UnityEngine;

public class ShellScript : MonoBehaviour {

	private Vector3 direction;
	private bool isRotate;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isRotate)
		{
			transform.RotateAroundLocal(Vector3.forward,0.5f);
		}
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag=="Foot" || col.tag=="Body" || col.tag=="Brick" )
		{
			Destroy(gameObject,3);
			// The push goes away from the contact, so a collider on the left pushes right.
			if(col.transform.position.x < transform.position.x)
			{
				gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector3(1,2)*150);
				gameObject.GetComponent<BoxCollider2D>().enabled=false;
				isRotate = true;
				
				
			}else
			{
				gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector3(-1,2)*150);
				gameObject.GetComponent<BoxCollider2D>().enabled=false;
				isRotate = true;
			}
			
		}
	}
}
