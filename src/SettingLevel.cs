/*
 * Level button that, in Start, registers its own click listener, shows id on its child Text, and
 * becomes interactable when PlayerPrefs holds a nonzero value under key id, except for id 1. A
 * click loads scene id + 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SettingLevel : MonoBehaviour 
{

	public int id;

	// Use this for initialization
	void Start () 
	{
		AddClick ();
		gameObject.GetComponentInChildren<Text> ().text = id + "";
		if (id != 1 && PlayerPrefs.GetInt("" + id ) != 0) 
		{
			gameObject.GetComponent<UnityEngine.UI.Button> ().interactable = true;
				
				}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void myOnMouseDown() 
	{
			Application.LoadLevel(id + 1);
			Debug.Log ("Click lvl: ");
	}

	public void AddClick()
	{	
		// The lambda forwards the UI Button's onClick event to myOnMouseDown.
		gameObject.GetComponent <UnityEngine.UI.Button> ().onClick.AddListener (() => 
		                                                         {  myOnMouseDown(); });
	}

	
}
