/*
 * Holds integer stats: base values, percentage modifiers, and guard, evade and crit bonuses. HP,
 * ATK and DEF are derived by applying the modifiers to the bases. Add sums another Status into
 * this one field by field, and Multiple scales only the bases. ToString lists positive bases on
 * one line and positive affixes on a second.
 */
using Google2u;

public class Status {
	public Status(PlayerDBRow r) {
		BaseHP = r._hp;
		SP = r._sp;
		BaseATK = r._atk;
		BaseDEF = r._def;
	}
	public Status(EnemyDBRow r) {
		BaseHP = r._hp;
		BaseATK = r._atk;
		BaseDEF = r._def;
	}
	public Status(AffixDBRow r) {
		HPMod = r._hpMod;
		ATKMod = r._atkMod;
		DEFMod = r._defMod;
		Guard = r._guard;
		Evade = r._evade;
		RowCritDmg = r._critDmg;
		RowCritPercent = r._critPercent;
	}

    public Status() {
	}

	public int ID { get; set; }
	public int BaseHP { get; set; }
	public int SP { get; set; }
	public int BaseATK { get; set; }
	public int BaseDEF { get; set; }
	public int HPMod { get; set; }
	public int ATKMod { get; set; }
	public int DEFMod { get; set; }
	public int Guard { get; set; }
	public int Evade { get; set; }
	public int RowCritDmg { get; set; }
	/// <summary>
	/// Adds a base of 200, so with no bonus a crit doubles damage, and a bonus of 50 makes it 250%.
	/// </summary>
	public int CritDmg { 
		get { 
			return RowCritDmg + 200;
		}
	}
	public int RowCritPercent { get; set; }
	/// <summary>
	/// Base crit chance is 10%, so a bonus of 5 gives 15.
	/// </summary>
	public int CritPercent {
		get {
			return RowCritPercent + 10;
		}
	}

	/// <summary>
	/// Example: BaseHP 200 and HPMod 25 give 250, with the result truncated toward zero.
	/// </summary>
	public int HP {
		get {
			return (int)(BaseHP * (1 + HPMod / 100.0f));
		}
	}
	public int ATK{
		get {
			return (int)(BaseATK * (1 + ATKMod / 100.0f));
		}
	}
	public int DEF{
		get {
			return (int)(BaseDEF * (1 + DEFMod / 100.0f));
		}
	}

	/// <summary>
	/// A null argument is ignored, and ID is never summed.
	/// </summary>
	public void Add(Status s) {
		if (s == null) {
			return;
		}
		BaseHP += s.BaseHP;
		SP += s.SP;
		BaseATK += s.BaseATK;
		BaseDEF += s.BaseDEF;

		HPMod += s.HPMod;
		ATKMod += s.ATKMod;
		DEFMod += s.DEFMod;

		Guard += s.Guard;
		Evade += s.Evade;

		RowCritDmg += s.RowCritDmg;
		RowCritPercent += s.RowCritPercent;
	}

	/// <summary>
	/// Truncates: BaseHP 55 times 1.5 gives 82. SP and the modifiers are left unchanged.
	/// </summary>
	public void Multiple(float v) {
		BaseHP = (int)(BaseHP * v);
		BaseATK = (int)(BaseATK * v);
		BaseDEF = (int)(BaseDEF * v);
	}

	bool withAffix() {
		return HPMod > 0 || ATKMod > 0 || DEFMod > 0 ||
			Guard > 0 || Evade > 0 || RowCritDmg > 0 || RowCritPercent > 0;
	}

	public override string ToString() {
		bool isJapanese = GameMgr.instance.localize.IsJapanese;

		string statusTxt = string.Empty;
		if (BaseHP > 0) {
			statusTxt += "HP:" + BaseHP + " ";
		}
		if (BaseATK > 0) {
			statusTxt += "ATK:" + BaseATK + " ";
		}
		if (BaseDEF > 0) {
			statusTxt += "DEF:" + BaseDEF + " ";
		}
		// Without any positive affix, only the base line is returned, with no newline.
		if (withAffix ()) {
			statusTxt += "\n";
		} else {
			return statusTxt;
		}

		if (HPMod > 0) {
			statusTxt += "HP:" + HPMod + "% ";
		}
		if (ATKMod > 0) {
			statusTxt += "ATK:" + ATKMod + "% ";
		}
		if (DEFMod > 0) {
			statusTxt += "DEF:" + DEFMod + "% ";
		}
		if (Guard > 0) {
			if (isJapanese) {
				statusTxt += "ガード:" + Guard + "% ";
			} else {
				statusTxt += "Guard:" + Guard + "% ";
			}
		}
		if (Evade > 0) {
			if (isJapanese) {
				statusTxt += "回避:" + Evade + "% ";
			} else {
				statusTxt += "Evade:" + Evade + "% ";
			}
		}
		if (RowCritDmg > 0) {
			if (isJapanese) {
				statusTxt += "必殺ダメ:" + RowCritDmg + "% ";
			} else {
				statusTxt += "CritDmg:" + RowCritDmg + "% ";
			}
		}
		if (RowCritPercent> 0) {
			if (isJapanese) {
				statusTxt += "必殺率:" + RowCritPercent + "% ";
			} else {
				statusTxt += "Crit:" + RowCritPercent + "% ";
			}
		}
		return statusTxt;
	}
}
