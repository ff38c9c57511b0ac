// The shop panel: its info text describes a tapped act.
using UnityEngine;
using UnityEngine.UI;

public class ShopCtr : MonoBehaviour {
	public static ShopCtr instance;
	public Text info;

	void Awake() {
		instance = this;
	}

	public void ShowInfo(Act act) {
		info.text = InventoryCtr.ActInfo(act);
	}
}
