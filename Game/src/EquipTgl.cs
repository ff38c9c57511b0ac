// An equipment entry showing the item's image and coloured name.
using UnityEngine;
using UnityEngine.UI;

public class EquipTgl : MonoBehaviour {
	public Image img;
	public Text nameTxt;
	[HideInInspector]
	public Equip equip;

	public void InitDungeon(Equip equip) {
		this.equip = equip;
		img.sprite = equip.GetSprite;
		nameTxt.text = equip.NameWithColor;
	}
}
