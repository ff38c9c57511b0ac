// Runs a dungeon depth: builds its maze, enemies, treasures and goal, walks the player by A*, opens treasures, starts battles and goes down the stairs.
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Google2u;

/// <summary>
/// Init builds a depth from a Map, TapCell walks the player by A* over the cell nodes, Encount
/// hands an enemy to BattleMgr, and NextDepth moves on to the next depth or back home.
/// </summary>
public class DungeonMgr : MonoBehaviour {
	/// <summary>
	/// Set in Awake; BattleMgr and DungeonScene.TopView reach the manager through it.
	/// </summary>
	public static DungeonMgr instance;

	public BattleMgr battleMgr;
	public Camera cam;
	public GameObject player;
	public GameObject cellPrefab;
	public GameObject enemyPrefab;
	public GameObject treasurePrefab;
	public GameObject goalPrefab;
	public GameObject acquireTreasurePrefab;
	public Transform uiParent;
	[HideInInspector]
	public Map currentMap;

	/// <summary>
	/// Chance that a touched chest is rare.
	/// </summary>
	private const float RARE_TREASURE = 0.1f;
	/// <summary>
	/// The player is placed at cell (START, START), and NewMap never puts an enemy, treasure or
	/// goal there.
	/// </summary>
	private const int START = 2;

	private Depth depth;
	private GameObject depthObjects;
	/// <summary>
	/// Cell nodes keyed by rounded (x, z); TapCell looks up the player and the tapped object with
	/// CellOf.
	/// </summary>
	private Dictionary<(int, int), ANode> nodes = new Dictionary<(int, int), ANode>();

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// A null map makes a new one for the first depth of the current place; a given map is rebuilt as saved.
	/// </summary>
	public void Init(Map map) {
		DB db = GameMgr.instance.db;
		if (map == null) {
			map = NewMap(db.FindFirstDepth(GameMgr.instance.player.CurrentPlaceId));
		}
		currentMap = map;
		// The place id is taken from the depth row, and the map is saved before any object is
		// built.
		depth = new Depth(db.FindDepth(map.depthId));
		GameMgr.instance.player.CurrentPlaceId = depth.placeId;
		GameMgr.instance.save.SaveMap();

		// Every object of a depth hangs under one root, so destroying the root clears the previous
		// depth's cells, enemies, treasures and goal.
		if (depthObjects != null) {
			Destroy(depthObjects);
		}
		depthObjects = new GameObject("Depth");
		nodes.Clear();
		foreach (Vector2 v in DugCells(map)) {
			ANode node = Spawn(cellPrefab, v, "cell").GetComponent<ANode>();
			node.Init(node.gameObject);
			nodes[(node.x, node.z)] = node;
		}
		ANode nb;
		foreach (ANode node in nodes.Values) {
			// Links are four-way only, so paths never move diagonally.
			foreach (var (dx, dz) in new[] {(1, 0), (-1, 0), (0, 1), (0, -1)}) {
				if (nodes.TryGetValue((node.x + dx, node.z + dz), out nb)) {
					node.SetNeighbors(nb);
				}
			}
		}
		foreach (Vector2 v in map.enemies) {
			Spawn(enemyPrefab, v, "enemy");
		}
		foreach (Vector2 v in map.treasures) {
			Spawn(treasurePrefab, v, "treasure");
		}
		// The goal's name is reset to plain "goal", replacing Spawn's kind_x_y name.
		Spawn(goalPrefab, map.goal, "goal").name = "goal";

		// A walk still finishing from the last depth would drag the player off the start.
		player.GetComponent<Movable>().StopAllCoroutines();
		player.transform.position = new Vector3(START, 0, START);
		player.GetComponent<PlayerAvator>().baseName = GameMgr.instance.player.Name;
		Restore();
	}

	private Map NewMap(DepthDBRow r) {
		// Dug cells other than the start are shuffled by a random sort key. The first _enemyNum
		// become enemies, the next _treasureNum treasures and the one after that the goal; with 3
		// and 2, cells 0–2, 3–4 and 5. This needs at least enemyNum + treasureNum + 1 dug cells
		// besides the start, or GetRange or the index throws.
		Map map = new Anahori(r._width, r._height).Exec();
		map.depthId = r._depthId;
		List<Vector2> cells = DugCells(map).Where(v => v != new Vector2(START, START)).OrderBy(v => Random.value).ToList();
		map.enemies = cells.GetRange(0, r._enemyNum);
		map.treasures = cells.GetRange(r._enemyNum, r._treasureNum);
		map.goal = cells[r._enemyNum + r._treasureNum];
		return map;
	}

	/// <summary>
	/// Scans every cell in range and keeps the nonzero ones; the map's y later becomes world z in
	/// Spawn.
	/// </summary>
	private List<Vector2> DugCells(Map map) {
		List<Vector2> cells = new List<Vector2>();
		for (int x = 0; x < map.width; x++) {
			for (int y = 0; y < map.height; y++) {
				if (map.Get(x, y) != 0) {
					cells.Add(new Vector2(x, y));
				}
			}
		}
		return cells;
	}

	private GameObject Spawn(GameObject prefab, Vector2 cell, string kind) {
		// Map (x, y) is placed at world (x, 0, y).
		GameObject go = Instantiate(prefab, new Vector3(cell.x, 0, cell.y), Quaternion.identity);
		go.transform.SetParent(depthObjects.transform);
		go.name = kind + "_" + Mathf.RoundToInt(cell.x) + "_" + Mathf.RoundToInt(cell.y);
		return go;
	}

	private (int, int) CellOf(GameObject go) {
		return (Mathf.RoundToInt(go.transform.position.x), Mathf.RoundToInt(go.transform.position.z));
	}

	public void TapCell(GameObject target) {
		if (battleMgr.currentState == BattleMgr.States.BATTLE) {
			return;
		}
		// The indexer throws if the player's rounded position is not a node.
		ANode start = nodes[CellOf(player)];
		ANode goal;
		// Taps off the grid or on the player's own cell are ignored.
		if (!nodes.TryGetValue(CellOf(target), out goal) || goal == start) {
			return;
		}
		foreach (ANode node in nodes.Values) {
			// Heuristics are reset on every node for each tap, since the goal changes from tap to
			// tap.
			node.SetHeuristic(new Vector2(goal.x, goal.z));
		}
		// Open holds each node's path cost from the start, with each step costing 1. The loop ends
		// only when the chosen node reports IsGoal; which nodes may be opened and how they score
		// is decided by ANode.
		Dictionary<ANode, int> open = new Dictionary<ANode, int>();
		open[start] = 0;
		start.Open(null, 0);
		ANode n = start;
		while (!n.IsGoal()) {
			int cost = open[n];
			open.Remove(n);
			n.Close();
			foreach (ANode next in n.neighbors) {
				if (next.CanOpen()) {
					next.Open(n, cost + 1);
					open[next] = cost + 1;
				}
			}
			// Each step scans the whole open set for the lowest score.
			n = open.Keys.OrderBy(o => o.Score()).First();
		}

		ResetAllOverlay();
		List<Vector2> path = new List<Vector2>();
		// DumpRecursive fills the path from the goal end, so it is reversed. The first entry after
		// the reverse is removed before the waypoints go to Movable.
		goal.DumpRecursive(path);
		path.Reverse();
		path.RemoveAt(0);
		player.GetComponent<Movable>().SetWaypoints(path);
	}

	public void ResetAllOverlay() {
		foreach (ANode node in nodes.Values) {
			node.SetOverlay(false);
		}
	}

	public void TouchTreasure(GameObject chest) {
		// The map is saved before the chest is destroyed and the item is rolled.
		GameMgr.instance.save.SaveMap();
		Destroy(chest);
		GetTreasure(ProbabilityCalculator.Judge(RARE_TREASURE));
	}

	public void GetTreasure(bool isRare) {
		// One equip is picked from levels 0 to 999; indexing [0] needs at least one equip in that
		// band.
		Equip equip = Equip.GenEquip(GameMgr.instance.db.FindRandomEquips(1, 0, 999)[0], isRare);
		GameMgr.instance.inventory.AddEquip(equip);
		GameMgr.instance.save.SaveEquip();

		GameObject go = Instantiate(acquireTreasurePrefab, uiParent);
		AcquireTreasure treasure = go.GetComponent<AcquireTreasure>();
		treasure.Init(equip, isRare);
		treasure.Open(0.5f);
		// The acquire popup is destroyed after 3 seconds.
		DOTween.Sequence().AppendInterval(3f).AppendCallback(() => Destroy(go));
	}

	/// <summary>
	/// Each of the prefix and the suffix comes by the depth's unique enemy chance.
	/// </summary>
	public void Encount(GameObject enemy, Vector2 cell) {
		// The enemy is removed from the map's list before the save, then initialised and handed to
		// the battle.
		currentMap.RemoveEnemy(cell);
		GameMgr.instance.save.SaveMap();
		EnemyAvator enemyAvator = enemy.GetComponent<EnemyAvator>();
		// The enemy kind is picked uniformly from the depth's enemy ids, and each name part is
		// rolled separately.
		enemyAvator.Init(GameMgr.instance.db.FindEnemy(Enhancer.PickRandom(depth.enemyIds)), UniqueNameId(), UniqueNameId());
		battleMgr.StartBattle(enemyAvator);
	}

	private int UniqueNameId() {
		// Gives 0 when the roll fails.
		return ProbabilityCalculator.Judge(depth.uniqueEnemy) ? GameMgr.instance.db.FindRandomEnemyNameId() : 0;
	}

	public void NextDepth(Map map) {
		// With a next depth a fresh map is built for it. Otherwise the place is recorded as
		// cleared, stats are saved, the saved map is deleted and home is loaded.
		DepthDBRow next = GameMgr.instance.db.FindNextDepth(currentMap.depthId);
		if (next != null) {
			Init(NewMap(next));
			return;
		}
		GameMgr.instance.player.AddClearPlace(depth.placeId);
		GameMgr.instance.save.SavePlayerStats();
		GameMgr.instance.save.DeleteMap();
		GameMgr.instance.LoadHome();
	}

	/// <summary>
	/// Refills HP and SP to the total status and redraws both; Init calls it last, so each depth
	/// starts full.
	/// </summary>
	public void Restore() {
		PlayerAvator playerAvator = player.GetComponent<PlayerAvator>();
		playerAvator.CurrentHP = playerAvator.TotalStatus.HP;
		playerAvator.CurrentSP = playerAvator.TotalStatus.SP;
		playerAvator.ChangeHP();
		playerAvator.ChangeSP();
	}
}
