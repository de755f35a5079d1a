// Stand-in for the Unity engine's scene objects (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): objects of the loaded scene, their components and messages sent by name. Nothing is
// rendered; Application.RunFrame is the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {

	public virtual string name { get; set; }
	internal bool destroyed;

	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
	{
		GameObject source = original as GameObject ?? ((Component)original).gameObject;
		GameObject copy = source.Clone(null);
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		copy.SetActive(true);
		// The copy is always activated, where Unity's copy keeps the original's active state, so
		// an inactive prefab gives an active copy here.
		return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
	}

	public static void Destroy (Object obj)
	{
		Destroy(obj, 0f);
	}

	public static void Destroy (Object obj, float t)
	{
		// The argument is cast to GameObject, so a component throws here, where Unity destroys
		// just that component.
		Application.destroys.Add(((GameObject)obj, t));
	}

	public static T[] FindObjectsOfType<T> () where T : Object
	{
		return GameObject.scene.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).ToArray();
	}

	// As in Unity, a destroyed object equals null.
	public static bool operator == (Object a, Object b)
	{
		if (ReferenceEquals(a, b)) return true;
		if (a is null) return b.destroyed;
		return b is null && a.destroyed;
	}

	public static bool operator != (Object a, Object b)
	{
		return !(a == b);
	}

	public override bool Equals (object other)
	{
		return ReferenceEquals(this, other);
	}

	public override int GetHashCode ()
	{
		return base.GetHashCode();
	}
}

public class GameObject : Object {

	internal static List<GameObject> scene = new List<GameObject>();
	internal List<Component> components = new List<Component>();
	public Transform transform;
	public int layer;
	public string tag = "Untagged";
	bool active = true;

	public GameObject (string name)
	{
		this.name = name;
		transform = new Transform();
		transform.gameObject = this;
		components.Add(transform);
		scene.Add(this);
	}

	public GameObject gameObject { get { return this; } }
	public bool activeSelf { get { return active; } }
	public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

	public T AddComponent<T> () where T : Component
	{
		return (T)AddComponent(typeof(T));
	}

	public Component AddComponent (Type type)
	{
		Component component = (Component)Activator.CreateInstance(type);
		component.gameObject = this;
		components.Add(component);
		if (activeInHierarchy) component.Notify(true);
		return component;
	}

	public T[] GetComponents<T> ()
	{
		return components.OfType<T>().ToArray();
	}

	public T GetComponent<T> ()
	{
		return GetComponents<T>().FirstOrDefault();
	}

	public T GetComponentInChildren<T> ()
	{
		T found = GetComponent<T>();
		foreach (Transform child in transform)
			if (found == null && child.gameObject.activeInHierarchy)
				found = child.gameObject.GetComponentInChildren<T>();
		return found;
	}

	public T GetComponentInParent<T> ()
	{
		T found = GetComponent<T>();
		return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
	}

	public void SetActive (bool value)
	{
		if (active == value) return;
		active = value;
		if (transform.parent == null || transform.parent.gameObject.activeInHierarchy) Notify(value);
	}

	// Sends the message to every script of the object, enabled or not.
	public void SendMessage (string methodName, object value = null)
	{
		foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
			script.Send(methodName, value);
	}

	public static GameObject Find (string name)
	{
		return scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
	}

	public static GameObject FindGameObjectWithTag (string tag)
	{
		return scene.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
	}

	void Notify (bool on)
	{
		foreach (Component component in components.ToArray())
			component.Notify(on);
		foreach (Transform child in transform)
			if (child.gameObject.active) child.gameObject.Notify(on);
	}

	// A copy with its children and its components' field values, inactive until the caller shows it.
	internal GameObject Clone (Transform parent)
	{
		GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
		copy.active = false;
		copy.layer = layer;
		copy.tag = tag;
		copy.transform.parent = parent;
		copy.transform.localPosition = transform.localPosition;
		copy.transform.localScale = transform.localScale;
		copy.transform.rotation = transform.rotation;
		foreach (Component component in components.Skip(1))
		{
			Component clone = copy.AddComponent(component.GetType());
			// Field values are copied as they are, where Unity points references within the copied
			// hierarchy at the copy; here they still point into the original.
			for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					field.SetValue(clone, field.GetValue(component));
		}
		foreach (Transform child in transform)
			child.gameObject.Clone(copy.transform);
		if (parent != null) copy.active = active;
		return copy;
	}

	internal void DestroyNow ()
	{
		if (destroyed) return;
		bool wasActive = activeInHierarchy;
		foreach (Transform child in transform)
			child.gameObject.DestroyNow();
		foreach (Component component in components)
		{
			if (wasActive) component.Notify(false);
			component.Send("OnDestroy", null);
			component.destroyed = true;
		}
		destroyed = true;
		scene.Remove(this);
		transform.parent = null;
	}
}

public class Component : Object {

	public GameObject gameObject;
	internal bool awake, started;

	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public Transform transform { get { return gameObject.transform; } }
	public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

	public T GetComponent<T> ()
	{
		return gameObject.GetComponent<T>();
	}

	public void SendMessage (string methodName)
	{
		gameObject.SendMessage(methodName);
	}

	internal void Notify (bool on)
	{
		if (on && !awake)
		{
			awake = true;
			Send("Awake", null);
		}
		Behaviour behaviour = this as Behaviour;
		if (behaviour is not null && behaviour.enabled) Send(on ? "OnEnable" : "OnDisable", null);
	}

	// Calls the method of that name, public or not, as Unity's messages do; an exception is logged.
	internal void Send (string methodName, object value)
	{
		MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		// A missing method is skipped silently, where Unity's SendMessage by default logs an error
		// when no script receives the message.
		if (method == null) return;
		try
		{
			method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
		catch (TargetInvocationException e)
		{
			Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + GetType().Name + "." + methodName);
		}
	}
}

// Positions follow the parent's position and localScale, so x = -1 mirrors the children; no rotation.
public class Transform : Component, IEnumerable {

	public Vector3 localPosition;
	public Vector3 localScale = new Vector3(1, 1, 1);
	public Quaternion rotation = Quaternion.identity;
	Transform parentTransform;
	List<Transform> children = new List<Transform>();

	public Transform parent
	{
		get { return parentTransform; }
		set
		{
			if (parentTransform is not null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value is not null) value.children.Add(this);
		}
	}

	public Vector3 position
	{
		get { return parent == null ? localPosition : parent.position + Scaled(localPosition, parent.localScale, false); }
		set { localPosition = parent == null ? value : Scaled(value - parent.position, parent.localScale, true); }
	}

	static Vector3 Scaled (Vector3 v, Vector3 scale, bool inverse)
	{
		return inverse ? new Vector3(v.x / scale.x, v.y / scale.y, v.z / scale.z) : new Vector3(v.x * scale.x, v.y * scale.y, v.z * scale.z);
	}

	public void Translate (float x, float y, float z)
	{
		localPosition += new Vector3(x, y, z);
	}

	// angle in radians, as Unity's RotateAroundLocal takes it.
	public void RotateAroundLocal (Vector3 axis, float angle)
	{
		rotation.eulerAngles += axis * (angle * 57.29578f);
	}

	public IEnumerator GetEnumerator ()
	{
		return children.ToArray().GetEnumerator();
	}
}

public class Behaviour : Component {

	bool isEnabled = true;

	public bool enabled
	{
		get { return isEnabled; }
		set
		{
			if (isEnabled == value) return;
			isEnabled = value;
			if (gameObject.activeInHierarchy) Send(value ? "OnEnable" : "OnDisable", null);
		}
	}
}

public class MonoBehaviour : Behaviour {

	// Runs the routine up to its first yield now; the frame loop resumes it.
	public void StartCoroutine (IEnumerator routine)
	{
		Application.Resume(this, routine);
	}
}

public class WaitForSeconds {

	internal float seconds;

	public WaitForSeconds (float seconds)
	{
		this.seconds = seconds;
	}
}

}
