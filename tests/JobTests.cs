// One test per job, each driving the booted game as a player would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;
using Parts = EquipBodyArea.Parts;

public class JobTests : GameTest {
	/// <summary>
	/// The base constructor has already booted a fresh game in its own temporary folder with Random
	/// seeded to 1. Switching to English and saving that choice makes the English strings asserted
	/// below hold whatever language was saved before.
	/// </summary>
	public JobTests() { Gm.localize.ChangeLanguge(LocalizeMgr.LangType.ENGLISH); Gm.save.SaveLang(); }

	/// <summary>
	/// Each shortcut looks up the current instance on every access, so none of them holds a
	/// reference across a Restart.
	/// </summary>
	static PlayerMgr P => Gm.player;
	static DungeonMgr Dm => DungeonMgr.instance;
	static BattleMgr Bm => Dm.battleMgr;
	static PlayerAvator Pa => Bm.playerAvator;
	static string Scene => SceneManager.GetActiveScene().name;
	/// <summary>
	/// GameObject.Find returns only active objects, so this throws NullReferenceException when the
	/// named object is missing or hidden.
	/// </summary>
	static string Txt(string name) => GameObject.Find(name).GetComponent<Text>().text;
	/// <summary>
	/// Rounds the player's world x and z into the "x_z" form used in cell names; position (5.6, 0,
	/// 2.2) gives "6_2".
	/// </summary>
	static string At { get { var p = Dm.player.transform.position; return Mathf.RoundToInt(p.x) + "_" + Mathf.RoundToInt(p.z); } }
	static Google2u.EquipDBRow Row(int level) => Gm.db.FindRandomEquips(1, level, level)[0];
	/// <summary>
	/// Returns the item it adds to the inventory, so callers can compare it by reference with what
	/// sorting and equipping return.
	/// </summary>
	static Equip Gen(int level) { var e = Equip.GenEquip(Row(level)); Gm.inventory.AddEquip(e); return e; }
	/// <summary>
	/// Taps a cell, then lets s seconds of game time pass; the invariant culture keeps 0.05 from
	/// turning into "0,05" on comma locales.
	/// </summary>
	static void Walk(string cell, float s = 2) => Run("click cell_" + cell, "wait " + s.ToString(System.Globalization.CultureInfo.InvariantCulture));
	/// <summary>
	/// Overwrites the current cooldown of every automatic act of one fighter. As ActButtonRefused
	/// asserts, an act with CurrentCD equal to CD is ready and one with CurrentCD 0 is not, so
	/// callers pass a.CD to make every act ready and -1000 to keep them far from ready.
	/// </summary>
	static void AutoCD(Avator a, Func<Act, float> cd) { foreach (var act in a.Acts.Where(x => x.IsAuto)) act.CurrentCD = cd(act); }

	/// <summary>
	/// Captures what is written to Console.Out while the action runs and restores the old writer
	/// even if the action throws. Debug.Log output is captured, but Debug.LogError goes to
	/// Console.Error and is not.
	/// </summary>
	static string Out(Action a) {
		var old = Console.Out; var w = new StringWriter();
		Console.SetOut(w);
		try { a(); } finally { Console.SetOut(old); }
		return w.ToString();
	}

	// rows drawn as the screen's top view: the first row is the highest z; '#' wall, E enemy, T treasure, G goal
	static Map Grid(int depthId, params string[] rows) {
		// Width comes from the first row and height from the row count, so a row shorter than the
		// first makes the loop index past its end.
		var m = new Map(rows[0].Length, rows.Length) { depthId = depthId };
		for (int r = 0; r < rows.Length; r++)
			for (int x = 0; x < m.width; x++) {
				// Rows are flipped into z: with three rows, row 0 becomes z 2 and row 2 becomes z
				// 0.
				char c = rows[r][x]; int z = rows.Length - 1 - r; var v = new Vector2(x, z);
				// Every character other than '#', including E, T and G, becomes an open cell with
				// value 1; a later G overwrites an earlier goal.
				if (c != '#') m.Set(x, z, 1);
				if (c == 'E') m.enemies.Add(v); else if (c == 'T') m.treasures.Add(v); else if (c == 'G') m.goal = v;
			}
		return m;
	}

	/// <summary>
	/// Starts a run as character 1, loads the dungeon and waits a second for it, then optionally
	/// swaps the generated map for a single corridor.
	/// </summary>
	static void Dungeon(int depthId = 1, string corridor = null) {
		Run("send GameMgr Init 1", "send GameMgr LoadDungeon", "wait 1");
		if (corridor != null) Into(depthId, corridor);
	}

	/// <summary>
	/// Builds a three-row map with the corridor as the top row (z 2) above two wall rows. "##.E..."
	/// gives a 7x3 map whose open cells run from 2_2 to 6_2, with an enemy at 3_2.
	/// </summary>
	static void Into(int depthId, string corridor) {
		var wall = new string('#', corridor.Length);
		Dm.Init(Grid(depthId, corridor, wall, wall));
		Run("wait 0.1");
	}

	/// <summary>
	/// Walks toward 6_2 for one second. With an enemy in the corridor, the walk has to end in a
	/// battle, which is asserted before the enemy is returned.
	/// </summary>
	static EnemyAvator Fight() {
		Walk("6_2", 1);
		Assert.Equal(BattleMgr.States.BATTLE, Bm.currentState);
		return Bm.enemyAvator;
	}

	[Fact]
	public void Boot() {
		// The first boot lands on the start scene and has already written every listed save key.
		Assert.Equal("start", Scene);
		foreach (var k in new[] { SaveMgr.PLAYER, SaveMgr.UNLOCK, SaveMgr.EQUIP, SaveMgr.VOLUME, SaveMgr.LANG, SaveMgr.REVIEW, SaveMgr.CLEAR })
			Assert.True(ES2.Exists(k), k);
		// Starts a Mage run in the dungeon, saves it and reboots on the same folder; the run has
		// to resume in the dungeon with the same cells and enemies.
		Run("send GameMgr Init 2", "send GameMgr LoadDungeon", "wait 1");
		Gm.save.SavePlayerStats();
		var map = Dm.currentMap;
		Restart(dir); Run("wait 1");
		Assert.Equal(("dungeon", "Mage"), (Scene, P.Name));
		Assert.Equal(map.cells, Dm.currentMap.cells);
		Assert.Equal(map.enemies, Dm.currentMap.enemies);
		// A backup is taken holding 777 money and one EndDate unlock, and then the "pl" entry is
		// deleted. The next boot has to report a broken save and come back home from the backup,
		// with the map and the shop stock dropped.
		P.stats.Money = 777;
		P.unlocks.DoUnlock(Unlocks.UnlockType.EndDate, 1);
		Gm.save.SaveBackup();
		ES2.Delete("pl");
		Restart(dir); Run("wait 1");
		Assert.True(Gm.isSaveBroken);
		Assert.Equal(("home", 777, "Mage", 4), (Scene, P.stats.Money, P.Name, P.TotalWorldEndDate));
		Assert.False(ES2.Exists(SaveMgr.MAP));
		Assert.Empty(ES2.LoadList<Equip>(SaveMgr.SHOP));
		// A third boot finds the save whole again, so the broken flag clears while the restored
		// money stays.
		Restart(dir); Run("wait 1");
		Assert.Equal(("home", false, 777), (Scene, Gm.isSaveBroken, P.stats.Money));
		Run("send GameMgr LoadDungeon", "wait 1");
		Assert.Equal(("dungeon", 1), (Scene, Dm.currentMap?.depthId));
	}

	[Fact]
	public void NewRunWithCharacter() {
		// Character 1 is the Swordsman. Starting character 2 afterwards resets level, days and
		// money to 1, 3 and 300 but keeps the 7 points.
		Run("send GameMgr Init 1");
		Assert.Equal(("Swordsman", 1, 3, 300), (P.Name, P.stats.level.value, P.stats.RemainDate, P.stats.Money));
		Assert.Equal(new[] { 1, 2, 3, 5, 6, 10 }, P.stats.playerActs.Select(a => a.ID));
		P.stats.Point = 7; P.stats.TotalExp = 50; P.stats.Money = 5;
		Run("send GameMgr Init 2");
		Assert.Equal(("Mage", 1, 3, 300, 7), (P.Name, P.stats.level.value, P.stats.RemainDate, P.stats.Money, P.stats.Point));
		Assert.Equal(new[] { 11, 12, 4, 7, 8, 9 }, P.stats.playerActs.Select(a => a.ID));
	}

	[Fact]
	public void Settings() {
		Run("send GameMgr Init 1", "send GameMgr LoadHome", "wait 1");
		Gm.save.SavePlayerStats();
		// Volumes are sent as text such as "0.3", which the stub's SendMessage converts to the
		// float parameter. After a reboot the screen has to show the saved sliders, the language
		// toggles and the volume.
		Run("send Setting SetBGMVol 0.3", "send Setting SetSEVol 0.6", "send Setting OnPointerUpFromVolume");
		Gm.localize.ChangeLanguge(LocalizeMgr.LangType.JAPANESE);
		Gm.save.SaveLang();
		Restart(dir); Run("wait 1");
		var s = HostApp.Screen();
		foreach (var l in new[] { "BGMSlider: 0.3", "SESlider: 0.6", "LangJP: on", "LangEN: off", "volume 0.3" }) Assert.Contains(l, s);
		// The help link follows the current language, which the -help-jp/ and -help-en/ part of
		// the logged URL checks.
		Assert.Matches(@"OpenURL: http\S*-help-jp/", Out(() => Run("send Setting ShowHelp")));
		Gm.localize.ChangeLanguge(LocalizeMgr.LangType.ENGLISH);
		Assert.Matches(@"OpenURL: http\S*-help-en/", Out(() => Run("send Setting ShowHelp")));
		// go starts true, so the assertion proves that HostApp.Run returned false once Quit was
		// sent.
		bool go = true;
		Assert.Contains("Application.Quit", Out(() => go = HostApp.Run("send Setting Quit")));
		Assert.False(go);
	}

	[Fact]
	public void Language() {
		Assert.Equal("Not enough SP", Gm.localize.Get("NOT_SP"));
		Gm.localize.ChangeLanguge(LocalizeMgr.LangType.JAPANESE);
		Assert.True(Gm.localize.IsJapanese);
		Assert.Equal("SPが足りません", Gm.localize.Get("NOT_SP"));
		// An unknown key comes back unchanged.
		Assert.Equal("NO_SUCH_KEY", Gm.localize.Get("NO_SUCH_KEY"));
		Run("send GameMgr Init 1");
		// Character names are localized too, so character 1's name comes back in Japanese.
		Assert.Equal("剣士", P.Name);
	}

	[Fact]
	public void SavesSurviveRestart() {
		Run("send GameMgr Init 1");
		// Five shop items plus two generated ones give the 7 counted after the reboot. The dump
		// joins names, kinds, levels, images, affixes and stat totals, so any field lost in saving
		// changes the string.
		Gm.inventory.AddShopProducts(5);
		Gen(30); Gen(3);
		Gm.save.SaveEquip();
		Func<string> dump = () => string.Join("|", Gm.inventory.inventory.Concat(Gm.inventory.shopProducts)
			.Select(e => e.NameWithColor + e.kind + e.level + e.image + e.affix.ID + e + e.totalStatus.ATK + e.totalStatus.DEF + e.totalStatus.HP));
		var before = dump();
		Restart(dir); Run("wait 1");
		Assert.Equal(7, Gm.inventory.inventory.Count + Gm.inventory.shopProducts.Count);
		Assert.Equal(before, dump());
	}

	[Fact]
	public void DungeonGeneration() {
		Dungeon();
		var m = Dm.currentMap; var r = Gm.db.FindDepth(1);
		Assert.Equal((r._width, r._height, 1), (m.width, m.height, m.depthId));
		Assert.Equal((r._enemyNum, r._treasureNum), (m.enemies.Count, m.treasures.Count));
		var things = m.enemies.Concat(m.treasures).Append(m.goal).ToList();
		// Enemies, treasures and the goal all sit on distinct open cells, and none of them is on
		// the start cell (2,2).
		Assert.Equal(things.Count, things.Distinct().Count());
		Assert.DoesNotContain(new Vector2(2, 2), things);
		Assert.All(things, v => Assert.NotEqual(0, m.Get((int)v.x, (int)v.y)));
		var dug = new List<(int, int)>();
		for (int x = 0; x < m.width; x++) for (int z = 0; z < m.height; z++) if (m.Get(x, z) != 0) dug.Add((x, z));
		// A breadth-first search from (2,2) over the four neighbours has to reach every dug cell,
		// so the map is one connected piece.
		var seen = new HashSet<(int, int)> { (2, 2) }; var q = new Queue<(int, int)>(seen);
		while (q.Count > 0) {
			var (x, z) = q.Dequeue();
			foreach (var n in new[] { (x + 1, z), (x - 1, z), (x, z + 1), (x, z - 1) }) if (dug.Contains(n) && seen.Add(n)) q.Enqueue(n);
		}
		Assert.Equal(dug.Count, seen.Count);
		// Counts the cells whose coordinates are both even. The dug cells have to be n of those
		// plus n-1 joining cells; the 9x9 depth-1 map has 5*5 = 25 such cells and 49 dug.
		int nodes = (m.width + 1) / 2 * ((m.height + 1) / 2);
		Assert.Equal(2 * nodes - 1, dug.Count);
		Assert.All(m.enemies, v => Assert.NotNull(GameObject.Find("enemy_" + v.x + "_" + v.y)));
		Assert.All(m.treasures, v => Assert.NotNull(GameObject.Find("treasure_" + v.x + "_" + v.y)));
		// The goal's Vector2 y becomes the world z of the goal object.
		Assert.Equal(new Vector3(m.goal.x, 0, m.goal.y), GameObject.Find("goal").transform.position);
		Assert.Equal("2_2", At);
		Assert.Equal(m.cells, ES2.Load<Map>(SaveMgr.MAP).cells);
		Assert.Contains("map 9x9 depthId 1", HostApp.Screen());
	}

	[Fact]
	public void WalkingByTaps() {
		Dungeon();
		// On this 7x7 map, the only open route from the start 2_2 to 2_6 runs right along z 2, up
		// column x 6 and back left along z 6, so a correct path passes 6_4.
		Dm.Init(Grid(1, "##.....", "######.", "######.", "######.", "##.....", "#######", "#######"));
		var anim = Dm.player.GetComponent<Animator>();
		Run("wait 0.1", "click cell_2_6", "wait 0.2");
		Assert.True(anim.GetBool("run"));
		// While the player is running, the screen text shows a '*', and it is gone again on
		// arrival.
		Assert.Contains('*', HostApp.Screen());
		var m = Dm.currentMap; var cells = new HashSet<string>();
		// Sixty steps of 0.05 s cover 3 s. Every sampled position has to round to an open cell, so
		// the walk never cuts through a wall.
		for (int i = 0; i < 60; i++) {
			Run("wait 0.05");
			var p = Dm.player.transform.position;
			Assert.NotEqual(0, m.Get(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.z)));
			cells.Add(At);
		}
		Assert.Equal("2_6", At);
		Assert.Contains("6_4", cells);
		Assert.False(anim.GetBool("run"));
		Assert.DoesNotContain('*', HostApp.Screen());
		var pos = Dm.player.transform.position;
		// Tapping the cell the player stands on neither moves the player nor starts the run
		// animation.
		Run("click cell_2_6", "wait 0.5");
		Assert.Equal(pos, Dm.player.transform.position);
		Assert.False(anim.GetBool("run"));
	}

	[Fact]
	public void TreasureChest() {
		// The chest at 3_2 lies on the way to 6_2. Passing it adds one item, saves the inventory
		// and removes the chest from the map and from its save.
		Dungeon(1, "##.T...");
		Walk("6_2");
		Assert.Equal("6_2", At);
		Assert.Single(Gm.inventory.inventory);
		Assert.Single(ES2.LoadList<Equip>(SaveMgr.EQUIP));
		Assert.Empty(Dm.currentMap.treasures);
		Assert.Empty(ES2.Load<Map>(SaveMgr.MAP).treasures);
	}

	[Fact]
	public void BattleWon() {
		Dungeon(1, "##.E...");
		var e = Fight();
		// Expected totals are taken before the fight; the enemy has already left the saved map
		// once the battle starts.
		int exp = P.stats.TotalExp + e.EXP, money = P.stats.Money + e.Money;
		Assert.Empty(ES2.Load<Map>(SaveMgr.MAP).enemies);
		// With the enemy at 1 HP and every automatic player act ready, 0.2 s is enough to win. The
		// reward has to be in memory and in the saved stats, and afterwards the corridor is free
		// up to 6_2.
		e.CurrentHP = 1;
		AutoCD(Pa, a => a.CD);
		Run("wait 0.2");
		Assert.Equal(BattleMgr.States.EXPLORE, Bm.currentState);
		Assert.Equal((exp, money), (P.stats.TotalExp, P.stats.Money));
		var saved = ES2.Load<PlayerStats>(SaveMgr.PLAYER);
		Assert.Equal((exp, money), (saved.TotalExp, saved.Money));
		Assert.Contains(e.Name + " defeated", Txt("NortificationText"));
		Assert.Null(GameObject.Find("enemy_3_2"));
		Walk("6_2");
		Assert.Equal("6_2", At);
	}

	[Fact]
	public void BattleLost() {
		Dungeon(1, "##.E...");
		var e = Fight();
		// With the player at 1 HP and the enemy's automatic acts ready, losing sends the run home
		// and deletes the saved map.
		Pa.CurrentHP = 1;
		AutoCD(e, a => a.CD);
		Run("wait 1.5");
		Assert.Equal("home", Scene);
		Assert.False(ES2.Exists(SaveMgr.MAP));
	}

	[Fact]
	public void ActButtonRefused() {
		Dungeon(1, "##.E...");
		var e = Fight();
		// Every automatic act is held off, so only the tapped act can change HP or SP.
		AutoCD(Pa, a => -1000); AutoCD(e, a => -1000);
		var act = P.stats.playerActs[1];
		int hp = e.CurrentHP, sp = Pa.CurrentSP;
		// With CurrentCD 0 the tap gives Not ready yet and spends nothing. At CD with 0 SP it
		// gives Not enough SP and leaves the cooldown alone. With 30 SP the act spends its SP and
		// its cooldown restarts below CD.
		act.CurrentCD = 0;
		Run("click act_1");
		Assert.Equal("Not ready yet", Txt("NortificationText"));
		Assert.Equal((hp, sp), (e.CurrentHP, Pa.CurrentSP));
		act.CurrentCD = act.CD; Pa.CurrentSP = 0;
		Run("click act_1");
		Assert.Equal("Not enough SP", Txt("NortificationText"));
		Assert.Equal((hp, 0, act.CD), (e.CurrentHP, Pa.CurrentSP, act.CurrentCD));
		Pa.CurrentSP = 30;
		Run("click act_1");
		Assert.Equal(30 - act.SP, Pa.CurrentSP);
		Assert.True(act.CurrentCD < act.CD);
	}

	[Fact]
	public void ActInfoInInventoryAndShop() {
		Run("send GameMgr Init 1", "send GameMgr LoadHome", "wait 1");
		// The button is built by hand, with an Image for its img field. Its info goes to
		// InventoryInfo while the Inventory is active, and to ShopInfo once the Inventory is
		// hidden.
		var b = HostApp.Add<ActBtn>("ActInfoBtn");
		b.img = b.gameObject.AddComponent<Image>();
		b.InitTgl(P.stats.playerActs[1]);
		b.ShowInfo();
		Assert.Equal("Heavy Blow\nGrade:B+ SP cost:8 Cooldown:5s", Txt("InventoryInfo"));
		GameObject.Find("Inventory").SetActive(false);
		b.InitTgl(P.stats.playerActs[2]);
		b.ShowInfo();
		Assert.Equal("Heal\nGrade:B SP cost:10 Cooldown:8s", Txt("ShopInfo"));
	}

	[Fact]
	public void NextDepthAndPlaceCleared() {
		// Reaching the goal on depth 1 builds depth 2 at its database size, with the player back
		// at 2_2 and the save updated. The goal on depth 2 then ends the place, records place 1 as
		// cleared and deletes the saved map.
		Dungeon(1, "##.G...");
		Walk("6_2");
		var r = Gm.db.FindDepth(2);
		Assert.Equal((2, r._width, r._height), (Dm.currentMap.depthId, Dm.currentMap.width, Dm.currentMap.height));
		Assert.Equal("2_2", At);
		Assert.Equal(2, ES2.Load<Map>(SaveMgr.MAP).depthId);
		Into(2, "##.G...");
		Walk("6_2");
		Assert.Equal("home", Scene);
		Assert.Contains(1, P.stats.clearedPlaceIds);
		Assert.Contains(1, ES2.Load<PlayerStats>(SaveMgr.PLAYER).clearedPlaceIds);
		Assert.False(ES2.Exists(SaveMgr.MAP));
	}

	[Fact]
	public void ShopStockAndSorts() {
		Run("send GameMgr Init 1");
		var inv = Gm.inventory;
		// Shop items are level 0 to 40 at the start of a run, and 40 to 80 once RemainDate is
		// three below the total.
		inv.AddShopProducts(5);
		Assert.Equal(5, inv.shopProducts.Count);
		Assert.All(inv.shopProducts, e => {
			Assert.InRange(e.level, 0, 40);
			Assert.NotNull(e.affix);
			Assert.StartsWith("<color=", e.NameWithColor);
			Assert.Contains(e.affix.Name + e.name + "</color>", e.NameWithColor);
		});
		Assert.Equal(5, ES2.LoadList<Equip>(SaveMgr.SHOP).Count);
		P.stats.RemainDate = P.TotalWorldEndDate - 3;
		inv.ResetShopProducts(); inv.AddShopProducts(5);
		Assert.All(inv.shopProducts, e => Assert.InRange(e.level, 40, 80));
		// The LeftHand sort shows that level 3 gives a left-hand item while 30, 1 and 120 give
		// right-hand ones. Stronger orders them 120, 30, 1; Newer puts the latest added first
		// (120, 1, 30); Rarer must never rise in rarity.
		var w = new[] { Gen(30), Gen(1), Gen(3), Gen(120) };
		Assert.Equal(new[] { w[3], w[0], w[1] }, inv.Sort(Parts.RightHand, InventoryMgr.SortType.Stronger));
		Assert.Equal(new[] { w[3], w[1], w[0] }, inv.Sort(Parts.RightHand, InventoryMgr.SortType.Newer));
		Assert.Equal(new[] { w[2] }, inv.Sort(Parts.LeftHand, InventoryMgr.SortType.Rarer));
		var rarer = inv.Sort(Parts.RightHand, InventoryMgr.SortType.Rarer).Select(e => e.affix.rarity).ToList();
		Assert.Equal(rarer.OrderByDescending(x => x), rarer);
	}

	[Fact]
	public void EquipAndAutoEquip() {
		Run("send GameMgr Init 1");
		Gm.save.SavePlayerStats();
		Equip w1 = Gen(1), w2 = Gen(30), s = Gen(3);
		int atk = P.EquippedStatus().ATK;
		P.SetEquip(Parts.RightHand, w1);
		Assert.Equal(Parts.RightHand, w1.equippedParts);
		Assert.True(P.EquippedStatus().ATK > atk);
		P.SetEquip(Parts.RightHand, w2);
		// Equipping w2 over w1 unequips w1 and leaves a single body area entry.
		Assert.Equal((Parts.None, w2), (w1.equippedParts, P.ExistEquipByBodyArea(Parts.RightHand)));
		Assert.Single(P.equippedBodyArea);
		P.UnEquip(Parts.RightHand);
		Assert.Equal((Parts.None, 0, atk), (w2.equippedParts, P.equippedBodyArea.Count, P.EquippedStatus().ATK));
		// AutoEquip has to pick the stronger w2 and the left-hand s. After the reboot they are
		// compared by name, because loading creates new objects.
		P.AutoEquip();
		Assert.Equal((w2, s), (P.ExistEquipByBodyArea(Parts.RightHand), P.ExistEquipByBodyArea(Parts.LeftHand)));
		Assert.Equal(2, P.equippedBodyArea.Count);
		Restart(dir); Run("wait 1");
		Assert.Equal((w2.name, s.name), (P.ExistEquipByBodyArea(Parts.RightHand)?.name, P.ExistEquipByBodyArea(Parts.LeftHand)?.name));
		Assert.Equal(2, P.equippedBodyArea.Count);
	}

	[Fact]
	public void MoneyPointsDaysUnlocks() {
		Run("send GameMgr Init 1");
		// Money starts at 300, so 301 is refused and 100 leaves 200; a point cost above the 5 held
		// is refused.
		Assert.False(P.SpentMoney(301));
		Assert.True(P.SpentMoney(100));
		P.stats.Point = 5;
		Assert.False(P.SpentPoint(6));
		Assert.True(P.SpentPoint(5));
		Assert.Equal((200, 0), (P.stats.Money, P.stats.Point));
		// Of the three starting days, two elapse to leave 1, and the third ends the life.
		P.OneDateElapse(); P.OneDateElapse();
		Assert.Equal((1, 2, false), (P.stats.RemainDate, P.ElapsedDate(), P.EndOfLife()));
		P.OneDateElapse();
		Assert.True(P.EndOfLife());
		// The EndDate unlock raises TotalWorldEndDate to 4, which the next character starts with,
		// while Difficulty 3 is not held after DoUnlock.
		P.unlocks.DoUnlock(Unlocks.UnlockType.EndDate, 1);
		P.unlocks.DoUnlock(Unlocks.UnlockType.Player, 2);
		P.unlocks.DoUnlock(Unlocks.UnlockType.Difficulty, 3);
		Assert.Equal(4, P.TotalWorldEndDate);
		Assert.False(P.unlocks.HaveUnlock(Unlocks.UnlockType.Difficulty, 3));
		Run("send GameMgr Init 2");
		Assert.Equal(4, P.stats.RemainDate);
		Gm.save.SavePlayerStats(); Gm.save.SaveUnlock();
		Restart(dir); Run("wait 1");
		Assert.Equal(4, P.TotalWorldEndDate);
		Assert.True(P.unlocks.HaveUnlock(Unlocks.UnlockType.Player, 2));
	}

	[Fact]
	public void EndScreenAndTweet() {
		Run("send GameMgr Init 1");
		var w = Gen(30);
		P.SetEquip(Parts.RightHand, w);
		// With three kills at the last place, the title is only partly written after 2 s and
		// complete after 7 s.
		Gm.killNumAtLastPlace = 3;
		Run("send GameMgr LoadScore", "wait 2");
		Assert.InRange(Txt("EndTitle").Length, 1, "The world has come to an end".Length - 1);
		Run("wait 5");
		Assert.Equal("The world has come to an end", Txt("EndTitle"));
		Assert.Equal(1f, GameObject.Find("Result").GetComponent<CanvasGroup>().alpha);
		// 3 kills score 6 here and 10 kills score 55 below, both equal to 1+2+…+n.
		Assert.Equal("Defeated at the last place 3\nScore 6", Txt("EndScore"));
		int atk = P.EquippedStatus().ATK;
		Assert.Contains("ATK " + atk + "(+" + (atk - P.NoEquippedStatus().ATK) + ")", Txt("EndStats"));
		Assert.EndsWith("\n" + w.NameWithColor, Txt("EndStats"));
		Assert.Null(GameObject.Find("ClearParticle"));
		// The tweet writes tweet.png into the save folder and logs the post, a hashtag and the
		// image path.
		var img = Path.Combine(dir, "tweet.png");
		Assert.Matches("Twitter post: I watched the world end\nHashtag: #\\S+\nImage: " + Regex.Escape(dir + "/tweet.png (exists)"),
			Out(() => Run("click TweetBtn", "wait 1.2")));
		Assert.True(File.Exists(img));
		// Ten kills save the world, which brings a different title and the clear particle.
		Gm.killNumAtLastPlace = 10;
		Run("send GameMgr LoadScore", "wait 7");
		Assert.Equal("The world was saved from its end", Txt("EndTitle"));
		Assert.Contains("Score 55", Txt("EndScore"));
		Assert.NotNull(GameObject.Find("ClearParticle"));
		Assert.Contains("Twitter post: I stopped the end of the world", Out(() => Run("click TweetBtn", "wait 1.2")));
		Run("click BackBtn", "wait 1");
		Assert.Equal("start", Scene);
	}

	[Fact]
	public void DebugPanel() {
		Dungeon();
		Run("wait 1");
		Assert.Equal("No battle", Txt("DebugStats"));
		// 50 experience from level 1 reaches level 3.
		Run("send Debug AddExp 50");
		Assert.Equal((50, 3), (P.stats.TotalExp, P.stats.level.value));
		// GetTreasure true yields one item of Rare or better, saved at once.
		Run("send Debug GetTreasure true");
		Assert.Single(Gm.inventory.inventory);
		Assert.True(Gm.inventory.inventory[0].affix.rarity >= Affix.Rarity.Rare);
		Assert.Single(ES2.LoadList<Equip>(SaveMgr.EQUIP));
		Pa.CurrentHP = 1; Pa.CurrentSP = 0;
		Run("send Debug Restore");
		Assert.Equal((Pa.TotalStatus.HP, Pa.TotalStatus.SP), (Pa.CurrentHP, Pa.CurrentSP));
		Assert.Contains("Interstitial ad shown", Out(() => Run("send Debug ShowInterstitial")));
		// StairDown moves to depth 2 at the start cell; in a fight the panel shows both sides' ATK
		// and DEF.
		Run("send Debug StairDown");
		Assert.Equal((2, "2_2"), (Dm.currentMap.depthId, At));
		Into(2, "##.E...");
		var e = Fight();
		Assert.Equal("A:" + Pa.TotalStatus.ATK + " D:" + Pa.TotalStatus.DEF + "\nVS A:" + e.TotalStatus.ATK + " D:" + e.TotalStatus.DEF, Txt("DebugStats"));
	}

	[Fact]
	public void Ads() {
		// Rebooting under capture logs the banner ad and initializes ads; ShowCM logs the video
		// ad.
		var boot = Out(() => Restart(dir));
		Assert.Contains("Banner ad YOUR_BANNER_AD_UNIT_ID would show: Banner at Top", boot);
		Assert.True(Advertisement.isInitialized);
		Dungeon();
		Assert.Contains("Video ad would show", Out(() => Run("send Debug ShowCM")));
	}
}
