/*
 * Menu button whose inspector-set State decides what OnClick does: Play loads scene 1, Back loads
 * scene 0 and Quit exits the application; a ready flag is set and cleared by the interstitial
 * callbacks.
 */
using UnityEngine;

public class Button : MonoBehaviour {

	public enum State
	{
		Play,
		Back,
		Quit,
		Pause
	}
	public State state;
	
	bool IsInterstisialsAdReady;
	// Use this for initialization
	void Start () 
	{
		if(state == State.Play)
		{
			// Only a Play button starts with the flag cleared here.
			IsInterstisialsAdReady = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnClick()
	{
		if(state == State.Play)
		{
			Application.LoadLevel(1);
		}if (state == State.Back) {
						Application.LoadLevel(0);
				}
		if (state == State.Quit) {
			Application.Quit();
		}
	}
	
	void OnInterstisialsLoaded()
	{	
		IsInterstisialsAdReady = true;
	}
	
	void OnInterstisialsOpen()
	{
		IsInterstisialsAdReady = false;
	}
}
