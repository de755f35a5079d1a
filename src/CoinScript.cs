/*
 * Spawned coin that rises 0.1 units each frame, then after coinTime (0.2 s) adds one to
 * PlayerController.score, spawns a particle and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class CoinScript : MonoBehaviour {

	public GameObject coinParticle;
	private float coinTime = 0.2f;

	// Use this for initialization
	void Start () {
		StartCoroutine (KillCoin ());
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (0f, 0.1f, 0f);
	}

	IEnumerator KillCoin()
	{
		yield return new WaitForSeconds (coinTime);		
		AddCoin();
		Instantiate (coinParticle, transform.position, transform.rotation);
		Destroy (gameObject);
	}
	void AddCoin()
	{
		PlayerController.score++;
	}
}
