// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour (no renderer).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string _name;
		internal bool destroyed, dying;
		public string name { get => this is Component c ? c.gameObject._name : _name; set { if (this is Component c) c.gameObject._name = value; else _name = value; } }
		public static bool operator ==(Object a, Object b) {
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static T Instantiate<T>(T original) where T : Object => (T)EngineLoop.Clone(original, null, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)EngineLoop.Clone(original, parent, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)EngineLoop.Clone(original, null, position);
		public static void Destroy(Object obj) { if (obj != null) { obj.dying = true; EngineLoop.toDestroy.Add(obj); } }
		/// <summary>
		/// This stub climbs to the root and marks it kept, while Unity keeps only root objects or
		/// components on them and just warns for a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) {
			var t = (obj as GameObject)?.transform ?? (obj as Component)?.transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.kept = true;
		}
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object {
			var r = new List<T>();
			foreach (var go in EngineLoop.objects.ToList()) {
				if (!go.activeInHierarchy) continue;
				if (go is T g) r.Add(g);
				foreach (var c in go.comps) if (c is T t) r.Add(t);
			}
			return r.ToArray();
		}
	}

	public class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform => (Transform)comps[0];
		public GameObject gameObject => this;
		internal GameObject(bool register, string name) {
			this.name = name;
			comps.Add(new Transform { gameObject = this });
			if (register) EngineLoop.objects.Add(this);
		}
		public GameObject() : this(true, "New Game Object") { }
		public GameObject(string name) : this(true, name) { }
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool CompareTag(string t) => tag == t;
		internal bool Dying() => dying || transform.parent != null && transform.parent.gameObject.Dying();
		public void SetActive(bool v) {
			if (v == activeSelf) return;
			activeSelf = v;
			if (activeInHierarchy) EngineLoop.Wake(this);
			else if (!v) EngineLoop.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			// A Transform type added here replaces the current transform and takes over its
			// position, children and slot under the parent; Unity allows such a swap for
			// RectTransform but refuses a second Transform.
			if (c is Transform nt) {
				var old = transform;
				nt.Copy(old);
				nt.children = old.children;
				foreach (var ch in nt.children) ch._parent = nt;
				nt._parent = old._parent;
				if (old._parent != null) old._parent.children[old._parent.children.IndexOf(old)] = nt;
				comps[0] = nt;
				old.destroyed = true;
				return nt;
			}
			comps.Add(c);
			if (activeInHierarchy) EngineLoop.Awake(c);
			return c;
		}
		public T GetComponent<T>() => (T)(object)comps.FirstOrDefault(c => c is T);
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var r = new List<T>();
			void Walk(GameObject g) {
				if (!includeInactive && !g.activeInHierarchy) return;
				foreach (var c in g.comps) if (c is T t) r.Add(t);
				foreach (var ch in g.transform.children) Walk(ch.gameObject);
			}
			Walk(this);
			return r.ToArray();
		}
		public static GameObject Find(string name) => EngineLoop.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public void SendMessage(string method, object arg = null) {
			bool any = false;
			foreach (var c in comps.ToList()) {
				foreach (var m in EngineLoop.Methods(c.GetType()).Where(m => m.Name == method)) {
					var ps = m.GetParameters();
					object[] a;
					if (arg == null) {
						if (!ps.All(p => p.HasDefaultValue)) continue;
						a = ps.Select(p => p.DefaultValue).ToArray();
					} else {
						if (ps.Length != 1) continue;
						var pt = ps[0].ParameterType;
						// This stub converts the argument to the receiver's single parameter type,
						// parsing text into numbers or enums, while Unity passes the value as it
						// is.
						try { a = new[] { pt.IsInstanceOfType(arg) ? arg : pt.IsEnum ? Enum.Parse(pt, arg.ToString(), true) : Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture) }; }
						catch { continue; }
					}
					any = true;
					EngineLoop.Call(m, c, a);
					break;
				}
			}
			if (!any) Debug.LogError("SendMessage " + method + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag(string t) => gameObject.tag == t;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public void SendMessage(string method, object arg = null) => gameObject.SendMessage(method, arg);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) {
			var co = new Coroutine { e = routine, owner = this };
			EngineLoop.coroutines.Add(co);
			EngineLoop.Step(co);
			return co;
		}
		public void StopCoroutine(IEnumerator routine) => EngineLoop.Stop(c => c.e == routine && c.owner == this);
		public void StopCoroutine(Coroutine routine) => EngineLoop.Stop(c => c == routine);
		public void StopAllCoroutines() => EngineLoop.Stop(c => c.owner == this);
		public static void print(object message) => Debug.Log(message);
	}
}
