/*
 * Every two seconds picks a random fish, places it at y = -4 up to five units right of this
 * object, and launches it with a force of 400 to 699 along a random upward unit direction.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManagerFish : MonoBehaviour {

	public List<GameObject> fish;
	public List<GameObject> activeFish = new List<GameObject>();

	float timeStartFish = 2;
	float timeCurrent;
	private int force;
	// Use this for initialization
	void Start () 
	{

		timeCurrent = timeStartFish;
	}
	
	// Update is called once per frame
	void Update () 
	{
		timeCurrent -= Time.deltaTime;

		if(timeCurrent < 0)
		{
		StartFish();
		timeCurrent = timeStartFish;
		}
	}

	bool CheckFishCanJump()
	{
		if(fish.Count > 0)
		return true;

		return false;
	}

	void StartFish()
	{
		if(fish.Count > 0)
		{
			int index = Random.Range(0,fish.Count);
			int x = Random.Range(1,10);

			force = Random.Range(400,700);
			// Integer Random.Range excludes its max: x is 1 to 9; e.g. x=4 gives x between -4 and
			// 1 and y between 4 and 23, then normalizing leaves only the direction.
			Vector3 direct = Vector3.Normalize(new Vector3(Random.Range(-x,x/2),Random.Range(x,6*x),0));
			Vector2 direction = new Vector2(direct.x,direct.y);
			fish[index].transform.position = new Vector3(Random.Range(transform.position.x,transform.position.x + 5),-4,0);
			fish[index].GetComponent<Rigidbody2D>().AddForce(direction*force);
		}
		
	}



}
