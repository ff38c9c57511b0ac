/*
 * Runs one battle participant: cooldown-driven acts, timed buffs, HP/SP/exp bookkeeping and
 * on-screen feedback. A caller advances UpdateAct and UpdateBuff each tick. Ready auto acts fire
 * through DoAct, which sends attacks to Attack and from there to the target's ChangeHP and
 * PopupDmg. Subclasses supply Name, TotalStatus and Acts, so every stat read here uses the
 * subclass's current totals. HP and SP gauges are optional and are refreshed whenever those values
 * change.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

public abstract class Avator : MonoBehaviour{

	public string baseName {
		get;
		set;
	}
	[HideInInspector]
	public Gauge hpGauge;
	public int CurrentHP {
		get;
		set;
	}
	[HideInInspector]
	public Gauge spGauge;
	public int CurrentSP {
		get;
		set;
	}
	[HideInInspector]
	public Gauge expGauge;
	public abstract string Name {
		get;
	}
	public abstract Status TotalStatus {
		get;
	}
	public abstract List<Act> Acts {
		get;
	}
	public abstract void MotionDeath ();

	/// <summary>
	/// Active buffs; each owns a GameObject that is destroyed when the buff leaves this list.
	/// </summary>
	[HideInInspector]
	public List<Buff> buffs = new List<Buff> ();

	/// <summary>
	/// Manual acts start fully charged so they can be used at once, while auto acts start empty and
	/// must charge before they fire.
	/// </summary>
	public void ActCDReset() {
		foreach (var act in Acts.Where(a => !a.IsAuto)) {
			act.CurrentCD = act.CD;
		}
		foreach (var act in Acts.Where(a => a.IsAuto)) {
			act.CurrentCD = 0;
		}
	}
	/// <summary>
	/// Each tick refreshes the act's gauge. An auto act that has reached its CD fires and resets to
	/// zero, and acts that are still charging accumulate deltaTime.
	/// </summary>
	public void UpdateAct(float deltaTime, Avator targetAvator) {
		foreach (Act a in Acts) {
			if (a.gauge != null) {
				a.gauge.Set (a.CurrentCD, a.CD);
			}
			if (a.CurrentCD >= a.CD) {
				if (a.IsAuto) {
					a.CurrentCD = 0;
					DoAct (a, targetAvator);
				} else {
					// A ready manual act skips the increment, so its CurrentCD stays at or above
					// CD until something else consumes it.
					continue;
				}
			}
			a.CurrentCD += deltaTime;
		}
	}
	/// <summary>
	/// Expired buffs are collected first and removed after the loop, because removing from buffs
	/// while enumerating it would throw. The time is incremented after the check, so a buff is
	/// removed on the tick after it reaches AffectTime.
	/// </summary>
	public void UpdateBuff(float deltaTime) {
		List<Buff> removeTargetBuffs = new List<Buff> ();
		foreach (Buff b in buffs) {
			b.gauge.SetReverse (b.CurrentAffictTime, b.AffectTime);
			if (b.CurrentAffictTime >= b.AffectTime) {
				removeTargetBuffs.Add (b);
			}
			b.CurrentAffictTime += deltaTime;
		}
		foreach (Buff b in removeTargetBuffs) {
			buffs.Remove (b);
			Destroy (b.gameObject);
		}
	}
	public void RemoveBuffs() {
		foreach (Buff b in buffs) {
			Destroy (b.gameObject);
		}
		// A fresh list replaces the old one, so the destroyed buffs are no longer referenced here.
		buffs = new List<Buff> ();
	}
	/// <summary>
	/// Shows the act name, then applies the act by kind: attacks hit the target, ESCAPE does
	/// nothing here, restores act on this avatar, and any other kind becomes a buff with an aura
	/// lasting AffectTime.
	/// </summary>
	public void DoAct(Act act, Avator targetAvator){
		PopupSkill (act.Name);
		switch (act.kind) {
		case Act.Kind.ATTACK:
			Attack (act, targetAvator);
			MotionAttack ();
			if (this is EnemyAvator) {
				SoundMgr.instance.PlaySE ("attack01", 0);
			} else {
				SoundMgr.instance.PlaySE ("se_maoudamashii_battle14", 0);
			}
			break;
		case Act.Kind.ESCAPE:
			break;
		case Act.Kind.RESTORE_HP:
			// Restores a percentage of the maximum: HP 200 with Value 5 gives 10, and anything
			// that rounds down to zero becomes 1. The negative amount passed to ChangeHP raises
			// HP, capped at max.
			int hp = (int)(this.TotalStatus.HP * (act.Value / 100f));
			if (hp <= 0) {
				hp = 1;
			}
			ChangeHP (-hp);
			break;
		case Act.Kind.RESTORE_SP:
			int sp = (int)(this.TotalStatus.SP * (act.Value / 100f));
			if (sp <= 0) {
				sp = 1;
			}
			// A negative cost always passes ChangeSP's shortage check, so the restore always
			// applies, capped at max SP.
			ChangeSP (-sp);
			break;
		default:
			Buff buff = DungeonMgr.instance.battleMgr.GenBuffPanel (act);
			buffs.Add (buff);
			AttachGameObject (DungeonMgr.instance.battleMgr.buffAuraPrefab, act.AffectTime);
			break;
		}
	}

	public void Attack(Act act, Avator target) {
		// Damage is half of ATK (integer division) times a 0.6–1.0 roll times act.Value, minus a
		// quarter of the target's DEF, clamped to 1..99999. Example: ATK 100, roll 0.8, Value 1
		// and DEF 40 give 50*0.8 - 10 = 30.
		int dmg = Mathf.Clamp((int)((this.TotalStatus.ATK / 2) * Random.Range(0.6f,1.0f) * act.Value) - target.TotalStatus.DEF / 4, 1, 99999);
		bool isGuard = false;
		bool isEvade = false;
		bool isCrit = false;
		// Evade is capped at 70 percent. Guard is rolled only when evade fails, and it halves
		// damage, so 30 becomes 15.
		float evade = target.TotalStatus.Evade / 100f;
		if (evade >= 0.7f) {evade = 0.7f;};
		if (ProbabilityCalculator.Judge(evade)) {
			dmg = 0;
			isEvade = true;
		} else if (ProbabilityCalculator.Judge(target.TotalStatus.Guard / 100f)) {
			dmg = dmg / 2;
			isGuard = true;
		}
		// Only player attacks can crit, and the crit applies after evade or guard. The default
		// CritDmg of 200 doubles damage, so 15 becomes 30, while an evaded 0 stays 0.
		if (this is PlayerAvator) {
			if (ProbabilityCalculator.Judge(this.TotalStatus.CritPercent / 100f)) {
				dmg = (int)(dmg * this.TotalStatus.CritDmg / 100f);
				isCrit = true;
			}
		}
		target.ChangeHP (dmg);
		target.PopupDmg (dmg, isCrit, isEvade, isGuard);
		GameObject effect;
		if (isCrit) {
			effect = DungeonMgr.instance.battleMgr.critPrefab;
		} else {
			effect = DungeonMgr.instance.battleMgr.attackPrefab;
		}
		target.AttachGameObject (effect, 2f);

	}

	/// <summary>
	/// Positive values damage and negative values heal; the result is clamped to 0..max HP, so
	/// overkill stops at 0.
	/// </summary>
	public void ChangeHP(int dmg = 0) {
		CurrentHP = Mathf.Clamp (CurrentHP - dmg, 0, TotalStatus.HP);
		if (hpGauge != null) {
			hpGauge.Set(CurrentHP, TotalStatus.HP);
		}
	}

	/// <summary>
	/// Returns false with no change when CurrentSP is below the cost; otherwise it subtracts and
	/// clamps to 0..max SP.
	/// </summary>
	public bool ChangeSP(int val = 0) {
		if (CurrentSP < val) {
			return false;
		}
		CurrentSP = Mathf.Clamp (CurrentSP - val, 0, TotalStatus.SP);
		if (spGauge != null) {
			spGauge.Set(CurrentSP, TotalStatus.SP);
		}
		return true;
	}

	/// <summary>
	/// Exp goes to the global player. The gauge shows progress toward the next level, and the
	/// return value reports a level-up.
	/// </summary>
	public bool ChangeExp(int val = 0) {
		PlayerMgr player = GameMgr.instance.player;
		bool isLevelUp;
		if (player.AddExp (val)) {
			isLevelUp = true;
		} else {
			isLevelUp = false;
		}

		expGauge.Set (player.stats.level.currentExp, player.stats.level.nextLevelTotalExp);
		return isLevelUp;
	}

	/// <summary>
	/// The popup's colour and badge follow a precedence: evade, then guard, then crit, then
	/// restore, then uncoloured text.
	/// </summary>
	public void PopupDmg(int dmg, bool isCrit, bool isEvade, bool isGuard, bool isRestore = false) {
		GameObject popupDmgGo = Instantiate (DungeonMgr.instance.battleMgr.popupDmgPrefab);
		popupDmgGo.transform.SetParent (DungeonMgr.instance.battleMgr.battleInfoParent.transform, false);
		popupDmgGo.GetComponent<RectTransform> ().position = DungeonMgr.instance.cam.WorldToScreenPoint (transform.position);
		PopupDmg popupDmg = popupDmgGo.GetComponent<PopupDmg> ();
		if (isEvade) {
			popupDmg.dmg.text = "<color=yellow>" + dmg.ToString () + "</color>";
			popupDmg.evade.SetActive(true);
		} else if(isGuard) {
			popupDmg.dmg.text = "<color=lightblue>" + dmg.ToString () + "</color>";
			popupDmg.guard.SetActive(true);
		} else if (isCrit) {
			popupDmg.dmg.text = "<color=orange>" + dmg.ToString () + "</color>";
			popupDmg.crit.SetActive(true);
		} else if (isRestore) {
			popupDmg.dmg.text = "<color=yellow>" + dmg.ToString () + "</color>";
		} else {
			popupDmg.dmg.text = dmg.ToString ();
		}

		Sequence seq = DOTween.Sequence ();
		// The popup floats up 100 units with a horizontal offset (the int Random.Range excludes
		// 50, so -50..49) while shaking, then destroys itself when the sequence ends.
		Vector3 target = new Vector3 (popupDmgGo.transform.position.x + Random.Range(-50, 50), popupDmgGo.transform.position.y + 100f, 0f);
		seq.Append (popupDmgGo.transform.DOMove (target, 1f));
		seq.Join (popupDmgGo.transform.DOShakeScale(0.8f, 2f, 10, 90f));
		seq.AppendCallback (() => {
			Destroy(popupDmgGo);
		});
	}

	public void PopupSkill(string skillName) {
		DungeonMgr.instance.battleMgr.PopupSkillName (this.gameObject, skillName);
	}

	public void MotionAttack() {
		GetComponent<Animator> ().SetTrigger ("attack");
	}
	public void MotionRun() {
		GetComponent<Animator> ().SetBool ("run", true);
	}
	public void MotionStop() {
		GetComponent<Animator> ().SetBool ("run", false);
	}

	public bool IsAlive {
		get {
			return CurrentHP > 0;
		}
	}

	/// <summary>
	/// Parents a new instance under this avatar. A positive time schedules its destruction after a
	/// DOTween delay, while zero or less leaves it in place.
	/// </summary>
	public void AttachGameObject(GameObject go, float time = 0) {
		GameObject attachedGo = Instantiate (go);
		attachedGo.transform.SetParent (transform, false);
		if (time > 0) {
			Sequence seq = DOTween.Sequence ();
			seq.AppendInterval (time);
			seq.AppendCallback (() => {
				Destroy (attachedGo);
			});
		}
	}


}
