/*
 * Plays a click sound and passes the tapped cell's GameObject to DungeonMgr.TapCell.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Cell : MonoBehaviour, IPointerClickHandler {

	public void OnPointerClick(PointerEventData eventData)
	{
		SoundMgr.instance.PlaySE("button05", 0);
		DungeonMgr.instance.TapCell(this.gameObject);
	}
}
