/*
 * Level tile: hides lockObj's children when PlayerPrefs has a nonzero value keyed by id (never for
 * id 1), and OnClick loads scene id + 1.
 */
using UnityEngine;

public class SelectLevel : MonoBehaviour {

	public int id;
	public GameObject lockObj;

	// Use this for initialization
	void Start () {
		if (id != 1 && PlayerPrefs.GetInt("" + id ) != 0) 
		{
			foreach(Transform trans in lockObj.transform)
			trans.gameObject.SetActive(false);
				}

	}

	void Update () 
	{

	}

	void OnClick()
	{
		Application.LoadLevel (id + 1);
		
	}
}
