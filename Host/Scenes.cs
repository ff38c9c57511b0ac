// The "start", "home" and "score" scenes' objects, built as the scene files would hold them.
using UnityEngine;
using UnityEngine.UI;
using static HostApp;

public static class Scenes {
	public static void Start() {
		var title = Add<Text>("Title");
		title.text = "Tap to start";
		title.transform.position = new Vector3(0, 1, 0);
		var cam = Add<Camera>("Main Camera");
		cam.transform.position = new Vector3(0, 1, -10);
		cam.gameObject.AddComponent<CameraMove>().target = title.transform;
	}

	public static void Home() {
		var set = Add<SettingCtr>("Setting", null, false);
		set.bgmSlider = Add<Slider>("BGMSlider", set.transform);
		set.seSlider = Add<Slider>("SESlider", set.transform);
		set.langJPTgl = Add<Toggle>("LangJP", set.transform);
		set.langENTgl = Add<Toggle>("LangEN", set.transform);
		set.gameObject.SetActive(true);
		var inv = Add<InventoryCtr>("Inventory", null, false);
		inv.info = Add<Text>("InventoryInfo", inv.transform);
		inv.gameObject.SetActive(true);
		var shop = Add<ShopCtr>("Shop", null, false);
		shop.info = Add<Text>("ShopInfo", shop.transform);
		shop.gameObject.SetActive(true);
		Nortification(null);
	}

	public static NortificationCtr Nortification(Transform parent) {
		var n = Add<NortificationCtr>("Nortification", parent, false);
		n.panel = Obj("NortificationPanel", n.transform, false);
		n.text = Add<Text>("NortificationText", n.panel.transform);
		n.image = Add<Image>("NortificationImage", n.panel.transform);
		n.gameObject.SetActive(true);
		return n;
	}

	public static void Score() {
		var cam = Add<Camera>("Main Camera");
		var sm = Add<ScoreMgr>("Score", null, false);
		sm.clearMat = new Material(Shader.Find("Skybox/Procedural"));
		sm.skybox = cam.gameObject.AddComponent<Skybox>();
		sm.endClearPanel = Obj("EndClearPanel", sm.transform);
		sm.endTitle = Add<Text>("EndTitle", sm.endClearPanel.transform);
		sm.fadeInResult = Add<CanvasGroup>("Result", sm.endClearPanel.transform);
		sm.endScore = Add<Text>("EndScore", sm.fadeInResult.transform);
		sm.endStats = Add<Text>("EndStats", sm.fadeInResult.transform);
		Add<Button>("TweetBtn", sm.fadeInResult.transform).onClick.AddListener(sm.TapTweet);
		Add<Button>("BackBtn", sm.fadeInResult.transform).onClick.AddListener(sm.LoadStart);
		sm.clearParticle = Obj("ClearParticle", sm.transform, false);
		sm.gameObject.SetActive(true);
	}
}
