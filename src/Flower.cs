/*
 * Flower that alternates between idle and firing: a fixed 0.02 is added each frame to whichever
 * phase timer is active, and when it exceeds timeShot (2) the sprite and laser object switch.
 */
using UnityEngine;

public class Flower : MonoBehaviour 
{
	public Sprite flower;
	public Sprite powerFlower;
	public GameObject laser;

	private float timeShot = 2;
	private float timeFlower;
	private float timeLaser;
	private float deltaTime = 0.02f;

	private SpriteRenderer sr;
	private	bool isLaser;

	// Use this for initialization
	void Start () 
	{
		sr = gameObject.GetComponent< SpriteRenderer >();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isLaser == false)
		{
			// The step is per frame, not per second, so each phase lasts about 100 frames.
			timeFlower += deltaTime;
		}else
		{
			timeLaser += deltaTime;
		}

		if(timeFlower > timeShot)
		{
			isLaser = true;            
			sr.sprite = powerFlower;
			timeFlower = 0;
			laser.SetActive(true); 
		}

		if(timeLaser > timeShot)
		{
			isLaser = false; 
			sr.sprite = flower;
			timeLaser = 0;
			laser.SetActive(false);
		}	
	}
}
