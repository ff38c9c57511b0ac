// Stand-in for Unity's UI, events, event system and scene manager: state and callbacks, no drawing.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public class UnityEvent {
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour { public string text = ""; }
	public class Image : MonoBehaviour { public Sprite sprite; public float fillAmount = 1; }
	public class Button : MonoBehaviour { public Events.UnityEvent onClick { get; set; } = new Events.UnityEvent(); }
	public class Slider : MonoBehaviour { public float value; }
	public class Toggle : MonoBehaviour { public bool isOn; }
}

namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour { }
	public class PointerEventData {
		/// <summary>
		/// The event system argument is dropped here, while Unity's PointerEventData keeps it.
		/// </summary>
		public PointerEventData(EventSystem eventSystem) { }
	}
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }
	/// <summary>
	/// Scene carries only a name here; Unity's Scene also has a build index, a path and a load
	/// state.
	/// </summary>
	public struct Scene { public string name { get; internal set; } }
	public static class SceneManager {
		internal static string active = "";
		public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
		internal static void Raise(string name) => sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
		internal static void Clear() { sceneLoaded = null; active = ""; }
		public static Scene GetActiveScene() => new Scene { name = active };
		public static void LoadScene(string sceneName) => EngineLoop.pendingScene = sceneName;
		public static AsyncOperation LoadSceneAsync(string sceneName) {
			var op = new AsyncOperation();
			EngineLoop.pendingOps.Add(op);
			LoadScene(sceneName);
			return op;
		}
	}
}
