// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour. A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string _name = string.Empty;

		public virtual string name { get => _name; set => _name = value; }

		internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object x ? this == x : o == null && IsNull(this);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		public static void Destroy(Object obj, float t = 0f) => World.Destroy(obj, t);
		public static void DestroyObject(Object obj, float t = 0f) => World.Destroy(obj, t);
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.persistent = true;
		}

		public static Object Instantiate(Object original) => World.Instantiate(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => World.Instantiate(original, position, rotation);

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static Object[] FindObjectsOfType(Type type) => (Object[])World.ToArray(World.SceneObjects().Where(type.IsInstanceOfType), type);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent, template;
		bool _active = true;

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name) : this(name, World.loadingTemplate) { }
		internal GameObject(string name, bool template)
		{
			this.name = name;
			this.template = template;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			if (!template) World.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => _active;
		public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool InScene => !template && !destroyed;

		public void SetActive(bool value)
		{
			if (value == _active) return;
			bool was = activeInHierarchy;
			_active = value;
			if (!InScene || was == activeInHierarchy) return;
			var comps = transform.Subtree().SelectMany(t => t.gameObject.components).ToList();
			foreach (var c in comps)
				if (value) World.Wake(c);
				else if (c is Behaviour b && b.enabled) World.Call(c, "OnDisable");
		}

		/// <summary>
		/// A tag that was never defined simply gives false here, while Unity reports an error for
		/// it.
		/// </summary>
		public bool CompareTag(string t) => tag == t;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = World.Construct(type);
			c.go = this;
			components.Add(c);
			c.OnAttached();
			if (InScene && activeInHierarchy) World.Wake(c);
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public T[] GetComponents<T>() where T : Component => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() where T : Component =>
			transform.Subtree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!InScene || !activeInHierarchy) return;
			bool received = false;
			foreach (var c in components.ToList())
				received |= World.Call(c, methodName, value, value != null);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			return World.objects.FirstOrDefault(g => g.InScene && g.activeInHierarchy && Matches(g.transform, parts, parts.Length - 1));
		}

		static bool Matches(Transform t, string[] parts, int i)
		{
			if (t == null || t.name != parts[i]) return false;
			return i == 0 || Matches(t.parent, parts, i - 1);
		}

		/// <summary>
		/// Any string is taken as a tag here, and one that no object carries gives an empty array,
		/// while Unity throws for a tag not defined in its tag manager.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			World.objects.Where(g => g.InScene && g.activeInHierarchy && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;

		/// <summary>Called once the component sits on its object, before any message.</summary>
		internal virtual void OnAttached() { }

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public bool CompareTag(string t) => go.tag == t;

		public Rigidbody rigidbody => go.rigidbody;
		public Collider collider => go.collider;
		public Renderer renderer => go.renderer;
		public AudioSource audio => go.audio;

		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>();

		public void SendMessage(string methodName) => go.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (awoken && go.InScene && go.activeInHierarchy) World.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine);
		public void StopAllCoroutines() => World.coroutines.ForEach(c => c.done |= c.owner == this);
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 lpos, lscale = Vector3.one;
		Quaternion lrot = Quaternion.identity;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => lpos; set => lpos = value; }
		public Quaternion localRotation { get => lrot; set => lrot = value; }
		public Vector3 localScale { get => lscale; set => lscale = value; }
		public Vector3 lossyScale => _parent == null ? lscale : Vector3.Scale(_parent.lossyScale, lscale);

		public Vector3 position
		{
			get => _parent == null ? lpos : _parent.TransformPoint(lpos);
			set => lpos = _parent == null ? value : _parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => _parent == null ? lrot : _parent.rotation * lrot;
			set => lrot = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}

		public Vector3 localEulerAngles { get => lrot.eulerAngles; set => lrot = Quaternion.Euler(value); }

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 d = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
		}
		internal static float Div(float a, float b) => Math.Abs(b) < 1e-9f ? 0 : a / b;

		public Transform parent
		{
			get => _parent;
			set
			{
				if (value == _parent) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				lscale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
		}

		/// <summary>Puts a child under this transform keeping its local pose (cloning, prefabs).</summary>
		internal void Adopt(Transform child)
		{
			child._parent = this;
			children.Add(child);
		}

		internal void Detach()
		{
			_parent?.children.Remove(this);
			_parent = null;
		}

		public Transform root => _parent == null ? this : _parent.root;
		public int childCount => children.Count(c => !c.destroyed);

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.FirstOrDefault(c => !c.destroyed && c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) => Find(name);

		/// <summary>
		/// Walks a copy of the children taken at the call, so reparenting inside the loop skips
		/// none here, unlike Unity, whose enumerator reads the live child list by index as it goes.
		/// </summary>
		public IEnumerator GetEnumerator() => children.Where(c => !c.destroyed).ToList().GetEnumerator();

		internal IEnumerable<Transform> Subtree() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Subtree()));

		/// <summary>Unity 4's obsolete form: turns about the axis through the own position, angle in radians.</summary>
		public void RotateAround(Vector3 axis, float angle) => rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
	}
}
