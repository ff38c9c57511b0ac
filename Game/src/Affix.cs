/*
 * Equipment modifier built from a database row: a localized name, a rarity, a Status from the row,
 * and one Act if the row's act id is positive. The parameterless constructor makes a Normal affix
 * with an empty Status. Any rarity above Normal counts as rare.
 */
using Google2u;

public class Affix {
	public enum Rarity {
		Normal,
		Magic,
		Rare,
		Legend,
	}

	public int ID{ 
		get; set; 
	}
	public string Name {
		get; set;
	}
	public Rarity rarity;
	public Status status;
	public System.Collections.Generic.List<Act> acts = new System.Collections.Generic.List<Act>();

	public bool IsRare {
		get{
			if(rarity != Rarity.Normal)
				return true;
			else
				return false;
		}
	}
	public Affix(AffixDBRow r) {
		ID = r._affixId;
		if(GameMgr.instance.localize.IsJapanese) {
			Name = r._name;
		}
		else {
			Name = r._name_en +" ";
		}
		rarity = (Rarity)r._rarity;
		status = new Status(r);

		if(r._actId > 0) {
			acts.Add(new Act(GameMgr.instance.db.FindAct(r._actId)));
		}

	}

	public Affix() {
		ID = 0;
		rarity = Rarity.Normal;
		status = new Status();
	}
}
