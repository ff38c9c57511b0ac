/*
 * Holds the player's run state and the unlocks that span runs, and drives equipping, money,
 * points, experience and the countdown of days until the world ends. Init loads the character's
 * name, status, acts and level from the player database row; stats and unlocks are passed in or
 * rebuilt. Each equipped item is recorded both in equippedBodyArea and in the item's own
 * equippedParts field. The inventory is saved with those markers, and LoadEquip rebuilds the list
 * from them. The final score comes from a fixed table indexed by the kills at the last place.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Player 1 is unlocked from Init onward. Difficulty unlocks are not stored: DoUnlock ignores them
/// and HaveUnlock reports false for them.
/// </summary>
public class Unlocks
{
	public enum UnlockType{
		Difficulty,
		Player,
		EndDate,
	}
	public HashSet<int> playerIds;
	public HashSet<int> dateEnhanceIds;

	public void Init()
	{
		playerIds = new HashSet<int>();
		playerIds.Add(1);
		dateEnhanceIds = new HashSet<int>();
	}

	public void DoUnlock(UnlockType unlockType,int id)
	{
		if(unlockType == UnlockType.Player){
			playerIds.Add(id);			
		}else if(unlockType == UnlockType.EndDate){			
			dateEnhanceIds.Add(id);
		}
	}

	public bool HaveUnlock(UnlockType unlockType,int id)
	{
		if(unlockType == UnlockType.Player){
			return playerIds.Contains(id);
		}else if(unlockType == UnlockType.EndDate){			
			return dateEnhanceIds.Contains(id);
		}
		return false;
	}
}


public class PlayerStats 
{
	public int ID{
		get;set;
	}

	public int Point{
		get;set;
	}

	public int Money{
		get;set;
	}

	public int TotalExp{
		get;set;
	}

	public int RemainDate{
		get;set;
	}

	public Status rowStatus;		
	public List<Act> playerActs;
	public Level level = new Level();
	public HashSet<int> clearedPlaceIds;

	public enum Difficult
	{
		Normal,
		Hard,
		Hell,		
		Abnormal,
		Death,	
	}

	/// <summary>
	/// Any value not listed falls back to the Normal factor, 0.7.
	/// </summary>
	public static float ConvertDifficultToStrength(Difficult difficult)
	{
		switch(difficult)
		{
			case Difficult.Normal: return 0.7f;
			case Difficult.Hard: 	return 0.9f;
			case Difficult.Hell: 	return 1.0f;
			case Difficult.Abnormal: 	return 1.1f;
			case Difficult.Death: 	return 1.3f;		
		}

		return 0.7f;		
	}
}

public class PlayerMgr : MonoBehaviour {

	private const int defaultWorldEndDate = 3;
	
	[HideInInspector]
	public int CurrentPlaceId{
		get;set;
	} = 1;
	
	public PlayerStats stats;
	public Unlocks unlocks;

	[HideInInspector]
	public string avatorType;
	[HideInInspector]
	public string Name;
	[HideInInspector]
	public bool reviewed;

	public List<EquipBodyArea> equippedBodyArea = new List<EquipBodyArea>();

	/// <summary>
	/// stats must be assigned before Init(row) runs, because that overload writes into it. An ID of
	/// 0 skips the database reload and keeps the stats as passed.
	/// </summary>
	public void Init(PlayerStats stats,Unlocks unlocks)
	{
		this.stats = stats;
		if(stats.ID != 0){
			var player = GameMgr.instance.db.FindPlayer(stats.ID);
			Init(player);
		}
		this.unlocks = unlocks;			
	}

	/// <summary>
	/// Keeps the earned Point across the reset. It then overwrites InitStats' RemainDate with
	/// TotalWorldEndDate, which reads unlocks, so unlocks must already be set.
	/// </summary>
	public void Init(int id)
	{
		equippedBodyArea = new List<EquipBodyArea>();
		int point = 0;
		if(stats != null)
		{
			point = stats.Point;
		}
		
		InitStats();			
		stats.Point = point;
		stats.RemainDate = TotalWorldEndDate;		

		var player = GameMgr.instance.db.FindPlayer(id);
		Init(player);					
	}

	/// <summary>
	/// For example, a total of 3 days with 1 remaining gives 2.
	/// </summary>
	public int ElapsedDate()
	{	
		return TotalWorldEndDate - stats.RemainDate;
	}

	/// <summary>
	/// Three base days plus one for each EndDate unlock; two unlocks give 5.
	/// </summary>
	public int TotalWorldEndDate{
		get{
			return unlocks.dateEnhanceIds.Count + defaultWorldEndDate;
		}		
	}

	/// <summary>
	/// A new PlayerStats starts at 0 money, so a fresh run holds 300.
	/// </summary>
	public void InitStats()
	{
		stats = new PlayerStats();		
		stats.clearedPlaceIds = new HashSet<int>();
		stats.RemainDate = 10;				
		CurrentPlaceId = 1;
		stats.Money += 300;
	}

	/// <summary>
	/// LevelUp runs here so that stats.level matches TotalExp before the status is rebuilt from the
	/// row.
	/// </summary>
	private void Init(Google2u.PlayerDBRow r)
	{
		if(GameMgr.instance.localize.IsJapanese){
			Name = r._name;
		}else{
			Name = r._name_en;
		}
		stats.ID = r._playerId;
		avatorType = r._avatorType;
		LevelUp();		
		stats.rowStatus = new Status(r);
		stats.playerActs = new List<Act>();
		foreach(int actId in r._actIds){
			stats.playerActs.Add(new Act(GameMgr.instance.db.FindAct(actId)));
		}
	}

	/// <summary>
	/// Returns false when the place was already cleared, because HashSet.Add does not add
	/// duplicates.
	/// </summary>
	public bool AddClearPlace(int id)
	{
		return stats.clearedPlaceIds.Add(id);
	}

	public Equip ExistEquipByBodyArea(EquipBodyArea.Parts part)
	{
		var item = equippedBodyArea.FirstOrDefault(e => e.bodyPart == part);
		if(item != null){
			return item.equip;
		}

		return null;
	}

	/// <summary>
	/// Each slot takes the first item of its Stronger ordering. Each SetEquip call saves, so this
	/// saves once per slot that gets an item.
	/// </summary>
	public void AutoEquip()
	{
		List<EquipBodyArea.Parts> list = new List<EquipBodyArea.Parts>();
		list.Add(EquipBodyArea.Parts.RightHand);
		list.Add(EquipBodyArea.Parts.LeftHand);
		list.Add(EquipBodyArea.Parts.Head);		
		list.Add(EquipBodyArea.Parts.Body);	
		list.Add(EquipBodyArea.Parts.Neck);	
		list.Add(EquipBodyArea.Parts.Legs);	

		foreach(var l in list)
		{
			var inventory = GameMgr.instance.inventory.Sort(l,InventoryMgr.SortType.Stronger);
			if(inventory.Count >= 1)
			{	
				SetEquip(l,inventory.Take(1).Single());				
			}
		}
	}

	/// <summary>
	/// Unequipping first keeps at most one entry per slot. Setting equippedParts on the item is
	/// what lets the saved inventory restore the slot later.
	/// </summary>
	public void SetEquip(EquipBodyArea.Parts bodypart,Equip e)
	{					
		UnEquip(bodypart);
		e.equippedParts = bodypart;		
		equippedBodyArea.Add(new EquipBodyArea(bodypart,e));		
		GameMgr.instance.save.SaveEquip();
	}

	/// <summary>
	/// Clears the marker on the first entry for the slot, then drops every entry for it.
	/// </summary>
	public void UnEquip(EquipBodyArea.Parts bodypart)
	{					
		foreach(var e in equippedBodyArea)
		{
			if(e.bodyPart == bodypart){
				e.equip.equippedParts = EquipBodyArea.Parts.None;
				break;
			}
		}
		equippedBodyArea.RemoveAll( eb => eb.bodyPart == bodypart);					
	}

	/// <summary>
	/// Unlike SetEquip, this does not save the inventory.
	/// </summary>
	public void AllUnEquip()
	{	
		foreach(var e in equippedBodyArea)
		{
			e.equip.equippedParts = EquipBodyArea.Parts.None;			
		}	
		equippedBodyArea = new List<EquipBodyArea>();			
	}

	public bool AlreadyEquipped(Equip equip)
	{
		return equippedBodyArea.Any(e => e.equip.Equals(equip));		
	}

	/// <summary>
	/// If two items carry the same slot marker, the later one wins, and SetEquip's unequip clears
	/// the earlier item's marker.
	/// </summary>
	public void LoadEquip()
	{
		foreach(var e in GameMgr.instance.inventory.inventory)
		{
			if(e.equippedParts != EquipBodyArea.Parts.None){
				SetEquip(e.equippedParts,e);
			}
		}
	}

	/// <summary>
	/// The base is the row status plus the level status, built fresh on each call, and each
	/// equipped item's totalStatus is added on top.
	/// </summary>
	public Status EquippedStatus()
	{		
		var status = NoEquippedStatus();		
		foreach(var e in equippedBodyArea)
		{
			status.Add(e.equip.totalStatus);
		}
		return status;
	}

	public Status NoEquippedStatus()
	{		
		Status status = new Status();
		status.Add(stats.rowStatus);
		status.Add(stats.level.status);
		return status;
	}

	/// <summary>
	/// The character's own acts come first, then the affix acts of each equipped item in the order
	/// they were equipped; duplicates are kept.
	/// </summary>
	public List<Act> Acts()
	{
		List<Act> acts = new List<Act>();
		foreach(var a in stats.playerActs)
		{
			acts.Add(a);
		}
		foreach(var e in equippedBodyArea)
		{
			foreach(var a in e.equip.affix.acts)
			{
				acts.Add(a);
			}
		}
		return acts;
	}

	/// <summary>
	/// Deducts only when the full amount is available; otherwise money is unchanged and the result
	/// is false.
	/// </summary>
	public bool SpentMoney(int val)
	{
		if(stats.Money >= val){
			stats.Money -= val;
			return true;
		}
		return false;
	}
	
	public bool SpentPoint(int val)
	{
		if(stats.Point >= val){
			stats.Point -= val;
			return true;
		}
		return false;
	}

	public bool AddExp(int val)
	{
		stats.TotalExp += val;
		if(LevelUp()){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Looks up the level for the current TotalExp and reports whether its value differs from the
	/// level held before.
	/// </summary>
	private bool LevelUp()
	{
		bool gainLevel = false;		
		var newLevel = GameMgr.instance.db.FindLevel(stats.TotalExp);
		if(this.stats.level.value != newLevel.value){
			gainLevel = true;
		}
		this.stats.level = newLevel;
		return gainLevel;
	}

	/// <summary>
	/// RemainDate can fall below zero; EndOfLife treats any value of 0 or less as the end.
	/// </summary>
	public void OneDateElapse()
	{
		--stats.RemainDate;
	}
	
	public void AddPoint()
	{
		stats.Point += TotalScore();
	}

	public void InstantEndOfWorld()
	{
		stats.RemainDate = 0;	
	}

	public bool EndOfLife()
	{
		if(stats.RemainDate <= 0){
			return true;
		}
		return false;
	}

	/// <summary>
	/// An ID of 0 makes Init(stats, unlocks) skip reloading the character.
	/// </summary>
	public void RemovePlayerId()
	{
		stats.ID = 0;	
	}

    /// <summary>
    /// 0:0,1:1,2:3,3:6,4:10,5:15,6:21,7:28,8:36,9:45,10:55,11:100、12:110、13:120 
	/// 14:130 15:140 16:150 17:160 18:170 19:180 20:190 21:200 22:300 23:310 24:320
	/// 25:330 26:340 27:350 28:360 29:370 30:380 31:390 32:400
    /// </summary>
    /// <returns></returns>
	public int TotalScore()
	{
		// For example, 12 kills score 110; a negative count clamps to index 0 and scores 0.
		int[] scoreList = new int[]{0,1,3,6,10,15,21,28,36,45,55,100,110,120,130,140,150,160,170,180,190,200,300,310,320,330,340,350,360,370,380,390,400};
		int killNum = GameMgr.instance.killNumAtLastPlace;
		int score = 0;		
		
		try{
			// More than 32 kills score as 32.
			score = scoreList[Mathf.Clamp(killNum, 0, scoreList.Length - 1)];			
		}catch{
			print("error:" +  killNum);
		}
        
		return score;
	}

	public string ScoreToString()
	{
		return GameMgr.instance.localize.Get("LAST_NUM") + " " + GameMgr.instance.killNumAtLastPlace + "\n" + GameMgr.instance.localize.Get("LAST_SCORE") + " " + TotalScore();				
	}
}
