/*
 * In-game button whose State picks the OnClick action: Menu loads scene 1, Replay reloads the
 * current scene, Next loads the next build index, and Pause toggles isPause on the object named
 * teemo.
 */
using UnityEngine;

public class ButtonInGame : MonoBehaviour {
	
	public enum State
	{	
		Pause,
		Next,
		Menu,
		Replay		
	}
	public State state;	
	// Use this for initialization
	void Start () 
	{
				
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	void OnClick()
	{
		if(state == State.Menu)
		{
			Application.LoadLevel(1);
		}else if(state == State.Replay)
		{
			Application.LoadLevel(Application.loadedLevel);
		}else if(state == State.Next)
		{
			// Requires a scene at loadedLevel + 1 in the build list.
			Application.LoadLevel(Application.loadedLevel + 1);
		}else if(state == State.Pause)
		{
			PlayerController pc = GameObject.Find("teemo").GetComponent<PlayerController>();
			pc.isPause = !pc.isPause;
		}
	}
} 
