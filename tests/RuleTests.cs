// The rules the game's jobs rest on: damage, restores, SP, buffs, cooldowns, status, levels, grades, rarity, scores, shop, sorting and table rows.
using System.Collections.Generic;
using System.Linq;
using Google2u;
using UnityEngine;
using Xunit;
using L = LocalizeMgr.LangType;

/// <summary>
/// Each test builds the state it needs. Most tests go through the game's live singletons, so a test
/// that depends on a value sets it itself rather than trusting what an earlier test left behind.
/// </summary>
public class RuleTests : GameTest {
	/// <summary>
	/// These are static and reassigned by Dungeon, so they always refer to the avatars of the most
	/// recently loaded dungeon. Any test that uses them must call Dungeon first.
	/// </summary>
	static PlayerAvator player;
	static EnemyAvator enemy;

	/// <summary>
	/// Loads a dungeon, switches to English and takes the battle's player avatar. It then spawns a
	/// fresh enemy from the prefab with enemy row 1 and prefix and suffix 0, which the rarity
	/// theory shows give a Normal enemy.
	/// </summary>
	static void Dungeon() {
		Run("send GameMgr Init 1", "send GameMgr LoadDungeon", "wait 1");
		Gm.localize.ChangeLanguge(L.ENGLISH);
		player = DungeonMgr.instance.battleMgr.playerAvator;
		enemy = Object.Instantiate(DungeonMgr.instance.enemyPrefab).GetComponent<EnemyAvator>();
		enemy.Init(Gm.db.FindEnemy(1), 0, 0);
	}

	/// <summary>
	/// The player's raw status row. Player stats are edited here, not through TotalStatus, because
	/// Fill writes the player's BaseHP to this row too.
	/// </summary>
	static Status Mine { get { return Gm.player.stats.rowStatus; } }

	static Act NewAct(int id) { return new Act(Gm.db.FindAct(id)); }

	/// <summary>
	/// Sets base HP on the enemy's total status or on the player's raw row, then sets CurrentHP to
	/// the derived HP so the target starts full. With HPMod 0, Fill(enemy, 10000000) leaves
	/// 10,000,000 HP.
	/// </summary>
	static void Fill(Avator a, int hp) {
		if (a is EnemyAvator) a.TotalStatus.BaseHP = hp; else Mine.BaseHP = hp;
		a.CurrentHP = a.TotalStatus.HP;
	}

	/// <summary>
	/// Damage is measured as HP before minus HP after, so an evaded hit reads 0.
	/// </summary>
	static int Hit(Avator from, Avator to, Act act) {
		int hp = to.CurrentHP;
		from.Attack(act, to);
		return hp - to.CurrentHP;
	}

	[Fact]
	public void AttackDamageBoundsEvadeCapGuardAndCrit() {
		Dungeon();
		Act slash = NewAct(1), heavy = NewAct(2);
		Fill(enemy, 10000000);
		// RowCritPercent -10 cancels the base 10% crit chance shown in the status test, so no hit
		// here crits. Subtracting the level's base ATK leaves total ATK at exactly 100.
		Mine.RowCritPercent = -10;
		Mine.BaseATK = 100 - Gm.player.stats.level.status.BaseATK;
		enemy.TotalStatus.BaseDEF = 40;
		var dmgs = Enumerable.Range(0, 300).Select(_ => Hit(player, enemy, heavy)).ToList();
		Assert.True(dmgs.Min() >= 35 && dmgs.Max() <= 65, dmgs.Min() + ".." + dmgs.Max());
		// The first check bounds heavy's spread at 35..65 with ATK 100 and DEF 40. This one also
		// requires both ends of that spread to actually occur over 300 hits.
		Assert.True(dmgs.Min() < 40 && dmgs.Max() > 60);

		// DEF far above ATK still deals the 1-point minimum, and Guard 100 turns that 1 into 0.
		enemy.TotalStatus.BaseDEF = 100000;
		Assert.Equal(1, Hit(player, enemy, slash));
		enemy.TotalStatus.Guard = 100;
		Assert.Equal(0, Hit(player, enemy, slash));
		enemy.TotalStatus.BaseDEF = 0;
		Mine.BaseATK = 100000000;
		// The cap is 99999 and Guard 100 halves it, truncated: 99999 / 2 = 49999.
		Assert.Equal(49999, Hit(player, enemy, slash));
		enemy.TotalStatus.Guard = 0;
		Assert.Equal(99999, Hit(player, enemy, slash));

		// RowCritPercent 90 plus the base 10 gives a certain crit. At the base 200% crit damage
		// this is 99999 × 2 = 199998, and RowCritDmg 100 raises it to 300%, giving 299997.
		Mine.RowCritPercent = 90;
		Assert.Equal(199998, Hit(player, enemy, slash));
		Mine.RowCritDmg = 100;
		Assert.Equal(299997, Hit(player, enemy, slash));
		enemy.TotalStatus.Guard = 100;
		// Guard is applied before the crit multiplier: 49999 × 3 = 149997, not 299997 / 2.
		Assert.Equal(149997, Hit(player, enemy, slash));

		enemy.TotalStatus.Guard = 0;
		enemy.TotalStatus.Evade = 100;
		Mine.BaseATK = 0;
		Mine.RowCritPercent = -10;
		// With ATK 0 every landed hit still does at least 1, so counting hits above 0 counts hits
		// that were not evaded. Evade 100 lets roughly 30% land and Evade 50 roughly half.
		int landed = Enumerable.Range(0, 1000).Count(_ => Hit(player, enemy, slash) > 0);
		Assert.InRange(landed, 240, 360);
		enemy.TotalStatus.Evade = 50;
		landed = Enumerable.Range(0, 1000).Count(_ => Hit(player, enemy, slash) > 0);
		Assert.InRange(landed, 440, 560);

		enemy.TotalStatus.Evade = 0;
		enemy.TotalStatus.BaseATK = 100000000;
		enemy.TotalStatus.RowCritPercent = 90;
		Fill(player, 10000000);
		// The enemy attacking the player yields the plain 99999 cap, even with RowCritPercent 90.
		Assert.Equal(99999, Hit(enemy, player, slash));
	}

	[Fact]
	public void RestoreGivesAtLeastOnePoint() {
		Dungeon();
		Act heal = NewAct(3), meditate = NewAct(4);
		player.CurrentHP = 10;
		player.DoAct(heal, enemy);
		// Heal restores 30% of the player's 124 max HP in integer math: 10 + 37 = 47.
		Assert.Equal(10 + 124 * 30 / 100, player.CurrentHP);
		heal.Value = 0.001f;
		player.DoAct(heal, enemy);
		// A tiny Value still restores 1 point (47 becomes 48), and Value 100 stops at max HP.
		Assert.Equal(48, player.CurrentHP);
		heal.Value = 100;
		player.DoAct(heal, enemy);
		Assert.Equal(124, player.CurrentHP);

		player.CurrentSP = 0;
		meditate.Value = 0.001f;
		player.DoAct(meditate, enemy);
		Assert.Equal(1, player.CurrentSP);
		meditate.Value = 40;
		player.DoAct(meditate, enemy);
		// Meditate at 40% of the 30 max SP adds 12 to the 1 already held, giving 13.
		Assert.Equal(13, player.CurrentSP);
	}

	[Fact]
	public void SpentSPRefusedWithoutChange() {
		Dungeon();
		player.CurrentSP = 5;
		// ChangeSP spends SP. A cost above CurrentSP returns false and leaves SP untouched, and a
		// negative cost refills SP, clamped at the 30 maximum.
		Assert.False(player.ChangeSP(6));
		Assert.Equal(5, player.CurrentSP);
		Assert.True(player.ChangeSP(5));
		Assert.Equal(0, player.CurrentSP);
		Assert.True(player.ChangeSP(-1000));
		Assert.Equal(30, player.CurrentSP);
	}

	[Fact]
	public void BuffLastsItsAffectTime() {
		Dungeon();
		Act cry = NewAct(5), swift = NewAct(9);
		// Swift's duration is set to 10 so it clearly outlasts cry, which ends between 4.9 and 5.3
		// seconds.
		swift.AffectTime = 10;
		int atk = player.TotalStatus.ATK;
		player.DoAct(cry, enemy);
		player.DoAct(swift, enemy);
		Assert.Equal(2, player.buffs.Count);
		// Cry multiplies ATK by 1.3 with truncation, and swift adds 20 Evade.
		Assert.Equal((int)(atk * 1.3f), player.TotalStatus.ATK);
		Assert.Equal(20, player.TotalStatus.Evade);
		Buff first = player.buffs[0];
		player.UpdateBuff(4.9f);
		Assert.Equal(2, player.buffs.Count);
		player.UpdateBuff(0.2f);
		player.UpdateBuff(0.2f);
		Assert.Equal(20, Assert.Single(player.buffs).status.Evade);
		Run("wait 0.05");
		// The expired buff only compares equal to null after the wait, which is how Unity's
		// equality treats a destroyed object.
		Assert.True(first == null);
		Assert.Equal(atk, player.TotalStatus.ATK);
		Assert.Equal(20, player.TotalStatus.Evade);
		// Another 6 seconds brings swift to 11.3 elapsed seconds, past its 10, so it is removed
		// and Evade falls back to 0.
		for (int i = 0; i < 30; i++) player.UpdateBuff(0.2f);
		Assert.Empty(player.buffs);
		Assert.Equal(0, player.TotalStatus.Evade);
	}

	[Fact]
	public void AutoActFiresWhenChargedManualActHolds() {
		Dungeon();
		Fill(enemy, 1000000);
		var acts = player.Acts;
		foreach (var a in acts) a.CurrentCD = 0.5f;
		// ActCDReset sets the auto act's counter to 0 and every manual act's counter to its full
		// CD.
		player.ActCDReset();
		Act auto = acts.Single(a => a.IsAuto);
		Assert.Equal(0, auto.CurrentCD);
		Assert.All(acts.Where(a => !a.IsAuto), a => Assert.Equal(a.CD, a.CurrentCD));
		Act pending = acts.First(a => !a.IsAuto);
		pending.CurrentCD = 0;
		int hp = enemy.CurrentHP;
		// CurrentCD counts up with elapsed time. The auto act holds through 3 seconds, and even a
		// manual act with counter 0 deals no damage.
		for (int i = 0; i < 3; i++) player.UpdateAct(1f, enemy);
		Assert.Equal(hp, enemy.CurrentHP);
		Assert.Equal(3f, auto.CurrentCD, 3);
		player.UpdateAct(1f, enemy);
		Assert.True(enemy.CurrentHP < hp);
		// The fourth second fires the auto act and leaves its counter at 1. Over the same 4
		// seconds, the manual act's counter went from 0 to 4 without firing.
		Assert.Equal(1f, auto.CurrentCD, 3);
		Assert.Equal(4f, pending.CurrentCD, 3);
		Assert.All(acts.Where(a => !a.IsAuto && a != pending), a => Assert.Equal(a.CD, a.CurrentCD));
		for (int i = 0; i < 4; i++) player.UpdateAct(1f, enemy);
		// A manual counter stops at its CD and goes no higher.
		Assert.Equal(pending.CD, pending.CurrentCD);
	}

	[Fact]
	public void StatusSumsScalesAndPrints() {
		var a = new Status { BaseHP = 200, SP = 5, BaseATK = 33, BaseDEF = 7, HPMod = 25, ATKMod = 10, DEFMod = -50, Guard = 10, Evade = 5, RowCritDmg = 20, RowCritPercent = 3 };
		var b = new Status { BaseHP = 1, SP = 2, BaseATK = 3, BaseDEF = 4, HPMod = 5, ATKMod = 6, DEFMod = 7, Guard = 8, Evade = 9, RowCritDmg = 10, RowCritPercent = 11 };
		// HP = 200 × (100 + 25) / 100 = 250, ATK = 33 × 110 / 100 truncates to 36, and DEF = 7 ×
		// 50 / 100 truncates to 3. CritDmg adds 200 and CritPercent adds 10 to the row values.
		Assert.Equal(250, a.HP);
		Assert.Equal(36, a.ATK);
		Assert.Equal(3, a.DEF);
		Assert.Equal(220, a.CritDmg);
		Assert.Equal(13, a.CritPercent);
		// Add sums every field including the mods, and adding null leaves b unchanged.
		b.Add(a);
		b.Add(null);
		Assert.Equal(new[] { 201, 7, 36, 11, 30, 16, -43, 18, 14, 30, 14 },
			new[] { b.BaseHP, b.SP, b.BaseATK, b.BaseDEF, b.HPMod, b.ATKMod, b.DEFMod, b.Guard, b.Evade, b.RowCritDmg, b.RowCritPercent });
		// Multiple scales only the three base stats, truncating: 33 × 1.5 = 49.5 gives 49 and 7 ×
		// 1.5 = 10.5 gives 10.
		a.Multiple(1.5f);
		Assert.Equal(new[] { 300, 5, 49, 10, 25, 10, -50, 10, 5, 20, 3 },
			new[] { a.BaseHP, a.SP, a.BaseATK, a.BaseDEF, a.HPMod, a.ATKMod, a.DEFMod, a.Guard, a.Evade, a.RowCritDmg, a.RowCritPercent });

		Gm.localize.ChangeLanguge(L.ENGLISH);
		Assert.Equal("HP:300 ATK:49 DEF:10 \nHP:25% ATK:10% Guard:10% Evade:5% CritDmg:20% Crit:3% ", a.ToString());
		// SP, negative values and zero values are left out. The newline appears only when a
		// percentage follows it, even if the first line is empty.
		Assert.Equal("HP:5 DEF:3 ", new Status { BaseHP = 5, BaseDEF = 3, DEFMod = -10, SP = 9 }.ToString());
		Assert.Equal("\nDEF:4% ", new Status { BaseATK = -1, DEFMod = 4 }.ToString());
		Gm.localize.ChangeLanguge(L.JAPANESE);
		// Only the labels of the percentage stats are localized; HP, ATK and DEF stay the same in
		// Japanese.
		Assert.Equal("HP:300 ATK:49 DEF:10 \nHP:25% ATK:10% ガード:10% 回避:5% 必殺ダメ:20% 必殺率:3% ", a.ToString());
	}

	[Fact]
	public void LevelFoundAtThresholds() {
		var db = Gm.db;
		// The fields are level, EXP into the level, EXP still needed, and the level's total span.
		// At 15 EXP, level 2 starts at 10 and spans 20, so 5 is earned and 15 remains.
		Assert.Equal(new[] { 1, 0, 10, 10 }, Lv(db.FindLevel(0)));
		Assert.Equal(new[] { 2, 5, 15, 20 }, Lv(db.FindLevel(15)));
		Assert.Equal(new[] { 3, 0, 30, 30 }, Lv(db.FindLevel(30)));
		Assert.Equal(new[] { 2, 19, 1, 20 }, Lv(db.FindLevel(29)));
		// Level 6 is the top, with nothing left to earn. EXP past its start keeps counting, so 500
		// gives 500 − 150 = 350.
		Assert.Equal(new[] { 6, 0, 0, 0 }, Lv(db.FindLevel(150)));
		Assert.Equal(new[] { 6, 350, 0, 0 }, Lv(db.FindLevel(500)));
		Status s = db.FindLevel(100).status;
		Assert.Equal(new[] { 20, 15, 15 }, new[] { s.BaseHP, s.BaseATK, s.BaseDEF });
	}

	static int[] Lv(Level l) { return new[] { l.value, l.currentExp, l.nextLevelExp, l.nextLevelTotalExp }; }

	[Theory]
	[InlineData(Act.Kind.ATTACK, new[] { 0.79f, 0.8f, 0.99f, 1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f, 1.6f, 1.69f, 1.7f, 3f }, "E E+ E+ D D+ C C+ B B+ A A A+ SS")]
	[InlineData(Act.Kind.BUFF_ATK, new[] { 0f, 29f, 30f, 49f, 50f, 79f, 80f, 99f, 100f, 149f, 150f }, "C C B B A A S S SS SS SSS")]
	public void ActGradeByValue(Act.Kind kind, float[] values, string grades) {
		// Each threshold is inclusive at its lower bound: for ATTACK, 1.69 grades A and 1.7 grades
		// A+. For BUFF_ATK, 29 grades C and 30 grades B.
		Act act = NewAct(1);
		act.kind = kind;
		Assert.Equal(grades, string.Join(" ", values.Select(v => { act.Value = v; return act.ValueToString(); })));
	}

	[Theory]
	[InlineData(0, 0, EnemyAvator.Rarity.Normal, "Goblin", 40, 12, 4, 20)]
	[InlineData(1, 0, EnemyAvator.Rarity.Magic, "Strong Goblin", 48, 14, 4, 24)]
	[InlineData(0, 3, EnemyAvator.Rarity.Rare, "Giant Goblin", 52, 15, 5, 26)]
	[InlineData(2, 4, EnemyAvator.Rarity.Legend, "Fierce Ancient Goblin", 120, 36, 12, 60)]
	public void EnemyRarityFromPrefixAndSuffix(int pre, int suf, EnemyAvator.Rarity rarity, string name, int hp, int atk, int def, int money) {
		Gm.localize.ChangeLanguge(L.ENGLISH);
		var e = new GameObject("e").AddComponent<EnemyAvator>();
		// Enemy row 3 has base stats 40 HP, 12 ATK, 4 DEF and 20 money. Magic scales these by 1.2,
		// Rare by 1.3 and Legend by 3, while EXP stays 6. The prefix and suffix words are placed
		// before the base name.
		e.Init(Gm.db.FindEnemy(3), pre, suf);
		Assert.Equal(rarity, e.rarity);
		Assert.Equal(name, e.Name);
		Assert.Equal(new[] { hp, hp, atk, def, money, 6 }, new[] { e.TotalStatus.HP, e.CurrentHP, e.TotalStatus.ATK, e.TotalStatus.DEF, e.Money, e.EXP });
	}

	[Fact]
	public void DifficultyStrengthTrophyAndScore() {
		var d = new[] { PlayerStats.Difficult.Normal, PlayerStats.Difficult.Hard, PlayerStats.Difficult.Hell, PlayerStats.Difficult.Abnormal, PlayerStats.Difficult.Death, (PlayerStats.Difficult)9 };
		// An undefined difficulty falls back to Normal's strength of 0.7.
		Assert.Equal(new[] { 0.7f, 0.9f, 1.0f, 1.1f, 1.3f, 0.7f }, d.Select(PlayerStats.ConvertDifficultToStrength));

		// TotalID joins the two numbers as text without padding, so (2, 13) gives "213".
		Assert.Equal("213", new Trophy(2, 13).TotalID);
		Assert.Equal("05", new Trophy(0, 5).TotalID);
		// Point depends on the first number only, and 6 gives 0.
		Assert.Equal(new[] { 0, 1000, 3000, 10000, 30000, 100000, 0 }, Enumerable.Range(0, 7).Select(i => new Trophy(i, 1).Point));

		var scores = new[] { 0, 11, 32, 33, -1 }.Select(k => { Gm.killNumAtLastPlace = k; return Gm.player.TotalScore(); });
		// A negative kill count scores 0, and 33 kills score the same as 32.
		Assert.Equal(new[] { 0, 100, 400, 400, 0 }, scores);
		Gm.killNumAtLastPlace = 10;
		int point = Gm.player.stats.Point;
		Gm.player.AddPoint();
		// With 10 kills, AddPoint adds 55.
		Assert.Equal(point + 55, Gm.player.stats.Point);
	}

	[Theory]
	[InlineData(0, 0, 40)]
	[InlineData(3, 40, 80)]
	[InlineData(5, 60, 100)]
	[InlineData(7, 80, 999)]
	public void ShopLevelBandByElapsedDays(int days, int min, int max) {
		Run("send GameMgr Init 1");
		var p = Gm.player;
		// This makes ElapsedDate return exactly the given number of days.
		p.stats.RemainDate = p.TotalWorldEndDate - days;
		Assert.Equal(days, p.ElapsedDate());
		Gm.inventory.ResetShopProducts();
		Gm.inventory.AddShopProducts(30);
		var levels = Gm.inventory.shopProducts.Select(e => e.level).ToList();
		Assert.Equal(30, levels.Count);
		Assert.All(levels, l => Assert.InRange(l, min, max));
		// Products are generated randomly within a band chosen by elapsed days, so 30 products
		// must show more than one level.
		Assert.True(levels.Distinct().Count() > 1);
	}

	/// <summary>
	/// Builds a bare equip holding only its kind, affix rarity and a status, which is all the sort
	/// needs.
	/// </summary>
	static Equip Eq(Equip.Kind kind, Affix.Rarity r, int hp, int atk, int def, int mod = 0) {
		var a = new Affix();
		a.rarity = r;
		return new Equip { kind = kind, affix = a, totalStatus = new Status { BaseHP = hp, BaseATK = atk, BaseDEF = def, ATKMod = mod } };
	}

	[Fact]
	public void InventorySortOrders() {
		var w1 = Eq(Equip.Kind.Weapon, Affix.Rarity.Normal, 90, 10, 90, 100);
		var w2 = Eq(Equip.Kind.Weapon, Affix.Rarity.Magic, 0, 15, 0);
		var w3 = Eq(Equip.Kind.Weapon, Affix.Rarity.Legend, 0, 15, 0);
		var w4 = Eq(Equip.Kind.Weapon, Affix.Rarity.Rare, 0, 1, 0);
		var n1 = Eq(Equip.Kind.Accessory, Affix.Rarity.Normal, 10, 99, 99);
		var n2 = Eq(Equip.Kind.Accessory, Affix.Rarity.Normal, 30, 0, 0);
		var b1 = Eq(Equip.Kind.Armor, Affix.Rarity.Normal, 99, 99, 5);
		var b2 = Eq(Equip.Kind.Armor, Affix.Rarity.Magic, 0, 0, 5);
		var b3 = Eq(Equip.Kind.Armor, Affix.Rarity.Normal, 0, 0, 8);
		var s1 = Eq(Equip.Kind.Shield, Affix.Rarity.Legend, 0, 50, 50);
		var inv = Gm.inventory;
		inv.inventory = new List<Equip> { w1, n1, w2, b1, w3, s1, b2, n2, w4, b3 };
		// Weapons sort by modded ATK: w1's 10 ATK with ATKMod 100 makes 20 and outranks 15. Equal
		// ATK is broken by rarity, so Legend w3 comes before Magic w2.
		Assert.Equal(new[] { w1, w3, w2, w4 }, inv.Sort(EquipBodyArea.Parts.RightHand, InventoryMgr.SortType.Stronger));
		// Accessories sort by HP, so 30 HP outranks 10 HP despite the other's 99 ATK. Armor sorts
		// by DEF with rarity breaking the tie, and the shield never appears under RightHand.
		Assert.Equal(new[] { n2, n1 }, inv.Sort(EquipBodyArea.Parts.Neck, InventoryMgr.SortType.Stronger));
		Assert.Equal(new[] { b3, b2, b1 }, inv.Sort(EquipBodyArea.Parts.Body, InventoryMgr.SortType.Stronger));
		Assert.Equal(new[] { w3, w4, w2, w1 }, inv.Sort(EquipBodyArea.Parts.RightHand, InventoryMgr.SortType.Rarer));
		// Newer reverses insertion order among the matching weapons, and the None part matches
		// nothing.
		Assert.Equal(new[] { w4, w3, w2, w1 }, inv.Sort(EquipBodyArea.Parts.RightHand, InventoryMgr.SortType.Newer));
		Assert.Empty(inv.Sort(EquipBodyArea.Parts.None, InventoryMgr.SortType.Newer));
	}

	[Fact]
	public void EffectDBLookups() {
		var db = new GameObject("fx").AddComponent<EffectDB>();
		// The first cell is the row id and the rest become the columns. GetRow is reachable by
		// string or enum id, GetGenRow returns cells by column name, and an unknown id gives null
		// from both.
		db.AddRowGeneric(new List<string> { "ID_1", "1", "2", "3" });
		db.AddRowGeneric(new List<string> { "ID_2", "4", "5", "6" });
		Assert.Equal(new[] { 4, 5, 6 }, new[] { db.GetRow("ID_2")._effectId, db.GetRow("ID_2")._kindId, db.GetRow("ID_2")._value });
		Assert.Equal(1, db.GetRow(EffectDB.rowIds.ID_1)._effectId);
		Assert.Equal("3", db.GetGenRow("ID_1").GetStringData("_value"));
		Assert.Equal("5", db.GetGenRow(EffectDB.rowIds.ID_2).GetStringData("_kindId"));
		Assert.Null(db.GetGenRow("nope"));
		Assert.Null(db.GetRow("nope"));
	}

	static DepthDBRow Depth(string depth, string enemies) {
		return new DepthDBRow("ID_9", "9", depth, "2", "1", " cave ", "stone", "0.5", enemies, "9", "11", "3", "2", "0.8", "7", "0.25");
	}

	[Fact]
	public void DepthRowKeepsZeroForBadCells() {
		// A cell that fails to parse becomes 0 and stays in the enemy list as 0. Text cells are
		// trimmed, as " cave " shows.
		var r = Depth("x", "3,x,7");
		Assert.Equal(0, r._depth);
		Assert.Equal(new[] { 3, 0, 7 }, r._enemyIds);
		Assert.Equal(new object[] { 9, 2, "cave", 0.5f, 9, 11, 3, 2, 0.8f, 7f, 0.25f },
			new object[] { r._depthId, r._placeId, r._bg, r._randomCell, r._width, r._height, r._enemyNum, r._treasureNum, r._lightIntensity, r._lightRange, r._uniqueEnemy });
		// Spaces around ids are trimmed and empty list entries are dropped, so "3, 5,,7" gives 3,
		// 5, 7.
		r = Depth("4", "3, 5,,7");
		Assert.Equal(4, r._depth);
		Assert.Equal(new[] { 3, 5, 7 }, r._enemyIds);
	}
}
