// Stand-in for the Unity engine's Transform (not the engine's code): local position, rotation and scale
// under a parent, with world values that follow the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform root => _parent == null ? this : _parent.root;

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get => _parent;
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				bool wasActive = gameObject.activeInHierarchy;
				Attach(value);
				position = p;
				rotation = r;
				localScale = Vector3.Scale(s, Inverse(_parent == null ? Vector3.one : _parent.lossyScale));
				if (!wasActive && gameObject.activeInHierarchy)
					Scene.AwakeTree(gameObject);
			}
		}

		internal void Attach(Transform newParent)
		{
			_parent?.children.Remove(this);
			_parent = newParent;
			newParent?.children.Add(this);
		}

		static Vector3 Inverse(Vector3 v) => new Vector3(1 / v.x, 1 / v.y, 1 / v.z);

		public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition);
			set => localPosition = _parent == null ? value
				: Vector3.Scale(Quaternion.Inverse(_parent.rotation) * (value - _parent.position), Inverse(_parent.lossyScale));
		}

		public Quaternion rotation
		{
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}

		public Matrix4x4 localToWorldMatrix => new Matrix4x4(position, rotation, lossyScale);

		public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);

		/// <summary>A direct child by name.</summary>
		public Transform Find(string name) => children.Find(c => c.name == name);
		/// <summary>
		/// Like Find here, this matches only a direct child's name, whereas Unity's Find also
		/// follows a path such as "a/b".
		/// </summary>
		public Transform FindChild(string name) => Find(name);

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}
}
