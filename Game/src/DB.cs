// Game data: loads the tab-separated tables of Resources/DB and answers the lookups.
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Google2u;

/// <summary>
/// Awake loads every table once; all lookups after that read only the in-memory dictionaries and
/// the level list.
/// </summary>
public class DB : MonoBehaviour {
	Dictionary<int, ActDBRow> acts;
	Dictionary<int, AffixDBRow> affixes;
	Dictionary<int, EnemyDBRow> enemies;
	Dictionary<int, EnemyNameDBRow> enemyNames;
	Dictionary<int, PlayerDBRow> players;
	Dictionary<int, EquipDBRow> equips;
	Dictionary<int, DepthDBRow> depths;
	Dictionary<string, LocalizeDBRow> localize;
	List<LevelDBRow> levels;

	void Awake() {
		// Each table is keyed by its own id column; ToDictionary throws if two rows share an id.
		acts = Load("Act", c => new ActDBRow(c[0], c[1], c[2], c[3], c[4], c[5], c[6], c[7], c[8], c[9], c[10])).ToDictionary(r => r._actId);
		affixes = Load("Affix", c => new AffixDBRow(c[0], c[1], c[2], c[3], c[4], c[5], c[6], c[7], c[8], c[9], c[10], c[11], c[12])).ToDictionary(r => r._affixId);
		enemies = Load("Enemy", c => new EnemyDBRow(c[0], c[1], c[2], c[3], c[4], c[5], c[6], c[7], c[8], c[9])).ToDictionary(r => r._enemyId);
		enemyNames = Load("EnemyName", c => new EnemyNameDBRow(c[0], c[1], c[2], c[3], c[4])).ToDictionary(r => r._enemyNameId);
		players = Load("Player", c => new PlayerDBRow(c[0], c[1], c[2], c[3], c[4], c[5], c[6], c[7], c[8], c[9])).ToDictionary(r => r._playerId);
		equips = Load("Equip", c => new EquipDBRow(c[0], c[1], c[2], c[3], c[4], c[5], c[6], c[7], c[8], c[9])).ToDictionary(r => r._equipId);
		depths = Load("Depth", c => new DepthDBRow(c[0], c[1], c[2], c[3], c[4], c[5], c[6], c[7], c[8], c[9], c[10], c[11], c[12], c[13], c[14], c[15])).ToDictionary(r => r._depthId);
		// Levels are sorted by total EXP so FindLevel can search them by index.
		levels = Load("Level", c => new LevelDBRow(c[0], c[1], c[2])).OrderBy(r => r._totalExp).ToList();
		localize = new Dictionary<string, LocalizeDBRow>();
		// Localize rows are keyed by their trimmed first cell; a later row with the same key
		// overwrites an earlier one, and the list Load returns is not kept.
		Load("Localize", c => localize[c[0].Trim()] = new LocalizeDBRow(c[0], c[1], c[2]));
	}

	/// <summary>
	/// The first line is the header and gives the column count. Each row gets that many tabs
	/// appended, so short rows still split into enough cells for make's indexes. Example: with a
	/// 3-column header, "5\t10" becomes "5\t10\t\t\t" and splits into 5 cells, the last three
	/// empty. Blank lines are skipped and a trailing \r is removed.
	/// </summary>
	static List<T> Load<T>(string table, Func<string[], T> make) {
		var lines = Resources.Load<TextAsset>("DB/" + table).text.Split('\n');
		var pad = new string('\t', lines[0].Split('\t').Length);
		return lines.Skip(1).Where(l => l.Trim().Length > 0).Select(l => make((l.TrimEnd('\r') + pad).Split('\t'))).ToList();
	}

	static T Find<K, T>(Dictionary<K, T> d, K id) {
		T r;
		// A missing id logs an error and returns default, which is null for these row classes.
		if(!d.TryGetValue(id, out r)) Debug.LogError(typeof(T).Name + " not found: " + id);
		return r;
	}

	public ActDBRow FindAct(int id) { return Find(acts, id); }
	public EnemyDBRow FindEnemy(int id) { return Find(enemies, id); }
	public EnemyNameDBRow FindEnemySuffix(int id) { return Find(enemyNames, id); }
	public PlayerDBRow FindPlayer(int id) { return Find(players, id); }
	public DepthDBRow FindDepth(int id) { return Find(depths, id); }

	public List<EquipDBRow> FindRandomEquips(int num, int lvmin, int lvmax) {
		// The level band includes both ends. Picks are made with repetition, and an empty band
		// gives an empty list.
		var band = equips.Values.Where(e => lvmin <= e._level && e._level <= lvmax).ToList();
		var list = new List<EquipDBRow>();
		for(int i = 0; i < num && band.Count > 0; i++) list.Add(Enhancer.PickRandom(band));
		return list;
	}

	public AffixDBRow FindRandomAffix(bool isRare) {
		// A non-rare draw picks from every affix; a rare draw only from those whose rarity is at
		// least Rare.
		return Enhancer.PickRandom(affixes.Values.Where(a => !isRare || a._rarity >= (int)Affix.Rarity.Rare).ToList());
	}

	public Level FindLevel(int totalExp) {
		// Takes the last row whose total EXP is at or below the given EXP; below the first row the
		// index is clamped to 0. Example: rows (1,0), (2,100), (3,250) and totalExp 130 give i = 1
		// and Level(2, 30, 120, 150). On the last row the last two values are 0.
		int i = Mathf.Max(0, levels.FindLastIndex(l => l._totalExp <= totalExp));
		var cur = levels[i];
		if(i + 1 >= levels.Count) return new Level(cur._level, totalExp - cur._totalExp, 0, 0);
		var next = levels[i + 1];
		return new Level(cur._level, totalExp - cur._totalExp, next._totalExp - totalExp, next._totalExp - cur._totalExp);
	}

	public string FindLocalizeString(string id, LocalizeMgr.LangType langType) {
		LocalizeDBRow r;
		// An unknown id comes back as the id itself. Japanese selects _jp; any other language
		// selects _en.
		if(!localize.TryGetValue(id, out r)) return id;
		return langType == LocalizeMgr.LangType.JAPANESE ? r._jp : r._en;
	}

	public DepthDBRow FindFirstDepth(int placeId) {
		// Returns the row with the smallest depth in the place, or null if the place has none.
		return depths.Values.Where(d => d._placeId == placeId).OrderBy(d => d._depth).FirstOrDefault();
	}

	public DepthDBRow FindNextDepth(int depthId) {
		var cur = FindDepth(depthId);
		// Returns the next greater depth within the same place, or null at the place's last depth;
		// DungeonMgr.NextDepth treats null as the place being cleared.
		return depths.Values.Where(d => d._placeId == cur._placeId && d._depth > cur._depth).OrderBy(d => d._depth).FirstOrDefault();
	}

	public int FindLastPlaceId() {
		// The highest place id counts as the last place; Max throws if the Depth table is empty.
		return depths.Values.Max(d => d._placeId);
	}

	public int FindRandomEnemyNameId() {
		return Enhancer.PickRandom(enemyNames.Keys.ToList());
	}
}
