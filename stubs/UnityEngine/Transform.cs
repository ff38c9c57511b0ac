// Stand-in for UnityEngine.Transform and RectTransform: translation, yaw/pitch angles and scale, no matrices.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		Vector3 euler;
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 eulerAngles { get => euler; set => euler = new Vector3(N(value.x), N(value.y), N(value.z)); }
		static float N(float a) => (a % 360 + 360) % 360;
		public Vector3 position {
			// Parent rotation and scale are ignored here: world position is just the parent's plus
			// the local one, while Unity applies both.
			get => _parent == null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent == null ? value : value - _parent.position;
		}
		public Transform parent { get => _parent; set => SetParent(value); }
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
		internal void Copy(Transform o) { localPosition = o.localPosition; euler = o.euler; localScale = o.localScale; }
		public void SetParent(Transform p, bool worldPositionStays = true) {
			var wp = position;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			if (worldPositionStays) position = wp;
			if (gameObject.activeInHierarchy) EngineLoop.Wake(gameObject);
			else EngineLoop.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
		}
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 target) {
			var d = target - position;
			if (d == Vector3.zero) return;
			const float deg = 180f / MathF.PI;
			eulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * deg, MathF.Atan2(d.x, d.z) * deg, euler.z);
		}
		/// <summary>
		/// Only the yaw is used here; Unity's Translate uses the full rotation.
		/// </summary>
		public void Translate(Vector3 v) {
			float r = euler.y * MathF.PI / 180f, s = MathF.Sin(r), c = MathF.Cos(r);
			position += new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
		}
	}

	public class RectTransform : Transform { }
}
