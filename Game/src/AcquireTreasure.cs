/*
 * Treasure chest UI: Init shows the closed normal or rare sprite, and Open swaps to the opened
 * sprite and spawns a hidden equipment toggle under the chest. A DOTween sequence shows the toggle
 * after poptime seconds and hides the chest image after another poptime. Tapping the toggle shows
 * a notification with the equipment's name and text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AcquireTreasure : MonoBehaviour {
	public Sprite normalImg;
	public Sprite rareImg;
	public Sprite normalOpenImg;
	public Sprite rareOpenImg;
	public Image treasureImg;
	public GameObject equipTglPrefab;

	private Equip equip;
	private bool isRare;

	public void Init(Equip equip, bool isRare = false) {
		this.equip = equip;
		this.isRare = isRare;

		if(isRare) {
			treasureImg.sprite = rareImg;
		}
		else {
			treasureImg.sprite = normalImg;
		}
	}

	public void Open(float poptime) {
		if(isRare) {
			treasureImg.sprite = rareOpenImg;
		}
		else {
			treasureImg.sprite = normalOpenImg;
		}
		GameObject tgl = Instantiate(equipTglPrefab);
		tgl.SetActive(false);
		tgl.GetComponent<Button>().onClick.AddListener(() => TapShow());
		tgl.transform.SetParent(transform, false);
		tgl.GetComponent<EquipTgl>().InitDungeon(equip);

		DOTween.Sequence()
			.AppendInterval(poptime)
			.AppendCallback(() => {
				// The checks skip the delayed step if the object was destroyed before the callback
				// runs.
				if(tgl != null) 
					tgl.SetActive(true);
			})
		.AppendInterval(poptime)
			.AppendCallback(() => {
				if(treasureImg != null) 
					treasureImg.gameObject.SetActive(false);
			});

	}

	public void TapShow() {
		NortificationCtr.instance.Show(equip.NameWithColor + " " + equip.ToString(), equip.affix.IsRare, equip.GetSprite);
	}
}
