// Stand-in for Unity's Transform: local values, with world values that follow the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		Transform p;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get => p; set => SetParent(value); }
		public void SetParent(Transform t, bool worldPositionStays = true) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			p?.children.Remove(this);
			p = t;
			p?.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
		}
		public Transform root => p == null ? this : p.root;
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		/// <summary>
		/// Only direct children are matched by name in this stub, whereas Unity's Transform.Find
		/// also follows a path such as "a/b" down the hierarchy.
		/// </summary>
		public Transform Find(string n) => children.Find(c => c.name == n);
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public Vector3 lossyScale => p == null ? localScale : Vector3.Scale(p.lossyScale, localScale);
		public Vector3 position {
			get => p == null ? localPosition : p.TransformPoint(localPosition);
			set => localPosition = p == null ? value : p.InverseTransformPoint(value);
		}
		public Quaternion rotation {
			get => p == null ? localRotation : p.rotation * localRotation;
			set => localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 v) => position + rotation * Vector3.Scale(lossyScale, v);
		public Vector3 InverseTransformPoint(Vector3 v) {
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (v - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) {
			if (worldPosition != position)
				rotation = Quaternion.LookRotation(worldPosition - position);
		}
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
	}
}
