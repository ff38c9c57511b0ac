/*
 * Skill built from a database row, with the name chosen by the localization language and the kind
 * cast from a numeric id. CurrentCD counts toward CD, GetPercent returns that ratio, and
 * ValueToString turns Value into a letter grade.
 */
using UnityEngine;

public class Act {
	public enum Kind {
		ESCAPE,
		ATTACK,
		RESTORE_HP,
		RESTORE_SP,
		BUFF_ATK,
		BUFF_DEF,
		BUFF_CRITPERCENT,
		BUFF_CRITDMG,
		BUFF_EVADE,
		BUFF_GUARD,
	}

	public Act(Google2u.ActDBRow r) {
		ID = r._actId;
		if(GameMgr.instance.localize.IsJapanese)  {
			Name = r._name;
		}
		else {
			Name = r._name_en;
		}
		CD = r._cd;
		Value = r._value;
		// The row's id must follow the enum order, where ESCAPE is 0.
		kind = (Kind)r._kindId;
		IsAuto = r._isAuto;
		SP = r._sp;
		Image = r._image;
		AffectTime = r._time;
	}
		
	public int ID {
		get; set;
	}

	public string Name {
		get; set;
	}

	public float CD {
		get; set;
	}

	public float CurrentCD {
		get; set;
	}
		
	public bool IsAuto {
		get; set;
	}

	public int SP {
		get; set;
	}

	public int AffectTime {
		get; set;
	}

	public string Image {
		get; set;
	}

	public Kind kind {
		get; set;
	}

	public float Value {
		get; set;
	}

	public Gauge gauge;

	public float GetPercent() {
		return CurrentCD / CD;
	}

	public string ValueToString() {
		// Attack values are graded on a multiplier scale: 1.25 is not below 1.2 but is below 1.3,
		// so it gives C.
		if(kind == Kind.ATTACK) {
			if(Value < 0.8f) return "E";
			if(Value < 1f)   return "E+";
			if(Value < 1.1f) return "D";
			if(Value < 1.2f) return "D+";
			if(Value < 1.3f) return "C";
			if(Value < 1.4f) return "C+";
			if(Value < 1.5f) return "B";
			if(Value < 1.6f) return "B+";
			if(Value < 1.7f) return "A";
			if(Value < 1.8f) return "A+";
			if(Value < 1.9f) return "S";
			return "SS";
		}
		else {
			// All other kinds use a larger scale: 60 gives A, and 150 or more gives SSS.
			if(Value < 30) return "C";
			if(Value < 50) return "B";
			if(Value < 80) return "A";
			if(Value < 100) return "S";
			if(Value < 150) return "SS";
			return "SSS"; 
		}
	}

	public Sprite GetSprite {
		get {
			return Resources.Load<Sprite>("Skill/" + Image);
		}
	}
}
