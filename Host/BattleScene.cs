// Builds the dungeon scene's BattleMgr with its battle UI and prefabs, as the scene file holds them.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The manager's object stays inactive until every field is filled, then is switched on at the end.
/// </summary>
public static class BattleScene {
	public static BattleMgr Build(GameObject player, Transform canvas) {
		GameObject go = new GameObject ("BattleMgr");
		go.SetActive (false);
		BattleMgr b = go.AddComponent<BattleMgr> ();
		b.playerAvator = player.GetComponent<PlayerAvator> ();
		b.hpGauge = NewGauge ("HPGauge", canvas);
		b.spGauge = NewGauge ("SPGauge", canvas);
		b.expGauge = NewGauge ("EXPGauge", canvas);
		b.enemyHpGauge = NewGauge ("EnemyHPGauge", canvas);
		b.battleInfoParent = UI ("BattleInfo", canvas);
		b.buffPanel = UI ("BuffPanel", canvas).transform;
		b.actBtnParent = UI ("ActBtns", canvas).transform;

		// Templates sit under an inactive root so they are not shown; BattleMgr instantiates
		// copies under active UI parents.
		Transform prefabs = new GameObject ("BattlePrefabs").transform;
		prefabs.gameObject.SetActive (false);
		GameObject btn = UI ("ActBtn", prefabs);
		ActBtn actBtn = btn.AddComponent<ActBtn> ();
		actBtn.img = btn.AddComponent<Image> ();
		btn.AddComponent<Button> ();
		// The SP cost label starts hidden.
		actBtn.needSP = NewText ("NeedSP", btn.transform, "");
		actBtn.needSP.gameObject.SetActive (false);
		// StartBattle finds this gauge with GetComponentInChildren and binds it to the button's
		// act.
		NewGauge ("CDGauge", btn.transform);
		b.actBtnPrefab = btn;

		GameObject buffGo = UI ("Buff", prefabs);
		Buff buff = buffGo.AddComponent<Buff> ();
		buff.gaugeImg = buffGo.AddComponent<Image> ();
		buff.gauge = NewGauge ("BuffGauge", buffGo.transform);
		b.buffPrefab = buffGo;

		GameObject popup = UI ("PopupDmg", prefabs);
		PopupDmg popupDmg = popup.AddComponent<PopupDmg> ();
		popupDmg.dmg = NewText ("Dmg", popup.transform, "");
		popupDmg.evade = NewText ("Evade", popup.transform, "EVADE").gameObject;
		popupDmg.guard = NewText ("Guard", popup.transform, "GUARD").gameObject;
		popupDmg.crit = NewText ("Crit", popup.transform, "CRITICAL").gameObject;
		// The evade, guard and crit marks start hidden.
		popupDmg.evade.SetActive (false);
		popupDmg.guard.SetActive (false);
		popupDmg.crit.SetActive (false);
		b.popupDmgPrefab = popup;

		b.skillNamePrefab = NewText ("SkillName", prefabs, "");
		// The effect templates are empty objects.
		b.buffAuraPrefab = NewChild ("BuffAura", prefabs);
		b.critPrefab = NewChild ("CritEffect", prefabs);
		b.attackPrefab = NewChild ("AttackEffect", prefabs);
		go.SetActive (true);
		return b;
	}

	static GameObject NewChild(string name, Transform parent) {
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent, false);
		return go;
	}

	/// <summary>
	/// A RectTransform is added before parenting, so the object is laid out as UI.
	/// </summary>
	static GameObject UI(string name, Transform parent) {
		GameObject go = new GameObject (name);
		go.AddComponent<RectTransform> ();
		go.transform.SetParent (parent, false);
		return go;
	}

	static Gauge NewGauge(string name, Transform parent) {
		GameObject go = UI (name, parent);
		Gauge gauge = go.AddComponent<Gauge> ();
		gauge.image = go.AddComponent<Image> ();
		return gauge;
	}

	static Text NewText(string name, Transform parent, string text) {
		Text t = UI (name, parent).AddComponent<Text> ();
		t.text = text;
		return t;
	}
}
