// The start: plays Unity's part (builds the scenes' objects, runs frames, delivers taps and messages).
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class HostApp {
	public static GameObject Obj(string name, Transform parent = null, bool active = true) {
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component {
		return Obj(name, parent, active).AddComponent<T>();
	}

	public static void Boot(string saveDir) {
		EngineLoop.Reset();
		Directory.CreateDirectory(saveDir);
		Application.persistentDataPath = saveDir;
		SceneManager.sceneLoaded += OnLoaded;

		var root = Obj("GameMgr", null, false);
		var gm = root.AddComponent<GameMgr>();
		root.AddComponent<InventoryMgr>();
		root.AddComponent<SaveMgr>();
		root.AddComponent<PlayerMgr>();
		root.AddComponent<LocalizeMgr>();
		Add<DB>("DB", root.transform);
		gm.fade = Add<Fade>("Fade", root.transform);
		var txt = Add<Text>("FadeTxt", gm.fade.transform, false);
		txt.text = "Loading...";
		gm.fadeTxt = txt.gameObject;

		var sroot = Obj("SoundMgr", null, false);
		var sm = sroot.AddComponent<SoundMgr>();
		sm.bgmSource = Add<AudioSource>("BGM", sroot.transform);
		sm.seSource = Add<AudioSource>("SE", sroot.transform);
		sroot.SetActive(true);
		root.SetActive(true);
		EngineLoop.RunFrame();
		EngineLoop.RunFrame();
	}

	static void OnLoaded(Scene scene, LoadSceneMode mode) {
		switch (scene.name) {
			case "start": Scenes.Start(); break;
			case "home": Scenes.Home(); break;
			case "score": Scenes.Score(); break;
			case "dungeon": DungeonScene.Build(); break;
		}
	}

	public static bool Run(string line) {
		var w = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return !EngineLoop.QuitRequested;
		switch (w[0]) {
			case "wait" when w.Length == 2: Wait(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "click" when w.Length == 2: Click(w[1]); break;
			case "send" when w.Length >= 3: Send(w[1], w[2], w.Length > 3 ? w[3] : null); break;
			case "screen": Console.WriteLine(Screen()); break;
			case "quit": return false;
			default: Console.WriteLine("unknown command: " + line); break;
		}
		return !EngineLoop.QuitRequested;
	}

	public static void Wait(float seconds) {
		int n = Mathf.RoundToInt(seconds / Time.deltaTime);
		for (int i = 0; i < n && !EngineLoop.QuitRequested; i++) EngineLoop.RunFrame();
	}

	static GameObject Find(string name) {
		var go = GameObject.Find(name);
		if (go == null) Console.WriteLine("no object: " + name);
		return go;
	}

	public static void Click(string name) {
		var go = Find(name);
		if (go == null) return;
		var h = go.GetComponent<IPointerClickHandler>();
		if (h != null) h.OnPointerClick(new PointerEventData(null));
		else if (go.GetComponent<Button>() != null) go.GetComponent<Button>().onClick.Invoke();
		else Console.WriteLine("not clickable: " + name);
		EngineLoop.RunFrame();
	}

	public static void Send(string name, string method, string arg = null) {
		var go = Find(name);
		if (go == null) return;
		go.SendMessage(method, arg);
		EngineLoop.RunFrame();
	}

	public static string Screen() {
		var name = SceneManager.GetActiveScene().name;
		var sb = new StringBuilder("scene: " + name + "\n");
		foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>()) sb.Append(t.name + ": " + t.text + "\n");
		foreach (var s in UnityEngine.Object.FindObjectsOfType<Slider>()) sb.Append(s.name + ": " + s.value + "\n");
		foreach (var t in UnityEngine.Object.FindObjectsOfType<Toggle>()) sb.Append(t.name + ": " + (t.isOn ? "on" : "off") + "\n");
		var cam = UnityEngine.Object.FindObjectOfType<Camera>();
		if (cam != null) sb.Append("camera: " + cam.transform.position + " " + cam.transform.eulerAngles + "\n");
		var bgm = SoundMgr.instance.bgmSource;
		sb.Append("bgm: " + (bgm.clip != null ? bgm.clip.name : "-") + (bgm.isPlaying ? " playing" : " stopped") + " volume " + bgm.volume + "\n");
		if (name == "dungeon") sb.Append(DungeonScene.TopView());
		return sb.ToString().TrimEnd();
	}
}
