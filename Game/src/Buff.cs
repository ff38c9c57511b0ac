/*
 * Timed stat buff component. Init builds a new Status in which only the field for the act's buff
 * kind gets the act's value, and it picks a gauge icon by kind. AffectTime is copied from the act;
 * CurrentAffictTime is not set here.
 */
using UnityEngine;
using UnityEngine.UI;

public class Buff : MonoBehaviour{
	public int ID{ 
		get; set; 
	}
	public string Name {
		get; set;
	}
	public float AffectTime{
		get; set;
	}
	public float CurrentAffictTime{
		get; set;
	}
	public Status status;
	public Gauge gauge;
	public Image gaugeImg;

	public void Init(Act act) {
		Status status = new Status();
		if(act.kind == Act.Kind.BUFF_ATK) {
			// The cast truncates, so a Value of 12.7 becomes 12.
			status.ATKMod = (int)act.Value;
		}
		else if(act.kind == Act.Kind.BUFF_DEF) {
			status.DEFMod = (int)act.Value;
		}
		else if(act.kind == Act.Kind.BUFF_CRITPERCENT) {
			status.RowCritPercent = (int)act.Value;
		}
		else if(act.kind == Act.Kind.BUFF_CRITDMG) {
			status.RowCritDmg = (int)act.Value;
		}
		else if(act.kind == Act.Kind.BUFF_EVADE) {
			status.Evade = (int)act.Value;
		}
		else if(act.kind == Act.Kind.BUFF_GUARD) {
			status.Guard = (int)act.Value;
		}
		// Kinds that are not buffs leave the new Status at its defaults.
		this.status = status;
		gaugeImg.sprite = GetSprite(act.kind);
		AffectTime = act.AffectTime;
	}

	public Sprite GetSprite(Act.Kind kind) {
		string path;
		switch(kind) {
		case Act.Kind.BUFF_ATK:
			path = "s_011";
			break;
		case Act.Kind.BUFF_DEF:
			path = "s_032";
			break;
		case Act.Kind.BUFF_CRITDMG:
			path = "s_051";
			break;
		case Act.Kind.BUFF_CRITPERCENT:
			path = "s_065";
			break;
		case Act.Kind.BUFF_GUARD:
			path = "s_118";
			break;
		case Act.Kind.BUFF_EVADE:
			path = "s_142";
			break;
		default:
			print("NOTFOUNDBUFF");
			path = string.Empty;
			break;
		}
		// Every buff icon loads from the Skill folder in Resources, the same folder that
		// Act.GetSprite uses.
		return Resources.Load<Sprite>("Skill/" + path);
	}
}
