// Stand-in for Unity's player loop (own API): object registry, lifecycle, coroutines, triggers, scene loads, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
	}
	public sealed class Coroutine : YieldInstruction {
		internal IEnumerator e;
		internal MonoBehaviour owner;
		internal bool done;
		internal int frame;
		internal float until;
	}

	public static class EngineLoop {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static string pendingScene;
		internal static List<AsyncOperation> pendingOps = new List<AsyncOperation>();
		static HashSet<(GameObject, Collider)> touching = new HashSet<(GameObject, Collider)>();
		static int frame;
		static Dictionary<Type, MethodInfo[]> methods = new Dictionary<Type, MethodInfo[]>();
		static Dictionary<(Type, string), MethodInfo> lifecycle = new Dictionary<(Type, string), MethodInfo>();
		public static bool QuitRequested { get; set; }

		internal static MethodInfo[] Methods(Type t) {
			if (!methods.TryGetValue(t, out var r)) {
				var l = new List<MethodInfo>();
				for (var b = t; b != null && b != typeof(Object); b = b.BaseType)
					l.AddRange(b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				methods[t] = r = l.ToArray();
			}
			return r;
		}
		static MethodInfo Find(Type t, string name) {
			if (!lifecycle.TryGetValue((t, name), out var m))
				lifecycle[(t, name)] = m = Methods(t).FirstOrDefault(x => x.Name == name && x.GetParameters().Select(p => p.ParameterType)
					.SequenceEqual(name == "OnTriggerEnter" ? new[] { typeof(Collider) } : Type.EmptyTypes));
			return m;
		}
		internal static object Call(MethodInfo m, object target, params object[] args) {
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException ex) { Console.Error.WriteLine(ex.InnerException); return null; }
		}
		static void Run(Component c, string name) {
			var m = Find(c.GetType(), name);
			if (m != null && Call(m, c) is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
		}

		internal static void Awake(Component c) {
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			Run(c, "Awake");
		}
		internal static void Wake(GameObject go) {
			if (!go.activeInHierarchy || go.destroyed) return;
			foreach (var c in go.comps.ToList()) if (go.activeInHierarchy) Awake(c);
			foreach (Transform ch in go.transform) Wake(ch.gameObject);
		}

		internal static void Step(Coroutine co) {
			bool more;
			try { more = co.e.MoveNext(); }
			catch (Exception ex) { Console.Error.WriteLine(ex); more = false; }
			if (!more) {
				co.done = true;
				coroutines.Remove(co);
				foreach (var p in coroutines.Where(x => x.e.Current == co && !x.done).ToList()) Step(p);
				return;
			}
			co.frame = frame;
			if (co.e.Current is WaitForSeconds w) co.until = Time.time + w.seconds;
		}
		internal static void Stop(Predicate<Coroutine> p) {
			foreach (var c in coroutines.Where(c => p(c))) c.done = true;
			coroutines.RemoveAll(p);
		}
		static bool Ready(Coroutine co) => co.frame < frame && co.e.Current switch {
			WaitForSeconds _ => Time.time >= co.until,
			AsyncOperation a => a.isDone,
			Coroutine c => c.done,
			_ => true
		};

		public static void RunFrame() {
			frame++;
			if (pendingScene != null) {
				var name = pendingScene;
				pendingScene = null;
				foreach (var go in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(go, true);
				SceneManager.active = name;
				SceneManager.Raise(name);
				foreach (var op in pendingOps) op.isDone = true;
				pendingOps.Clear();
			}
			foreach (var c in Live()) if (!c.started && Alive(c)) { c.started = true; Run(c, "Start"); }
			foreach (var c in Live()) if (c.started && c is MonoBehaviour && Alive(c)) Run(c, "Update");
			foreach (var co in coroutines.ToList()) {
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); }
				else if (Ready(co)) Step(co);
			}
			Triggers();
			var d = toDestroy.ToList();
			toDestroy.Clear();
			foreach (var o in d) {
				if (o is GameObject go) DestroyNow(go, true);
				else if (o is Component c && !(c is Transform) && !c.destroyed) { c.gameObject.comps.Remove(c); Kill(c, true); }
				else if (!(o is Component)) o.destroyed = true;
			}
			Time.t += Time.deltaTime;
		}
		static List<Component> Live() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).ToList();
		static bool Alive(Component c) => !c.destroyed && !c.dying && (c as Behaviour)?.enabled != false && c.gameObject.activeInHierarchy && !c.gameObject.Dying();

		static void Kill(Component c, bool notify) {
			if (notify && c.awoken) Run(c, "OnDestroy");
			c.destroyed = true;
			Stop(co => ReferenceEquals(co.owner, c));
		}
		static void DestroyNow(GameObject go, bool notify) {
			if (go.destroyed) return;
			go.destroyed = true;
			foreach (var c in go.comps) Kill(c, notify);
			foreach (var ch in go.transform.children.ToList()) DestroyNow(ch.gameObject, notify);
			go.transform._parent?.children.Remove(go.transform);
			objects.Remove(go);
		}

		static void Triggers() {
			var now = new HashSet<(GameObject, Collider)>();
			foreach (var go in objects.ToList()) {
				if (!go.activeInHierarchy || go.GetComponent<Collider>() is not Collider own || !own.enabled) continue;
				var recv = go.comps.Where(c => Find(c.GetType(), "OnTriggerEnter") != null).ToList();
				if (recv.Count == 0) continue;
				foreach (var other in objects.ToList()) {
					var col = other.GetComponent<Collider>();
					if (other == go || col == null || !col.enabled || !other.activeInHierarchy || !own.enabled || !go.activeInHierarchy) continue;
					Vector3 a = go.transform.position, b = other.transform.position;
					if (Math.Abs(a.x - b.x) > 0.5f || Math.Abs(a.z - b.z) > 0.5f) continue;
					now.Add((go, col));
					if (touching.Contains((go, col))) continue;
					foreach (var c in recv) if (!c.destroyed) Call(Find(c.GetType(), "OnTriggerEnter"), c, col);
				}
			}
			touching = now;
		}

		public static void Reset() {
			foreach (var go in objects.ToList()) DestroyNow(go, false);
			objects.Clear(); toDestroy.Clear(); coroutines.Clear(); pendingOps.Clear(); touching.Clear();
			pendingScene = null;
			SceneManager.Clear();
			Time.t = 0;
			frame = 0;
			QuitRequested = false;
			Application.targetFrameRate = 20;
		}

		internal static Object Clone(Object original, Transform parent, Vector3? pos) {
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var order = new List<GameObject>();
			GameObject Copy(GameObject s) {
				var g = new GameObject(false, s.name) { tag = s.tag };
				if (!s.activeSelf) g.SetActive(false);
				map[s] = g; order.Add(g);
				if (s.transform is RectTransform) g.AddComponent(typeof(RectTransform));
				g.transform.Copy(s.transform);
				map[s.transform] = g.transform;
				foreach (var c in s.comps.Skip(1)) {
					var n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.gameObject = g;
					g.comps.Add(n);
					map[c] = n;
				}
				foreach (var ch in s.transform.children) {
					var t = Copy(ch.gameObject).transform;
					t._parent = g.transform;
					g.transform.children.Add(t);
				}
				return g;
			}
			var root = Copy(src);
			root.name = src.name + "(Clone)";
			object M(object v) {
				if (v is Object o) return o is not null && map.TryGetValue(o, out var r) ? r : v;
				if (v is Array arr) {
					var na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
					for (int i = 0; i < arr.Length; i++) na.SetValue(M(arr.GetValue(i)), i);
					return na;
				}
				if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (var x in l) nl.Add(M(x));
					return nl;
				}
				return v;
			}
			foreach (var (s, n) in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
				for (var t = s.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)))
							f.SetValue(n, M(f.GetValue(s)));
			var rt = root.transform;
			if (parent != null) { rt._parent = parent; parent.children.Add(rt); }
			else rt.localPosition = pos ?? src.transform.position;
			if (pos != null) { rt.position = pos.Value; rt.eulerAngles = Vector3.zero; }
			objects.AddRange(order);
			Wake(root);
			return map[original];
		}
	}
}
