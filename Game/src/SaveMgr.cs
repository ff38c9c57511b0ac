/*
 * Writes pieces of game state to storage through ES2.Save, each under a fixed string key, and
 * deletes the saved map. Player stats and unlocks have a second pair of keys, so SaveBackup keeps
 * a copy apart from the main save.
 */
using UnityEngine;

public class SaveMgr : MonoBehaviour {

	public static string PLAYER = "pl?tag=player";
	public static string UNLOCK = "pl?tag=unlock";
	public static string PLAYER2 = "pl2?tag=player";
	public static string UNLOCK2 = "pl2?tag=unlock";
	public static string EQUIP = "eq";	
	public static string MAP = "mp";
	public static string SHOP = "sp";

	public static string VOLUME = "mi?tag=volume";
	public static string LANG = "mi?tag=lang";
	public static string REVIEW = "mi?tag=review";
	public static string CLEAR = "mi?tag=clear";
	
	public void SaveEquip()
	{		
		ES2.Save(GameMgr.instance.inventory.inventory,EQUIP);
	}

	public void SavePlayerStats()
	{
		ES2.Save(GameMgr.instance.player.stats,PLAYER);
	}

	public void SaveUnlock()
	{
		ES2.Save(GameMgr.instance.player.unlocks,UNLOCK);
	}

	public void SaveBackup()
	{
		ES2.Save(GameMgr.instance.player.stats,PLAYER2);
		ES2.Save(GameMgr.instance.player.unlocks,UNLOCK2);
	}

	public void SaveMap()
	{
		ES2.Save(DungeonMgr.instance.currentMap,MAP);
	}

	public void DeleteMap()
	{
		ES2.Delete(MAP);
	}
	
	public void SaveShop()
	{
		ES2.Save(GameMgr.instance.inventory.shopProducts,SHOP);
	}

	public void SaveVol()
	{
		// The order is BGM then SE, so whatever reads this list must use index 0 for BGM.
		System.Collections.Generic.List<float> vol = new System.Collections.Generic.List<float>();
		vol.Add(SoundMgr.instance.BGMVolume());
		vol.Add(SoundMgr.instance.SEVolume());
		ES2.Save(vol,VOLUME);
	}

	public void SaveLang()
	{		
		// Stored as the enum's integer value: JAPANESE is 0 and ENGLISH is 1.
		ES2.Save((int)GameMgr.instance.localize.langType,LANG);
	}
	
	public void SaveReview()
	{	
		ES2.Save(GameMgr.instance.player.reviewed,REVIEW);
	}

	public void SaveClear()
	{	
		ES2.Save(GameMgr.instance.isCleared,CLEAR);
	}
}
