/*
 * Button for one Act: auto acts get a disabled Button component, and manual acts show their SP
 * cost. Tap uses the act and ShowInfo opens its details.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActBtn : MonoBehaviour {
	private Act act;
	public Image img;
	public Text needSP;

	public void Init(Act act, bool isAuto) {
		this.act = act;
		if(isAuto) {
			GetComponent<Button>().enabled = false;
		}
		else {
			needSP.text = act.SP + " SP";
			needSP.gameObject.SetActive(true);
		}
		img.sprite = act.GetSprite;
	}

	public void InitTgl(Act act) {
		this.act = act;
		img.sprite = act.GetSprite;
	}

	public void Tap() {
		SoundMgr.instance.PlayButtonSE();
		// The act needs a full cooldown and a successful SP change. Only then does it run against
		// the enemy and reset the cooldown; otherwise a localized notice is shown.
		if(act.CurrentCD >= act.CD) {
			if(DungeonMgr.instance.battleMgr.playerAvator.ChangeSP(act.SP)) {
				DungeonMgr.instance.battleMgr.playerAvator.DoAct(act,DungeonMgr.instance.battleMgr.enemyAvator);
				act.CurrentCD = 0;
			}
			else {
				GameMgr.instance.Nortification(GameMgr.instance.localize.Get("NOT_SP"), false, null);
			}
		}
		else {
			GameMgr.instance.Nortification(GameMgr.instance.localize.Get("NOT_CD"), false, null);
		}
	}

	public void ShowInfo() {
		// Info goes to the active inventory or shop screen, with inventory checked first.
		if(InventoryCtr.instance != null && InventoryCtr.instance.gameObject.activeInHierarchy) {
			InventoryCtr.instance.ShowInfo(act);
		}
		else if(ShopCtr.instance != null && ShopCtr.instance.gameObject.activeInHierarchy) {
			ShopCtr.instance.ShowInfo(act);
		}
	}
}
