// Stand-in for the Unity engine (not rebuilt): objects, game objects, components and the transform tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName = "";
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		/// <summary>
		/// Uses the runtime's identity hash code, which two live objects may share, unlike Unity,
		/// whose instance IDs are unique among loaded objects.
		/// </summary>
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		// Unity's null rule: a destroyed object compares equal to null and tests false.
		static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Gone(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && Gone(this); }
		public override int GetHashCode() { return GetInstanceID(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (obj) Engine.Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Marks the root of the object's tree, so a call on a child keeps the whole tree;
			// Unity applies DontDestroyOnLoad only to root objects and warns otherwise.
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}
		public static Object FindObjectOfType(Type type) {
			foreach (GameObject go in Engine.objects) if (go.active) { Component c = go.GetComponent(type); if (c) return c; }
			return null;
		}
		public static Object Instantiate(Object original) {
			if (original is Component c) return Engine.Clone(c.gameObject, c);
			// Anything that is neither a Component nor a GameObject fails this cast with an
			// InvalidCastException, unlike Unity, which can also instantiate other objects such as
			// materials.
			return Engine.Clone((GameObject)original, null);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object copy = Instantiate(original);
			Transform t = copy is GameObject g ? g.transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, keepOnLoad, isPrefab;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			Add(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		// Unity 3's active: reads as active in the hierarchy, writes this object's own flag.
		public bool active {
			get { return activeSelf && !destroyed && !isPrefab && (transform.parent == null || transform.parent.gameObject.active); }
			set {
				bool was = active;
				activeSelf = value;
				// No OnEnable or OnDisable is sent here or anywhere else in this stub, unlike
				// Unity, which sends them when an object or behaviour turns on or off.
				if (!was && active) Engine.Awaken(this);
			}
		}

		internal Component Add(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public Component AddComponent(Type type) {
			Component c = Add((Component)Activator.CreateInstance(type));
			if (active) Engine.Awaken(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) {
			foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public T[] GetComponentsInChildren<T>() where T : Component { return Array.ConvertAll(GetComponentsInChildren(typeof(T)), c => (T)c); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) {
			List<Component> found = new List<Component>();
			Collect(transform, type, includeInactive, found);
			return found.ToArray();
		}
		static void Collect(Transform t, Type type, bool includeInactive, List<Component> found) {
			if (!includeInactive && !t.gameObject.activeSelf) return;
			foreach (Component c in t.gameObject.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform child in t.children) Collect(child, type, includeInactive, found);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) {
			// A message that no component handles is silently ignored, unlike Unity, whose default
			// SendMessage logs an error when there is no receiver.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.Call(c, methodName, value == null ? new object[0] : new[] { value });
		}

		public static GameObject Find(string name) {
			if (name.Contains("/")) {
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject go in Engine.objects)
					if (go.active && go.name == parts[0] && go.transform.parent == null) {
						Transform t = go.transform.Find(parts[1]);
						if (t && t.gameObject.active) return t.gameObject;
					}
				return null;
			}
			foreach (GameObject go in Engine.objects) if (go.active && go.name == name) return go;
			return null;
		}
		/// <summary>
		/// A tag that was never defined just finds nothing here and in FindGameObjectsWithTag,
		/// unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject FindWithTag(string tag) {
			foreach (GameObject go in Engine.objects) if (go.active && go.tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.FindAll(go => go.active && go.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return gameObject.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public Animation animation { get { return gameObject.animation; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public Light light { get { return gameObject.light; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
		// Called on a fresh copy made by Instantiate, after its fields were copied.
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field, so changing it sends no OnEnable or OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class Coroutine : YieldInstruction {
		internal bool done;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started, awoken;
		internal readonly List<Engine.Routine> routines = new List<Engine.Routine>();
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public static void print(object message) { Debug.Log(message); }
		internal override void Cloned() { started = awoken = false; routines.Clear(); }
	}

	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				// World position and rotation are kept across the reparent, but localScale is left
				// unchanged, unlike Unity, which also adjusts the local scale to keep the world
				// scale.
				Vector3 p = position; Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p; rotation = r;
			}
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public void LookAt(Vector3 target) {
			if (target != position) rotation = Quaternion.LookRotation(target - position);
		}
		public void LookAt(Transform target) { LookAt(target.position); }
		public void Translate(Vector3 d) { position += TransformDirection(d); }
		public Matrix4x4 localToWorldMatrix { get { return new Matrix4x4 { position = position, rotation = rotation, scale = lossyScale }; } }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				Transform next = null;
				foreach (Transform child in t.children) if (child.name == part) { next = child; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public bool IsChildOf(Transform other) { for (Transform t = this; t != null; t = t.parentTransform) if (t == other) return true; return false; }
	}
}
