/*
 * Sets up an enemy from a database row: a localized name, acts looked up by id, and an optional
 * prefix and suffix that scale stats and money and choose a rarity. Init must run before HP, Name
 * or Acts are used, because status and acts stay null until then. Clicking the enemy forwards it
 * to DungeonMgr.TapCell, the same as a cell.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Google2u;

public class EnemyAvator : Avator, IPointerClickHandler{


	[HideInInspector]
	public Rarity rarity;

	private Status status;
	private List<Act> acts;

	public enum Rarity {
		Normal = 0,
		Magic = 1,
		Rare = 2,
		Legend = 3
	}

	public void Init(EnemyDBRow r, int prefixId, int suffixId) {
		status = new Status(r);
		if (GameMgr.instance.localize.IsJapanese) {
			baseName = r._name;
		} else {
			baseName = r._name_en;
		}

		acts = new List<Act>();
		foreach (int id in r._actIds) {
			acts.Add(new Act(GameMgr.instance.db.FindAct(id)));
		}

		// Each affix multiplies mod by its value. A prefix of 1.5 and a suffix of 2 give 3, so
		// base HP, ATK, DEF and money triple while EXP stays at the row value.
		float mod = 1.0f;
		if (prefixId > 0) {
			EnemyNameDBRow prefixRow = GameMgr.instance.db.FindEnemySuffix(prefixId);
			if (GameMgr.instance.localize.IsJapanese) {
				Prefix = prefixRow._name;
			} else {
				Prefix = prefixRow._name_en;
			}
			mod *= prefixRow._value;
		}
		if (suffixId > 0) {
			EnemyNameDBRow suffixRow = GameMgr.instance.db.FindEnemySuffix(suffixId);
			if (GameMgr.instance.localize.IsJapanese) {
				Suffix = suffixRow._name;
			} else {
				Suffix = suffixRow._name_en;
			}
			mod *= suffixRow._value;
		}
		// Both affixes give Legend, a prefix alone gives Magic, a suffix alone gives Rare, and
		// neither gives Normal.
		if (prefixId > 0 && suffixId > 0) {
			rarity = EnemyAvator.Rarity.Legend;
		} else {
			if (prefixId > 0) {
				rarity = EnemyAvator.Rarity.Magic;
			} else if (suffixId > 0) {
				rarity = EnemyAvator.Rarity.Rare;
			} else {
				rarity = EnemyAvator.Rarity.Normal;
			}
		}

		status.Multiple(mod);
		// Set after Multiple so the enemy starts at its full scaled HP.
		CurrentHP = TotalStatus.HP;
		Money = (int)(r._money * mod);
		EXP = r._exp;
	}
	public int Money {
		get;
		set;
	}
	public int EXP {
		get;
		set;
	}
	public override string Name {
		get {
			// An unset Prefix or Suffix is null, which string concatenation treats as empty.
			return Prefix + Suffix + baseName;
		}
	}
	public string Prefix {
		get;
		set;
	}
	public string Suffix {
		get;
		set;
	}

	public override List<Act> Acts {
		get {
			return acts;
		}
	}

	public override Status TotalStatus {
		get {
			return status;
		}
	}
	public override void MotionDeath() {
	}
	public void OnPointerClick(PointerEventData eventData)
	{
		DungeonMgr.instance.TapCell(this.gameObject);
	}
}
