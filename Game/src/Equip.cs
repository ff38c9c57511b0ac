// An equipment item: kind, name, random affix and the summed status; saved in lists by ES2.
using UnityEngine;
using Google2u;

/// <summary>
/// GenEquip builds an item from a table row plus a random affix; NameWithColor and GetSprite read
/// that item for display.
/// </summary>
public class Equip {
	public enum Kind {
		Weapon,
		Shield,
		Helm,
		Armor,
		Accessory,
		Boots,
	}

	public Kind kind;
	public string name;
	public int level;
	public Affix affix;
	public Status totalStatus;
	public EquipBodyArea.Parts equippedParts;
	public string image;

	public static Equip GenEquip(EquipDBRow row, bool isRare = false) {
		Equip e = new Equip();
		// The row's number is cast to Kind without a range check.
		e.kind = (Kind)row._kind;
		e.name = GameMgr.instance.localize.IsJapanese ? row._name : row._name_en;
		e.level = row._level;
		e.image = row._image;
		e.affix = new Affix(GameMgr.instance.db.FindRandomAffix(isRare));
		e.totalStatus = new Status();
		// Base HP, ATK and DEF come from the row, and the affix's status is added on top.
		e.totalStatus.BaseHP = row._hp;
		e.totalStatus.BaseATK = row._atk;
		e.totalStatus.BaseDEF = row._def;
		e.totalStatus.Add(e.affix.status);
		return e;
	}

	public string NameWithColor {
		get {
			// The colour is picked by affix rarity 0 to 3; the shown name is the affix name
			// followed by the item name.
			string[] colors = {"white", "cyan", "yellow", "orange"};
			return "<color=" + colors[(int)affix.rarity] + ">" + affix.Name + name + "</color>";
		}
	}

	public Sprite GetSprite {
		get {
			return Resources.Load<Sprite>("Equip/" + image);
		}
	}

	public override string ToString() {
		return totalStatus.ToString();
	}
}

/// <summary>
/// Pairs a body part with the equip worn there.
/// </summary>
public class EquipBodyArea {
	public enum Parts {
		None,
		Head,
		RightHand,
		Body,
		Neck,
		LeftHand,
		Legs,
	}

	public Parts bodyPart;
	public Equip equip;

	public EquipBodyArea(Parts part, Equip equip) {
		bodyPart = part;
		this.equip = equip;
	}
}
