// Stand-in for the Unity engine's player loop (not the engine's code): the scene's objects, the frame with
// its fixed steps, the script calls found by name, coroutines, deferred destruction and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<Object, double> destroys = new Dictionary<Object, double>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static int frame;
		internal static bool levelLoaded;
		static double fixedLeft, fixedTime, frameTime;

		internal static List<GameObject> Live() => objects.FindAll(g => g.inScene && g.activeInHierarchy);

		internal static void Clear()
		{
			objects.Clear();
			destroys.Clear();
			routines.Clear();
			frame = 0;
			levelLoaded = false;
			fixedLeft = fixedTime = frameTime = 0;
		}

		/// <summary>Script methods by name, any visibility, on the class or its bases; the most derived first.</summary>
		static MethodInfo[] Methods(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo[] found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1)
							list.Add(m);
				methods[(type, name)] = found = list.ToArray();
			}
			return found;
		}

		/// <summary>Calls the named method if the component has one; with a value, a method taking one is preferred.</summary>
		internal static bool Call(Component c, string name, object value, out object result)
		{
			result = null;
			if (!(c is MonoBehaviour))
				return false;
			MethodInfo[] found = Methods(c.GetType(), name);
			if (found.Length == 0)
				return false;
			MethodInfo m = Array.Find(found, f => f.GetParameters().Length == (value == null ? 0 : 1)) ?? found[0];
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			result = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}

		internal static void Send(GameObject g, string name, object value, SendMessageOptions options)
		{
			if (!g.activeInHierarchy)
				return;
			bool received = false;
			foreach (Component c in g.components.ToArray())
				received |= Call(c, name, value, out _);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + name + " has no receiver on " + g.name);
		}

		internal static void Awake(MonoBehaviour m)
		{
			m.awakeDone = true;
			Call(m, "Awake", null, out _);
		}

		internal static void AwakeTree(GameObject g)
		{
			if (!g.activeInHierarchy || !g.inScene)
				return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour m && !m.awakeDone)
					Awake(m);
			foreach (Transform child in g.transform)
				AwakeTree(child.gameObject);
		}

		static List<MonoBehaviour> Running()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in Live())
				foreach (Component c in g.components)
					if (c is MonoBehaviour m && m.enabled && m.awakeDone)
						list.Add(m);
			return list;
		}

		/// <summary>Start runs once before a script's first Update or FixedUpdate; an IEnumerator Start runs as a coroutine.</summary>
		static void StartNew()
		{
			foreach (MonoBehaviour m in Running())
			{
				if (m.startDone || !m.gameObject.activeInHierarchy)
					continue;
				m.startDone = true;
				if (Call(m, "Start", null, out object r) && r is IEnumerator routine && routine.MoveNext())
					routines.Add((m, routine, frame));
			}
		}

		static void CallAll(string name)
		{
			foreach (MonoBehaviour m in Running())
				if (m.startDone && !m.destroyed && m.enabled && m.gameObject.activeInHierarchy)
					Call(m, name, null, out _);
		}

		/// <summary>One frame: input, the fixed steps that its scaled time holds, Update, coroutines, then destruction.</summary>
		internal static void Frame(float seconds)
		{
			frame++;
			Time.realtimeSinceStartup += seconds;
			Input.NextFrame();
			double scaled = seconds * Time.timeScale;
			fixedLeft += scaled;
			// The number of fixed steps in one frame has no cap here, while Unity limits them
			// through its maximum allowed timestep.
			while (fixedLeft >= Time.fixedDeltaTime - 1e-6)
			{
				fixedLeft -= Time.fixedDeltaTime;
				fixedTime += Time.fixedDeltaTime;
				Time.time = (float)fixedTime;
				Time.deltaTime = Time.fixedDeltaTime;
				StartNew();
				CallAll("FixedUpdate");
				Physics.Step();
			}
			frameTime += scaled;
			Time.time = (float)frameTime;
			Time.deltaTime = (float)scaled;
			StartNew();
			CallAll("Update");
			// A routine's yielded value is never read, so each yield resumes on the next frame,
			// whereas Unity waits out yield instructions such as WaitForSeconds.
			foreach (var r in routines.ToArray())
				if (r.frame < frame)
				{
					routines.Remove(r);
					if (r.owner && r.owner.gameObject.activeInHierarchy && r.routine.MoveNext())
						routines.Add((r.owner, r.routine, frame));
				}
			foreach (var d in new List<KeyValuePair<Object, double>>(destroys))
				if (d.Value <= frameTime + 1e-6)
				{
					destroys.Remove(d.Key);
					DestroyNow(d.Key);
				}
			if (levelLoaded)
			{
				levelLoaded = false;
				// Each object gets 0 as the level index here, where Unity passes the index of the
				// level that was loaded.
				foreach (GameObject g in Live())
					Send(g, "OnLevelWasLoaded", 0, SendMessageOptions.DontRequireReceiver);
			}
		}

		internal static void Destroy(Object obj, float delay)
		{
			double when = Time.time + delay;
			if (!destroys.TryGetValue(obj, out double earlier) || when < earlier)
				destroys[obj] = when;
		}

		static void DestroyNow(Object obj)
		{
			if (!obj)
				return;
			// A component destroyed on its own gets no OnDestroy call here, whereas Unity calls
			// OnDestroy on a destroyed MonoBehaviour that has been awake.
			if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			var g = (GameObject)obj;
			foreach (Transform child in g.transform)
				DestroyNow(child.gameObject);
			foreach (Component part in g.components.ToArray())
				if (part is MonoBehaviour m && m.awakeDone)
					Call(m, "OnDestroy", null, out _);
			foreach (Component part in g.components)
				part.destroyed = true;
			g.destroyed = true;
			g.transform.parent?.children.Remove(g.transform);
			objects.Remove(g);
		}

		/// <summary>
		/// Copies the object with its children and components; public fields are copied, lists and arrays
		/// afresh, and references inside the copied hierarchy point at their copies.
		/// </summary>
		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
		{
			var copies = new Dictionary<Object, Object>();
			GameObject root = Copy(original, null, copies);
			root.name = original.name + "(Clone)";
			// Only public fields are copied here, while Unity's Instantiate also copies private
			// fields marked SerializeField.
			foreach (var pair in copies)
				if (pair.Key is Component from && !(from is Transform))
					foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						f.SetValue(pair.Value, CopyValue(f.GetValue(from), copies));
			if (position.HasValue)
			{
				root.transform.position = position.Value;
				root.transform.rotation = rotation.Value;
			}
			AwakeTree(root);
			return root;
		}

		static GameObject Copy(GameObject from, Transform parent, Dictionary<Object, Object> copies)
		{
			var g = new GameObject(from.name) { tag = from.tag, layer = from.layer };
			g.SetActive(from.activeSelf);
			g.transform.Attach(parent);
			g.transform.localPosition = from.transform.localPosition;
			g.transform.localRotation = from.transform.localRotation;
			g.transform.localScale = from.transform.localScale;
			copies[from] = g;
			copies[from.transform] = g.transform;
			foreach (Component c in from.components)
				if (!(c is Transform))
				{
					var copy = (Component)Activator.CreateInstance(c.GetType());
					copy.gameObject = g;
					g.components.Add(copy);
					copies[c] = copy;
				}
			foreach (Transform child in from.transform)
				Copy(child.gameObject, g.transform, copies);
			return g;
		}

		static object CopyValue(object value, Dictionary<Object, Object> copies)
		{
			if (value is Object o && copies.TryGetValue(o, out Object copy))
				return copy;
			if (value is Material m)
				return new Material { color = m.color, renderQueue = m.renderQueue };
			if (value is Array a)
			{
				var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					array.SetValue(CopyValue(a.GetValue(i), copies), i);
				return array;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copyList = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copyList.Add(CopyValue(item, copies));
				return copyList;
			}
			return value;
		}
	}
}
