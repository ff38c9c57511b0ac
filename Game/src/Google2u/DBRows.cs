// Rows of the game's tables (Google2u style), each built from the cell strings of one row.
namespace Google2u
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using UnityEngine;

	/// <summary>
	/// Parsing helpers shared by every row constructor; on bad input they log the field name and
	/// the text, then return 0 or false.
	/// </summary>
	internal static class Conv
	{
		public static int I(string s, string f)
		{
			int r;
			// NumberStyles.Any with the invariant culture accepts surrounding whitespace and
			// thousands separators whatever the device locale; "1,000" gives 1000 and "12.0" gives
			// 12, while "12.5" fails.
			if(int.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out r)) return r;
			Debug.LogError("Failed To Convert " + f + " string: " + s + " to int");
			return 0;
		}
		public static float F(string s, string f)
		{
			float r;
			if(float.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out r)) return r;
			Debug.LogError("Failed To Convert " + f + " string: " + s + " to float");
			return 0;
		}
		public static bool B(string s, string f)
		{
			// TRUE or 1, in any case, gives true; FALSE or 0 gives false quietly; anything else,
			// including an empty cell, logs and gives false.
			s = s.Trim().ToUpperInvariant();
			if(s == "TRUE" || s == "1") return true;
			if(s != "FALSE" && s != "0") Debug.LogError("Failed To Convert " + f + " string: " + s + " to bool");
			return false;
		}
		public static List<int> L(string s, string f)
		{
			var list = new List<int>();
			// Splits on commas and drops empty entries, so "3,,5" gives [3, 5] and an empty cell
			// gives an empty list.
			foreach(var e in s.Split((",").ToCharArray(), StringSplitOptions.RemoveEmptyEntries)) list.Add(I(e, f));
			return list;
		}
	}

	/// <summary>
	/// In every row class the constructor takes the cells in column order; the first cell is taken
	/// but not stored.
	/// </summary>
	[Serializable]
	public class ActDBRow
	{
		public int _actId;
		public string _name;
		public string _name_en;
		public int _kindId;
		public float _cd;
		public float _value;
		public int _sp;
		public bool _isAuto;
		public int _time;
		public string _image;
		public ActDBRow(string __id, string __actId, string __name, string __name_en, string __kindId, string __cd, string __value, string __sp, string __isAuto, string __time, string __image)
		{
			_actId = Conv.I(__actId, "_actId"); _name = __name.Trim(); _name_en = __name_en.Trim(); _kindId = Conv.I(__kindId, "_kindId");
			_cd = Conv.F(__cd, "_cd"); _value = Conv.F(__value, "_value"); _sp = Conv.I(__sp, "_sp");
			_isAuto = Conv.B(__isAuto, "_isAuto"); _time = Conv.I(__time, "_time"); _image = __image.Trim();
		}
	}

	[Serializable]
	public class AffixDBRow
	{
		public int _affixId;
		public string _name;
		public string _name_en;
		/// <summary>
		/// Compared against Affix.Rarity.Rare in DB.FindRandomAffix.
		/// </summary>
		public int _rarity;
		public int _actId;
		public int _hpMod;
		public int _atkMod;
		public int _defMod;
		public int _guard;
		public int _evade;
		public int _critDmg;
		public int _critPercent;
		public AffixDBRow(string __id, string __affixId, string __name, string __name_en, string __rarity, string __actId, string __hpMod, string __atkMod, string __defMod, string __guard, string __evade, string __critDmg, string __critPercent)
		{
			_affixId = Conv.I(__affixId, "_affixId"); _name = __name.Trim(); _name_en = __name_en.Trim();
			_rarity = Conv.I(__rarity, "_rarity"); _actId = Conv.I(__actId, "_actId");
			_hpMod = Conv.I(__hpMod, "_hpMod"); _atkMod = Conv.I(__atkMod, "_atkMod"); _defMod = Conv.I(__defMod, "_defMod");
			_guard = Conv.I(__guard, "_guard"); _evade = Conv.I(__evade, "_evade");
			_critDmg = Conv.I(__critDmg, "_critDmg"); _critPercent = Conv.I(__critPercent, "_critPercent");
		}
	}

	[Serializable]
	public class EnemyDBRow
	{
		public int _enemyId;
		public string _name;
		public string _name_en;
		public int _hp;
		public int _atk;
		public int _def;
		public int _money;
		public int _exp;
		/// <summary>
		/// Parsed from a comma-separated cell.
		/// </summary>
		public List<int> _actIds;
		public EnemyDBRow(string __id, string __enemyId, string __name, string __name_en, string __hp, string __atk, string __def, string __money, string __exp, string __actIds)
		{
			_enemyId = Conv.I(__enemyId, "_enemyId"); _name = __name.Trim(); _name_en = __name_en.Trim();
			_hp = Conv.I(__hp, "_hp"); _atk = Conv.I(__atk, "_atk"); _def = Conv.I(__def, "_def");
			_money = Conv.I(__money, "_money"); _exp = Conv.I(__exp, "_exp"); _actIds = Conv.L(__actIds, "_actIds");
		}
	}

	[Serializable]
	public class EnemyNameDBRow
	{
		public int _enemyNameId;
		public string _name;
		public string _name_en;
		public float _value;
		public EnemyNameDBRow(string __id, string __enemyNameId, string __name, string __name_en, string __value)
		{
			// Unlike the other rows, these names are stored untrimmed.
			_enemyNameId = Conv.I(__enemyNameId, "_enemyNameId"); _name = __name; _name_en = __name_en; _value = Conv.F(__value, "_value");
		}
	}

	[Serializable]
	public class PlayerDBRow
	{
		public int _playerId;
		public string _name;
		public string _name_en;
		public string _avatorType;
		public int _hp;
		public int _sp;
		public int _atk;
		public int _def;
		public List<int> _actIds;
		public PlayerDBRow(string __id, string __playerId, string __name, string __name_en, string __avatorType, string __hp, string __sp, string __atk, string __def, string __actIds)
		{
			_playerId = Conv.I(__playerId, "_playerId"); _name = __name.Trim(); _name_en = __name_en.Trim(); _avatorType = __avatorType.Trim();
			_hp = Conv.I(__hp, "_hp"); _sp = Conv.I(__sp, "_sp"); _atk = Conv.I(__atk, "_atk"); _def = Conv.I(__def, "_def");
			_actIds = Conv.L(__actIds, "_actIds");
		}
	}

	[Serializable]
	public class EquipDBRow
	{
		public int _equipId;
		public string _name;
		public string _name_en;
		/// <summary>
		/// Cast to Equip.Kind by Equip.GenEquip.
		/// </summary>
		public int _kind;
		/// <summary>
		/// DB.FindRandomEquips filters by this level.
		/// </summary>
		public int _level;
		public int _hp;
		public int _atk;
		public int _def;
		public string _image;
		public EquipDBRow(string __id, string __equipId, string __name, string __name_en, string __kind, string __level, string __hp, string __atk, string __def, string __image)
		{
			_equipId = Conv.I(__equipId, "_equipId"); _name = __name.Trim(); _name_en = __name_en.Trim();
			_kind = Conv.I(__kind, "_kind"); _level = Conv.I(__level, "_level");
			_hp = Conv.I(__hp, "_hp"); _atk = Conv.I(__atk, "_atk"); _def = Conv.I(__def, "_def"); _image = __image.Trim();
		}
	}

	[Serializable]
	public class LevelDBRow
	{
		public int _level;
		/// <summary>
		/// DB sorts the levels by this value for FindLevel.
		/// </summary>
		public int _totalExp;
		public LevelDBRow(string __id, string __level, string __totalExp)
		{
			_level = Conv.I(__level, "_level"); _totalExp = Conv.I(__totalExp, "_totalExp");
		}
	}

	[Serializable]
	public class LocalizeDBRow
	{
		public string _jp;
		public string _en;
		/// <summary>
		/// The key cell is not stored here; DB uses it as the dictionary key instead.
		/// </summary>
		public LocalizeDBRow(string __id, string __jp, string __en)
		{
			_jp = __jp.Trim(); _en = __en.Trim();
		}
	}
}
