// Stand-in for Unity's device and renderer components, state only: Camera, Skybox, CanvasGroup, Animator, Collider, AudioSource.
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public Vector3 WorldToScreenPoint(Vector3 v) => new Vector3(v.x * 100, v.z * 100, 0);
	}
	public class Skybox : Behaviour { public Material material; }
	public class CanvasGroup : Behaviour { public float alpha = 1; }
	public class Collider : Behaviour { }
	public class Animator : Behaviour {
		Dictionary<string, bool> values = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => values[name] = value;
		public bool GetBool(string name) => values.TryGetValue(name, out var v) && v;
		public void SetTrigger(string name) => values[name] = true;
	}
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot;
		public void Play() => isPlaying = true;
		public void PlayDelayed(float delay) => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) => lastOneShot = clip;
	}
}
