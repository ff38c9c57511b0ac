// Stand-in for DOTween (DG.Tweening): tweens and sequences played on game time by a hidden updater object.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening {
	public delegate void TweenCallback();

	public class Tween {
		internal float duration, elapsed;
		Object target;
		Func<Action<float>> make;
		Action<float> set;
		internal Tween() {}
		internal Tween(float duration, Object target, Func<Action<float>> make) { this.duration = duration; this.target = target; this.make = make; }
		internal virtual void Goto(float time) {
			if (target == null) return;
			set ??= make();
			set(duration > 0 ? Mathf.Clamp01(time / duration) : 1);
		}
	}

	public class Sequence : Tween {
		class Item { public float at; public Tween tween; public TweenCallback cb; public bool done; }
		readonly List<Item> items = new List<Item>();
		Sequence Add(float at, Tween t, TweenCallback cb) {
			if (t != null) DOTween.active.Remove(t);
			items.Add(new Item { at = at, tween = t, cb = cb });
			duration = Math.Max(duration, at + (t?.duration ?? 0));
			return this;
		}
		public Sequence Append(Tween t) => Add(duration, t, null);
		public Sequence Join(Tween t) => Add(items.FindLast(i => i.tween != null)?.at ?? 0, t, null);
		public Sequence AppendInterval(float interval) { duration += interval; return this; }
		public Sequence AppendCallback(TweenCallback cb) => Add(duration, null, cb);
		internal override void Goto(float time) {
			foreach (var i in items) {
				if (i.done || time < i.at) continue;
				if (i.cb != null) { i.done = true; i.cb(); continue; }
				float local = time >= duration ? i.tween.duration : time - i.at;
				i.tween.Goto(local);
				i.done = local >= i.tween.duration;
			}
		}
	}

	public static class DOTween {
		internal static readonly List<Tween> active = new List<Tween>();
		static Updater updater;
		class Updater : MonoBehaviour {
			void Update() {
				foreach (var t in active.ToArray()) {
					t.elapsed += Time.deltaTime;
					t.Goto(t.elapsed);
					if (t.elapsed >= t.duration) active.Remove(t);
				}
			}
		}
		internal static T Play<T>(T t) where T : Tween {
			if (updater == null) {
				active.Clear();
				var go = new GameObject("[DOTween]");
				Object.DontDestroyOnLoad(go);
				updater = go.AddComponent<Updater>();
			}
			active.Add(t);
			return t;
		}
		public static Sequence Sequence() => Play(new Sequence());
	}

	public static class ShortcutExtensions {
		static readonly System.Random rng = new System.Random();
		static Tween Tw(float d, Object target, Func<Action<float>> make) => DOTween.Play(new Tween(d, target, make));

		public static Tween DOText(this Text t, string endValue, float duration) =>
			Tw(duration, t, () => p => t.text = endValue.Substring(0, (int)(endValue.Length * p)));

		public static Tween DOFade(this CanvasGroup g, float to, float duration) =>
			Tw(duration, g, () => { float a = g.alpha; return p => g.alpha = a + (to - a) * p; });

		public static Tween DOMove(this Transform t, Vector3 to, float duration) =>
			Tw(duration, t, () => { Vector3 a = t.position; return p => t.position = a + (to - a) * p; });

		public static Tween DOShakeScale(this Transform t, float duration, float strength, int vibrato, float randomness) =>
			Tw(duration, t, () => {
				Vector3 s0 = t.localScale, zero = new Vector3(0, 0, 0);
				int n = Math.Max(1, (int)(vibrato * duration)), seg = 0;
				float r = randomness / 180f;
				Func<int, Vector3> point = i => {
					if (i >= n) return zero;
					float sg = i % 2 == 0 ? 1 : -1, k = strength * (1 - (float)i / n);
					Func<float> axis = () => (sg * (1 - r) + (float)(rng.NextDouble() * 2 - 1) * r) * k;
					return new Vector3(axis(), axis(), axis());
				};
				Vector3 from = zero, to = point(0);
				return p => {
					float x = p * n;
					while (seg < (int)x && seg < n) { seg++; from = to; to = point(seg); }
					t.localScale = p >= 1 ? s0 : s0 + from + (to - from) * (x - seg);
				};
			});
	}
}
