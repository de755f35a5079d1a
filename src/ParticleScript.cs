using UnityEngine;

public class ParticleScript : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Effect objects remove themselves half a second after spawning, so pickup particles do
		// not pile up.
		Destroy (gameObject,0.5f);
	}
}
