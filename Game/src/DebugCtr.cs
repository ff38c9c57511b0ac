/*
 * Debug panel. After a 30-frame warm-up, Update shows player and enemy ATK/DEF during a battle and
 * "No battle" otherwise. Its public methods directly change player stats, inventory, exp, money
 * and dungeon state. Some of them save through GameMgr.instance.save and some do not, so only the
 * saving ones persist their changes.
 */
using UnityEngine;
using System.Collections.Generic;
using Google2u;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class DebugCtr : MonoBehaviour {
	public Text stats;
	int frameCount = 0;
	Avator playerAvator;
	Avator enemyAvator;

	BattleMgr bmgr;

	void Start () {
	}

	void Update() {
		// Reading starts once frameCount reaches 30; after that the counter keeps rising and the
		// text refreshes every frame.
		if (frameCount < 30) {
			frameCount++;
			return;
		}
		bmgr = DungeonMgr.instance.battleMgr;
		if (bmgr != null) {
			if (bmgr.currentState == BattleMgr.States.BATTLE) {
				stats.text =  "A:" + bmgr.playerAvator.TotalStatus.ATK + " D:" + bmgr.playerAvator.TotalStatus.DEF + "\n" +
				"VS A:" + bmgr.enemyAvator.TotalStatus.ATK + " D:" + bmgr.enemyAvator.TotalStatus.DEF;
			} else {
				stats.text =  "No battle";
			}
		}
		frameCount++;
	}

	/// <summary>
	/// Clears total exp, then calls AddExp with zero so the player's exp handling runs on the reset
	/// total.
	/// </summary>
	public void ExpZero() {
		GameMgr.instance.player.stats.TotalExp = 0;
		GameMgr.instance.player.AddExp (0);
	}

	public void AddExp(int val) {
		GameMgr.instance.player.AddExp (val);
	}

	public void RemoveEquips() {
		GameMgr.instance.inventory.inventory = new List<Equip> ();
		GameMgr.instance.player.AllUnEquip ();
	}
	/// <summary>
	/// Grants the exp and money of a random enemy from the current depth's enemy list without a
	/// battle, shows a notification, and saves the player stats.
	/// </summary>
	public void KillEnemyCurrentDepth() {
		Depth depth = new Depth(GameMgr.instance.db.FindDepth(DungeonMgr.instance.currentMap.depthId));
		EnemyDBRow enemyRow = GameMgr.instance.db.FindEnemy(Enhancer.PickRandom(depth.enemyIds));
		int exp = enemyRow._exp;
		int money = enemyRow._money;
		GameMgr.instance.player.AddExp (exp);
		GameMgr.instance.player.stats.Money += money;
		GameMgr.instance.Nortification("EXP:" + exp + " $:" + money, false, null);
		GameMgr.instance.save.SavePlayerStats ();
	}
	public void GetTreasure(bool isRare) {
		DungeonMgr.instance.GetTreasure (isRare);
	}
	public void StairDown() {
		DungeonMgr.instance.NextDepth (null);
	}
	public void InstantEndOfLife() {
		GameMgr.instance.player.stats.RemainDate = 0;
	}
	public void AddRemainDate() {
		GameMgr.instance.player.stats.RemainDate++;
		GameMgr.instance.save.SavePlayerStats ();
		GameMgr.instance.save.SaveUnlock ();
	}
	public void SetRemainDate(int remainDay) {
		GameMgr.instance.player.stats.RemainDate = remainDay;
		GameMgr.instance.save.SavePlayerStats ();
	}
	public void Restore() {
		DungeonMgr.instance.Restore ();
	}
	/// <summary>
	/// Replaces the cleared set with ids 1 through 7, without saving.
	/// </summary>
	public void AllPlaceClear() {
		PlayerStats ps = GameMgr.instance.player.stats;
		ps.clearedPlaceIds = new HashSet<int>();
		ps.clearedPlaceIds.Add (1);
		ps.clearedPlaceIds.Add (2);
		ps.clearedPlaceIds.Add (3);
		ps.clearedPlaceIds.Add (4);
		ps.clearedPlaceIds.Add (5);
		ps.clearedPlaceIds.Add (6);
		ps.clearedPlaceIds.Add (7);
	}
	public void AddPoint(int point) {
		GameMgr.instance.player.stats.Point += point;
	}
	public void ShowInterstitial() {
		GameMgr.instance.ShowInterstitial ();
	}
	/// <summary>
	/// Shows an ad only when Advertisement reports one is ready; otherwise nothing happens.
	/// </summary>
	public void ShowCM() {
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		}
	}
}
