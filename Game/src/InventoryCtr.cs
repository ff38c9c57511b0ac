// The inventory panel: its info text describes a tapped act.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the info text for a tapped act with its name, grade, SP and cooldown in seconds; static
/// ActInfo builds it, and ShopCtr reuses it.
/// </summary>
public class InventoryCtr : MonoBehaviour {
	public static InventoryCtr instance;
	public Text info;

	void Awake() {
		instance = this;
	}

	public void ShowInfo(Act act) {
		info.text = ActInfo(act);
	}

	public static string ActInfo(Act act) {
		LocalizeMgr l = GameMgr.instance.localize;
		return act.Name + "\n" + l.Get("INFO_GRADE") + ":" + act.ValueToString() + " " + l.Get("INFO_SP") + ":" + act.SP + " " + l.Get("INFO_CD") + ":" + act.CD + "s";
	}
}
