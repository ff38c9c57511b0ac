// The damage number that pops up in battle, with its evade, guard and crit marks.
using UnityEngine;
using UnityEngine.UI;

public class PopupDmg : MonoBehaviour {
	public Text dmg;
	public GameObject evade;
	public GameObject guard;
	public GameObject crit;
}
