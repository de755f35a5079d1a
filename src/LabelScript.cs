/*
 * Label that shows either PlayerController.score or PlayerController.time, chosen by state, and
 * refreshes it every frame.
 */
using UnityEngine;

public class LabelScript : MonoBehaviour {	

	public enum State
	{
		Coin,
		Clock,
	}
	public State state;
		
	private UILabel lb;

	// Use this for initialization
	void Start () 
	{
		lb = gameObject.GetComponent< UILabel >();
		if(state == State.Coin)
		{
			lb.text = PlayerController.score.ToString();
		}else if(state == State.Clock)
		{
			lb.text = ((int)PlayerController.time).ToString();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{		
		if(state == State.Coin)
		{
			lb.text = PlayerController.score.ToString();
		}else {
			// The int cast drops the fraction, so 12.9 displays as 12.
			lb.text = ((int)PlayerController.time).ToString(); 
		}
			
	}	
}
