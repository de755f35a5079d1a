// Stand-in for the Unity engine's built-in components and assets (2D body, colliders, renderers,
// animator, audio) and its UI Button and Text: they keep their values; nothing is simulated or drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine {

public class Rigidbody2D : Component {

	public Vector2 velocity;
	public float gravityScale = 1;

	// No simulation: a force changes the velocity as one 0.02 s step on a mass of 1 would.
	public void AddForce (Vector2 force)
	{
		velocity += force * 0.02f;
	}
}

public class Collider2D : Behaviour { }

public class BoxCollider2D : Collider2D {

	public Vector2 size = new Vector2(1, 1);
}

public class CircleCollider2D : Collider2D { }

public class Collider : Behaviour { }

public class BoxCollider : Collider { }

public class CharacterController : Collider { }

public class Renderer : Component {

	public Material material = new Material();
}

public class SpriteRenderer : Renderer {

	public Sprite sprite;
}

public class Material : Object {

	public Vector2 mainTextureOffset;

	public void SetTextureOffset (string propertyName, Vector2 offset)
	{
		if (propertyName == "_MainTex") mainTextureOffset = offset;
	}

	public override string ToString ()
	{
		return "offset " + mainTextureOffset;
	}
}

public class Sprite : Object { }

public class AudioClip : Object { }

// Keeps the state that was played, where the host can read it.
public class Animator : Behaviour {

	public string state;

	public void Play (string stateName)
	{
		state = stateName;
	}
}

// The console stands in for the speaker.
public class AudioSource : Behaviour {

	public AudioClip clip;

	public void Play ()
	{
		if (clip != null) Debug.Log("Sound: " + clip.name);
	}
}

}

namespace UnityEngine.Events {

public delegate void UnityAction ();

public class UnityEvent {

	List<UnityAction> listeners = new List<UnityAction>();

	public void AddListener (UnityAction call)
	{
		listeners.Add(call);
	}

	public void Invoke ()
	{
		foreach (UnityAction call in listeners.ToArray())
			call();
	}
}

}

namespace UnityEngine.UI {

public class Button : Behaviour {

	public bool interactable = true;
	public UnityEvent onClick = new UnityEvent();
}

public class Text : Behaviour {

	public string text;
}

}
