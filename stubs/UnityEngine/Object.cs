// Stands in for the Unity engine (its old 4.x scripting API): objects, components and the scene hierarchy, in their
// plainest working form and with only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class Object {
	public string name;
	internal bool destroyed;

	// A destroyed or missing object is false, and equals null, as in the engine.
	public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
	public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!a && !b); }
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public override bool Equals(object o) { return this == o as Object; }
	public override int GetHashCode() { return base.GetHashCode(); }
	public override string ToString() { return name; }

	public static Object Instantiate(Object original) {
		GameObject source = original as GameObject ?? ((Component)original).gameObject;
		GameObject copy = source.Clone(null);
		copy.name = source.name + "(Clone)";
		Engine.Wake(copy);
		return original is GameObject ? copy : copy.GetComponent(original.GetType());
	}

	/// <summary>
	/// Destroy acts at once here: the object is flagged and unlinked before the call returns,
	/// whereas Unity defers destruction to the end of the current frame.
	/// </summary>
	public static void Destroy(Object o) {
		if (!o) return;
		GameObject go = o as GameObject;
		if (ReferenceEquals(go, null)) {
			Component c = (Component)o;
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			return;
		}
		if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
		foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) {
			t.gameObject.destroyed = true;
			foreach (Component c in t.gameObject.components) c.destroyed = true;
			Engine.objects.Remove(t.gameObject);
		}
	}

	public static Object[] FindObjectsOfType(Type type) {
		List<Object> found = new List<Object>();
		foreach (GameObject go in Engine.objects) {
			if (!go.activeInHierarchy) continue;
			if (type.IsInstanceOfType(go)) found.Add(go);
			foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
		}
		Object[] result = (Object[])Array.CreateInstance(type, found.Count);
		found.CopyTo(result);
		return result;
	}

	public static Object FindObjectOfType(Type type) {
		Object[] found = FindObjectsOfType(type);
		return found.Length > 0 ? found[0] : null;
	}
}

public sealed class GameObject : Object {
	internal List<Component> components = new List<Component>();
	public string tag = "Untagged";
	public Transform transform;
	bool active = true;

	public GameObject() : this("New Game Object") { }
	public GameObject(string name) {
		this.name = name;
		transform = (Transform)Attach(new Transform());
		Engine.objects.Add(this);
	}

	Component Attach(Component c) {
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	public Component AddComponent(Type type) {
		Component c = Attach((Component)Activator.CreateInstance(type));
		Engine.Wake(this);
		return c;
	}

	public bool activeInHierarchy { get { return active && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
	public void SetActive(bool value) {
		active = value;
		Engine.Wake(this);
	}

	public Component GetComponent(Type type) {
		foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
		return null;
	}
	public Component GetComponent(string type) {
		foreach (Component c in components) if (c.GetType().Name == type) return c;
		return null;
	}
	public T[] GetComponents<T>() where T : Component {
		return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
	}
	public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component {
		List<T> found = new List<T>();
		if (includeInactive || activeInHierarchy) {
			found.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
		}
		return found.ToArray();
	}

	public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
	public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
	public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
	public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }

	/// <summary>Calls the named method, private ones included, on every script of this object.</summary>
	public void SendMessage(string method, object value = null) {
		foreach (Component c in components.ToArray()) if (c is MonoBehaviour) Engine.Send(c, method, value);
	}

	/// <summary>Finds an active object by name, or by a path of names ("a/b/c") through the hierarchy.</summary>
	public static GameObject Find(string path) {
		foreach (GameObject go in Engine.objects)
			if (go.activeInHierarchy && (go.Path == path || go.Path.EndsWith("/" + path))) return go;
		return null;
	}
	/// <summary>
	/// A tag that no object carries gives null here, as in Unity, but so does a tag that is not
	/// defined at all, where Unity throws.
	/// </summary>
	public static GameObject FindWithTag(string tag) {
		foreach (GameObject go in Engine.objects) if (go.activeInHierarchy && go.tag == tag) return go;
		return null;
	}
	internal string Path { get { return transform.parent ? transform.parent.gameObject.Path + "/" + name : name; } }

	internal GameObject Clone(Transform parent) {
		GameObject copy = new GameObject(name);
		copy.tag = tag;
		copy.active = active;
		copy.components.Clear();
		foreach (Component c in components) copy.Attach(c.Copy());
		copy.transform = (Transform)copy.GetComponent(typeof(Transform));
		copy.transform.parent = parent;
		foreach (Transform child in transform.children.ToArray()) child.gameObject.Clone(copy.transform);
		return copy;
	}
}

public class Component : Object {
	public GameObject gameObject;
	internal bool awoken, started;

	public Transform transform { get { return gameObject.transform; } }
	public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	public Component GetComponent(string type) { return gameObject.GetComponent(type); }
	public AudioSource audio { get { return gameObject.audio; } }
	public Animation animation { get { return gameObject.animation; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public GUIText guiText { get { return gameObject.guiText; } }
	public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }
	public override string ToString() { return gameObject.name + " (" + GetType().Name + ")"; }

	internal virtual Component Copy() {
		Component c = (Component)MemberwiseClone();
		c.awoken = c.started = false;
		return c;
	}
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
}

public class Transform : Component {
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = new Vector3(1, 1, 1);
	internal List<Transform> children = new List<Transform>();
	Transform parentTransform;

	/// <summary>
	/// Setting parent keeps localPosition and localRotation, so the world pose moves with the new
	/// parent, unlike Unity, whose parent setter keeps the world pose.
	/// </summary>
	public Transform parent {
		get { return parentTransform; }
		set {
			if (parentTransform) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value) value.children.Add(this);
		}
	}
	public Vector3 position {
		// World position and rotation ignore every localScale, unlike Unity, where a parent's
		// scale also scales its children's offsets.
		get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
		set { localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value; }
	}
	public Quaternion rotation {
		get { return parent ? parent.rotation * localRotation : localRotation; }
		set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
	}
	public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle, axis) * rotation; }
	public Transform GetChild(int index) { return children[index]; }
	public int childCount { get { return children.Count; } }

	internal override Component Copy() {
		Transform t = (Transform)base.Copy();
		t.children = new List<Transform>();
		t.parentTransform = null;
		return t;
	}
}

/// <summary>
/// The attribute keeps nothing and AddComponent never reads it, so no required component is added,
/// unlike Unity, which adds it.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class RequireComponent : Attribute {
	public RequireComponent(Type type) { }
}
}
