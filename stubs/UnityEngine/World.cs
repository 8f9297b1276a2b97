// Stand-in for the Unity engine's player loop: it keeps the scene's objects, sends the scripts
// their messages in Unity's order, runs coroutines, destroys objects at the end of the frame,
// loads levels and copies objects for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int startFrame;
		internal bool done;
	}

	internal static class World
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool loadingTemplate;
		internal static string pendingLevel;
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		static World() => Host.Defaults();

		/// <summary>True while a component's constructor and field initializers run.</summary>
		internal static bool constructing;
		internal static Component Construct(Type type)
		{
			constructing = true;
			try { return (Component)Activator.CreateInstance(type, true); }
			finally { constructing = false; }
		}

		internal static Array ToArray(IEnumerable<object> items, Type type)
		{
			var list = items.ToList();
			Array a = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
			return a;
		}

		internal static IEnumerable<Object> SceneObjects() =>
			objects.Where(g => g.InScene && g.activeInHierarchy).ToList()
				.SelectMany(g => new Object[] { g }.Concat(g.components.Where(c => !c.destroyed)));

		static MethodInfo[] Methods(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
			return methods[(type, name)] = list.ToArray();
		}

		/// <summary>Calls a message on one component; an exception is logged and the frame goes on.</summary>
		internal static bool Call(Component c, string name, object arg = null, bool hasArg = false)
		{
			if (c.destroyed || !(c is MonoBehaviour)) return false;
			var all = Methods(c.GetType(), name);
			MethodInfo m = null;
			if (hasArg)
				m = all.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType == arg.GetType())
					?? all.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg));
			m ??= all.FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m == null) return false;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException);
			}
			return true;
		}

		/// <summary>Awake and OnEnable for a component that becomes live in the scene.</summary>
		internal static void Wake(Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && !c.destroyed) Call(c, "OnEnable");
		}

		static List<MonoBehaviour> Live() => objects.Where(g => g.InScene && g.activeInHierarchy).ToList()
			.SelectMany(g => g.components.OfType<MonoBehaviour>().Where(b => b.enabled && b.awoken && !b.destroyed)).ToList();

		internal static void Broadcast(string message, object arg = null)
		{
			foreach (var b in Live()) Call(b, message, arg, arg != null);
		}

		internal static void Frame(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			foreach (var b in Live().Where(x => !x.started && !DueNow(x)))
			{
				b.started = true;
				Call(b, "Start");
			}
			// FixedUpdate runs at most once per frame here, and Time.deltaTime stays at the
			// frame's value during it, whereas Unity runs FixedUpdate zero or more times per frame
			// at a fixed timestep and reports fixedDeltaTime inside it.
			if (Time.deltaTime > 0) Phase("FixedUpdate");
			Phase("Update");
			foreach (var co in coroutines.ToList())
			{
				if (co.done || co.startFrame == Time.frameCount) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
				if (Time.time < co.resumeAt) continue;
				Step(co);
			}
			coroutines.RemoveAll(c => c.done);
			Phase("LateUpdate");
			GUI.BeginFrame();
			Phase("OnGUI");
			EndOfFrame();
			Input.EndFrame();
			GUI.EndFrame();
		}

		/// <summary>A destroy asked for now, of the behaviour, its object or a parent, comes before its Start.</summary>
		static bool DueNow(MonoBehaviour b) => destroys.Any(d => Due(d) &&
			(ReferenceEquals(d.obj, b) || d.obj is GameObject g && g.transform.Subtree().Contains(b.transform)));

		static void Phase(string message)
		{
			foreach (var b in Live().Where(x => x.started)) Call(b, message);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine, startFrame = Time.frameCount };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			try
			{
				// Only WaitForSeconds delays a resume, so any other yielded value, including
				// another Coroutine, resumes on the next frame, whereas Unity waits for a yielded
				// Coroutine to finish and resumes WaitForFixedUpdate and WaitForEndOfFrame at
				// their own points.
				if (!co.routine.MoveNext()) co.done = true;
				else co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			}
			catch (Exception ex) { Debug.LogException(ex); co.done = true; }
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!Object.IsNull(obj)) destroys.Add((obj, Time.time + t));
		}

		static bool Due((Object obj, float due) d) => d.due <= Time.time + 1e-5f;

		internal static void EndOfFrame()
		{
			while (true)
			{
				var due = destroys.Where(Due).ToList();
				if (due.Count == 0) break;
				destroys.RemoveAll(due.Contains);
				foreach (var d in due) DestroyNow(d.obj);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				foreach (var g in objects.Where(g => g.InScene && g.transform.parent == null && !g.persistent).ToList()) DestroyNow(g);
				Application.SetLevel(level);
				Host.LevelLoaded?.Invoke(level);
				foreach (var b in Live().Where(b => b.go.transform.root.gameObject.persistent)) Call(b, "OnLevelWasLoaded");
			}
			objects.RemoveAll(g => g.destroyed);
		}

		/// <summary>
		/// A Transform passed here is left as it is with no message, whereas Unity refuses to
		/// destroy a Transform and logs an error.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject g)
			{
				bool live = g.InScene && g.activeInHierarchy;
				var tree = g.transform.Subtree().Select(t => t.gameObject).ToList();
				foreach (var c in tree.SelectMany(o => o.components).ToList()) Finish(c, live);
				foreach (var o in tree) o.destroyed = true;
				g.transform.Detach();
			}
			else if (obj is Component c && !(c is Transform))
			{
				Finish(c, c.go.InScene && c.go.activeInHierarchy);
				c.go.components.Remove(c);
			}
			else if (!(obj is Component)) obj.destroyed = true;
		}

		static void Finish(Component c, bool live)
		{
			if (c.destroyed) return;
			if (live && c.awoken)
			{
				if (c is Behaviour b && b.enabled) Call(c, "OnDisable");
				Call(c, "OnDestroy");
			}
			c.destroyed = true;
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			var tree = copy.transform.Subtree().Select(t => t.gameObject).ToList();
			objects.AddRange(tree);
			foreach (var g in tree)
				if (g.activeInHierarchy)
					foreach (var c in g.components.ToList()) Wake(c);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, true) { tag = source.tag, layer = source.layer };
			if (!source.activeSelf) copy.SetActive(false);
			map[source] = copy;
			foreach (var c in source.components.Where(c => !c.destroyed))
			{
				if (c is Transform t)
				{
					copy.transform.localPosition = t.localPosition;
					copy.transform.localRotation = t.localRotation;
					copy.transform.localScale = t.localScale;
					map[c] = copy.transform;
					continue;
				}
				var n = World.Construct(c.GetType());
				n.go = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (var child in source.transform.children.Where(c => !c.destroyed).ToList())
				copy.transform.Adopt(CloneTree(child.gameObject, map).transform);
			copy.template = false;
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engine = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					// Private fields of script types are never copied here, even when marked
					// SerializeField, whereas Unity's Instantiate copies serialized private
					// fields.
					if (!engine && !f.IsPublic) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case Array a:
					Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
					return na;
				case IList l when v.GetType().IsGenericType:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (var x in l) nl.Add(CopyValue(x, map));
					return nl;
				// Any other reference, such as an instance of a Serializable class, is shared
				// between the original and the copy, whereas Unity gives the copy its own
				// instance.
				default: return v;
			}
		}
	}
}
