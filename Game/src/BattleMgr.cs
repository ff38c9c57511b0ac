// Runs a battle of the dungeon scene: the player's and the enemy's acts and buffs, the act buttons, the win and the defeat.
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Update drives both sides each frame while the state is BATTLE; StartBattle enters that state,
/// and Win or Lose leaves it again.
/// </summary>
public class BattleMgr : MonoBehaviour {
	public enum States {
		EXPLORE,
		BATTLE,
	}
	/// <summary>
	/// Besides gating Update, DungeonMgr.TapCell reads this state and ignores taps during a battle.
	/// </summary>
	public States currentState;
	public PlayerAvator playerAvator;
	[HideInInspector]
	public EnemyAvator enemyAvator;

	public Gauge hpGauge;
	public Gauge spGauge;
	public Gauge expGauge;
	public Gauge enemyHpGauge;
	public GameObject actBtnPrefab;
	public Transform actBtnParent;
	public GameObject buffPrefab;
	public Transform buffPanel;
	public Text skillNamePrefab;
	public GameObject buffAuraPrefab;
	public GameObject critPrefab;
	public GameObject attackPrefab;
	public GameObject popupDmgPrefab;
	public GameObject battleInfoParent;

	public void StartBattle(EnemyAvator enemy) {
		enemyAvator = enemy;
		currentState = States.BATTLE;
		// The gauges are handed to both avatars before ChangeHP and ChangeSP are called on them.
		playerAvator.hpGauge = hpGauge;
		playerAvator.spGauge = spGauge;
		playerAvator.expGauge = expGauge;
		enemy.hpGauge = enemyHpGauge;
		playerAvator.ChangeHP ();
		playerAvator.ChangeSP ();
		enemy.ChangeHP ();
		Level level = GameMgr.instance.player.stats.level;
		expGauge.Set (level.currentExp, level.nextLevelTotalExp);

		playerAvator.ActCDReset ();
		enemy.ActCDReset ();
		List<Act> acts = playerAvator.Acts;
		// One button is made per player act, named "act_" plus its index; each act then gets the
		// first Gauge found in its button's hierarchy, which is the CDGauge that BattleScene
		// builds into the button template.
		for (int i = 0; i < acts.Count; i++) {
			GameObject btn = Instantiate (actBtnPrefab, actBtnParent);
			btn.name = "act_" + i;
			ActBtn actBtn = btn.GetComponent<ActBtn> ();
			actBtn.Init (acts[i], acts[i].IsAuto);
			btn.GetComponent<Button> ().onClick.AddListener (actBtn.Tap);
			acts[i].gauge = btn.GetComponentInChildren<Gauge> ();
		}
	}

	void Update() {
		if (currentState != States.BATTLE) {
			return;
		}
		// Both sides act before buffs tick; the enemy is checked first, so if both fall in the
		// same frame the battle counts as won.
		playerAvator.UpdateAct (Time.deltaTime, enemyAvator);
		enemyAvator.UpdateAct (Time.deltaTime, playerAvator);
		playerAvator.UpdateBuff (Time.deltaTime);
		enemyAvator.UpdateBuff (Time.deltaTime);
		if (!enemyAvator.IsAlive) {
			Win ();
		} else if (!playerAvator.IsAlive) {
			Lose ();
		}
	}

	void Win() {
		// The state is reset first, so Update stops driving this battle from the next frame on.
		currentState = States.EXPLORE;
		enemyAvator.MotionDeath ();
		bool isLevelUp = playerAvator.ChangeExp (enemyAvator.EXP);
		PlayerMgr player = GameMgr.instance.player;
		player.stats.Money += enemyAvator.Money;
		DB db = GameMgr.instance.db;
		// The kill is counted only when the current depth belongs to the highest place id in the
		// Depth table.
		if (db.FindDepth (DungeonMgr.instance.currentMap.depthId)._placeId == db.FindLastPlaceId ()) {
			GameMgr.instance.killNumAtLastPlace++;
		}
		playerAvator.RemoveBuffs ();
		enemyAvator.RemoveBuffs ();
		// Destroy takes effect at the end of the frame, so this loop still visits every button.
		foreach (Transform btn in actBtnParent) {
			Destroy (btn.gameObject);
		}
		// The enemy's Name, EXP and Money are still read below; Destroy is deferred until the end
		// of the frame, so they stay readable here.
		Destroy (enemyAvator.gameObject);
		GameMgr.instance.save.SavePlayerStats ();

		string text = enemyAvator.Name + " " + GameMgr.instance.localize.Get ("WIN") + "\nEXP:" + enemyAvator.EXP + " $:" + enemyAvator.Money;
		if (isLevelUp) {
			text += "\n" + GameMgr.instance.localize.Get ("LEVEL_UP") + " Lv" + player.stats.level.value;
		}
		GameMgr.instance.Nortification (text);
	}

	void Lose() {
		currentState = States.EXPLORE;
		playerAvator.MotionDeath ();
		playerAvator.RemoveBuffs ();
		enemyAvator.RemoveBuffs ();
		// The saved map is deleted before the home scene loads.
		GameMgr.instance.save.DeleteMap ();
		GameMgr.instance.LoadHome ();
	}

	/// <summary>
	/// Puts a new buff panel under buffPanel, initialises it from the act and returns it to the
	/// caller.
	/// </summary>
	public Buff GenBuffPanel(Act act) {
		GameObject go = Instantiate (buffPrefab, buffPanel);
		Buff buff = go.GetComponent<Buff> ();
		buff.Init (act);
		return buff;
	}

	public void PopupSkillName(GameObject avatar, string name) {
		Text skillName = Instantiate (skillNamePrefab, battleInfoParent.transform);
		GameObject go = skillName.gameObject;
		go.name = "SkillName";
		skillName.text = name;
		// The label is placed at the avatar's screen position through the dungeon camera and
		// destroyed one second later by a DOTween sequence.
		go.transform.position = DungeonMgr.instance.cam.WorldToScreenPoint (avatar.transform.position);
		DOTween.Sequence ().AppendInterval (1f).AppendCallback (() => Destroy (go));
	}
}
