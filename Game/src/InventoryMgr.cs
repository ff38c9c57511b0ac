/*
 * Keeps the player's backpack and the shop's stock as two lists of Equip and answers filtered,
 * sorted views of the backpack. The shop is restocked from the database in level bands chosen by
 * how many days the player has used, and each restock is saved at once. Sort maps an equipment
 * slot to its Equip kind, keeps only backpack items of that kind, then orders them by newest,
 * strongest or rarest. PlayerMgr.AutoEquip uses the strongest ordering to choose gear.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

public class InventoryMgr : MonoBehaviour {

	public const int BackPackSize = 99;

	public List<Equip> inventory = new List<Equip>();
	public List<Equip> shopProducts = new List<Equip>();

	/// <summary>
	/// Replaces the list, so whatever was stocked before is gone until AddShopProducts runs again.
	/// </summary>
	public void ResetShopProducts()
	{
		shopProducts = new List<Equip>();
	}
				
	/// <summary>
	/// Appends to the current stock rather than replacing it. Bands by elapsed days: 0–2 gives
	/// levels 0–40, 3–4 gives 40–80, 5–6 gives 60–100, 7 or more gives 80–999. For example, a 5-day
	/// world with 1 day left has 4 elapsed days, so items come from 40–80.
	/// </summary>
	public void AddShopProducts(int num = 5)
	{
		int lvmin;
		int lvmax;
		if(GameMgr.instance.player.ElapsedDate() < 3){
			lvmin = 0;
			lvmax = 40;
		}else if(GameMgr.instance.player.ElapsedDate() < 5){
			lvmin = 40;
			lvmax = 80;				
		}else if(GameMgr.instance.player.ElapsedDate() < 7){
			lvmin = 60;
			lvmax = 100;				
		}else{
			lvmin = 80;
			lvmax = 999;				
		}	

		var eq = GameMgr.instance.db.FindRandomEquips(num,lvmin,lvmax);
		foreach(var e in eq){
			shopProducts.Add(Equip.GenEquip(e));
		}					
		GameMgr.instance.save.SaveShop();	
	}

	/// <summary>
	/// Each known part maps to exactly one kind; any other part, such as None, gives an empty list,
	/// so Sort then returns nothing.
	/// </summary>
	public IEnumerable<Equip.Kind> ConvertBodyPartToKind(EquipBodyArea.Parts part)
	{					
		List<Equip.Kind> kindList = new List<Equip.Kind>();
		switch(part){
			case EquipBodyArea.Parts.Head 		: kindList.Add(Equip.Kind.Helm);	break;
			case EquipBodyArea.Parts.RightHand 	: kindList.Add(Equip.Kind.Weapon);	break;
			case EquipBodyArea.Parts.Body 		: kindList.Add(Equip.Kind.Armor);	break;
			case EquipBodyArea.Parts.Neck 		: kindList.Add(Equip.Kind.Accessory);break;
			case EquipBodyArea.Parts.LeftHand 	: kindList.Add(Equip.Kind.Shield);	break;
			case EquipBodyArea.Parts.Legs 		: kindList.Add(Equip.Kind.Boots);	break;				
		}

		return kindList;
	}

	/// <summary>
	/// Adds without checking BackPackSize and always reports true; capacity is only tested through
	/// IsMaxBackpack.
	/// </summary>
	public bool AddEquip(Equip e)
	{	
		inventory.Add(e);					
		return true;
	}

	public bool IsMaxBackpack(){
		// True once the backpack holds BackPackSize (99) items.
		if(inventory.Count >= BackPackSize){
			return true;
		}

		return false;
	}

	public enum SortType
	{
		Newer,
		Stronger,
		Rarer,
	}

	public List<Equip> Sort(EquipBodyArea.Parts part,SortType st)
	{
		var kindList = ConvertBodyPartToKind(part);
		var list = inventory.Where( e => kindList.Contains(e.kind));
		if(st == SortType.Stronger){
			return SortStronger(part,list);
		}else if(st == SortType.Rarer){
			return SortRarer(part,list);
		}else{
			return SortNewer(part,list);			
		}		
	}

	/// <summary>
	/// The main key depends on the slot: ATK for the right hand, HP for the neck, DEF for every
	/// other slot. Ties go to the higher affix rarity.
	/// </summary>
	private List<Equip> SortStronger(EquipBodyArea.Parts part,IEnumerable<Equip> equips)
	{		
		return (part == EquipBodyArea.Parts.RightHand ? equips.OrderByDescending(e=>e.totalStatus.ATK) : part == EquipBodyArea.Parts.Neck ? equips.OrderByDescending(e=>e.totalStatus.HP) : equips.OrderByDescending(e=>e.totalStatus.DEF))
						.ThenByDescending(s=>s.affix.rarity).ToList();		
	}

	/// <summary>
	/// Items are appended to the backpack, so reversing it puts the most recently added first.
	/// </summary>
	private List<Equip> SortNewer(EquipBodyArea.Parts part,IEnumerable<Equip> equips)
	{
		return equips.Reverse().ToList();
	}

	/// <summary>
	/// OrderByDescending is stable, so items of equal rarity keep their backpack order.
	/// </summary>
	private List<Equip> SortRarer(EquipBodyArea.Parts part,IEnumerable<Equip> equips)
	{
		return equips.OrderByDescending(i => i.affix.rarity).ToList();
	}
	
}
