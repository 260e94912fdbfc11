// Stand-in for the Unity engine (not the engine's code): Object, GameObject, Component, Behaviour and
// MonoBehaviour, with the scene they join, Instantiate, deferred Destroy and the script calls by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name { get => _name; set => _name = value; }

		// A destroyed object reads as null, as in the engine.
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool aLive = a, bLive = b;
			return aLive && bLive ? ReferenceEquals(a, b) : aLive == bLive;
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Only a GameObject can be cloned here; any other original, such as a component, fails the
		/// cast with InvalidCastException. Unity's Instantiate also takes a component, copies its
		/// whole GameObject and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) => Scene.Clone((GameObject)original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Scene.Clone((GameObject)original, position, rotation);

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) => Scene.Destroy(obj, t);

		/// <summary>Live objects active in the hierarchy; the array's element type is the type asked for.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject g in Scene.Live())
			{
				if (type == typeof(GameObject))
					found.Add(g);
				else
					foreach (Component c in g.components)
						if (type.IsInstanceOfType(c))
							found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Scene.objects.Add(this);
		}

		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool inScene => !destroyed && !transform.root.gameObject.prefab;

		public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy)
				Scene.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>Required components come first; null public strings, arrays and lists get empty values.</summary>
		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null)
					AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.GetValue(c) != null)
					continue;
				if (f.FieldType == typeof(string))
					f.SetValue(c, string.Empty);
				else if (f.FieldType.IsArray)
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
			if (c is MonoBehaviour m && activeInHierarchy && inScene)
				Scene.Awake(m);
			return c;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public T[] GetComponents<T>() where T : Component => components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();

		/// <summary>The object itself and its active descendants, depth first.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var found = new List<T>(GetComponents<T>());
			foreach (Transform child in transform)
				if (child.gameObject.activeSelf)
					found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public void SendMessage(string methodName, SendMessageOptions options) => Scene.Send(this, methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Scene.Send(this, methodName, value, options);

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			for (Transform t = transform; t != null; t = t.parent)
				Scene.Send(t.gameObject, methodName, value, options);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			Scene.Send(this, methodName, null, options);
			foreach (Transform child in transform)
				if (child.gameObject.activeSelf)
					child.gameObject.BroadcastMessage(methodName, options);
		}

		public static GameObject Find(string name)
		{
			// This compares whole names only, so a name containing '/' is not followed as a
			// parent-to-child path the way Unity's GameObject.Find follows it.
			foreach (GameObject g in Scene.Live())
				if (g.name == name)
					return g;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// A tag that is not defined matches nothing here, giving an empty array, and
		/// FindGameObjectWithTag gives null. Unity throws for a tag missing from its tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Scene.Live().FindAll(g => g.tag == tag).ToArray();

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() where T : Component => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();

		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) =>
			gameObject.SendMessageUpwards(methodName, value, options);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => gameObject.BroadcastMessage(methodName, options);

		public Rigidbody rigidbody => gameObject.rigidbody;
		public Renderer renderer => gameObject.renderer;
		public Camera camera => gameObject.camera;
		public ParticleSystem particleSystem => gameObject.particleSystem;
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field here, so switching it calls no OnEnable or OnDisable, unlike
		/// Unity's enabled property, which sends those messages to a MonoBehaviour on an active
		/// object.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awakeDone, startDone;
	}
}
