// Builds the "dungeon" scene's objects as the scene file holds them, and draws its top view for `screen`.
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using static HostApp;

/// <summary>
/// Prefab templates and the BattleMgr are built first, then the DungeonMgr is created and given
/// them all; it is activated only at the end, after its fields are set.
/// </summary>
public static class DungeonScene {
	public static void Build() {
		Camera cam = Add<Camera>("Main Camera");
		// The camera sits above x = 2, the start column, and is tilted 60 degrees down, looking
		// toward +z.
		cam.transform.position = new Vector3(2, 10, -4);
		cam.transform.eulerAngles = new Vector3(60, 0, 0);
		GameObject canvas = Obj("Canvas");
		canvas.AddComponent<RectTransform>();

		GameObject player = Obj("player");
		player.AddComponent<Animator>();
		player.AddComponent<Collider>();
		player.AddComponent<PlayerAvator>();
		// DungeonMgr hands walking paths to this Movable.
		player.AddComponent<Movable>();

		Transform prefabs = Obj("Prefabs", null, false).transform;
		GameObject cell = Obj("Cell", prefabs);
		cell.AddComponent<Cell>();
		cell.AddComponent<ANode>();
		// The first child of each cell is its path overlay; TopView reads that child's active
		// flag.
		Obj("overlay", cell.transform, false);
		// The tags "Enemy", "Treasure" and "goal" match the CompareTag checks in TopView.
		GameObject enemy = Prefab("Enemy", prefabs, "Enemy");
		enemy.AddComponent<EnemyAvator>();
		enemy.AddComponent<Animator>();
		GameObject treasure = Prefab("Treasure", prefabs, "Treasure");
		GameObject goal = Prefab("Goal", prefabs, "goal");

		GameObject tgl = Obj("EquipTgl", prefabs);
		tgl.AddComponent<RectTransform>();
		EquipTgl equipTgl = tgl.AddComponent<EquipTgl>();
		equipTgl.img = Add<Image>("EquipImg", tgl.transform);
		equipTgl.nameTxt = Add<Text>("EquipName", tgl.transform);
		tgl.AddComponent<Button>();
		GameObject acquire = Obj("AcquireTreasure", prefabs);
		acquire.AddComponent<RectTransform>();
		AcquireTreasure at = acquire.AddComponent<AcquireTreasure>();
		at.treasureImg = Add<Image>("TreasureImg", acquire.transform);
		at.normalImg = Resources.Load<Sprite>("Treasure/normal");
		at.rareImg = Resources.Load<Sprite>("Treasure/rare");
		at.normalOpenImg = Resources.Load<Sprite>("Treasure/normal_open");
		at.rareOpenImg = Resources.Load<Sprite>("Treasure/rare_open");
		at.equipTglPrefab = tgl;

		DebugCtr debug = Add<DebugCtr>("Debug", canvas.transform);
		debug.stats = Add<Text>("DebugStats", debug.transform);
		Scenes.Nortification(canvas.transform);
		// The BattleMgr is built before the DungeonMgr so it can be handed over.
		BattleMgr bm = BattleScene.Build(player, canvas.transform);

		DungeonMgr dm = Add<DungeonMgr>("DungeonMgr", null, false);
		dm.battleMgr = bm;
		dm.cam = cam;
		dm.player = player;
		dm.cellPrefab = cell;
		dm.enemyPrefab = enemy;
		dm.treasurePrefab = treasure;
		dm.goalPrefab = goal;
		dm.acquireTreasurePrefab = acquire;
		dm.uiParent = canvas.transform;
		dm.gameObject.SetActive(true);
	}

	/// <summary>
	/// Every object built here gets a Collider, which is how TopView finds it.
	/// </summary>
	static GameObject Prefab(string name, Transform parent, string tag) {
		GameObject go = Obj(name, parent);
		go.tag = tag;
		go.AddComponent<Collider>();
		return go;
	}

	/// <summary>
	/// '#' wall, '.' dug cell, '*' path overlay on, 'T' treasure, 'E' enemy, 'G' goal, 'P' player; top row is the highest z.
	/// </summary>
	public static string TopView() {
		DungeonMgr dm = DungeonMgr.instance;
		Map map = dm == null ? null : dm.currentMap;
		if (map == null) return "no map\n";
		// The grid is indexed [x, z]; the map's y is world z.
		char[,] g = new char[map.width, map.height];
		for (int x = 0; x < map.width; x++)
			for (int z = 0; z < map.height; z++)
				g[x, z] = map.Get(x, z) != 0 ? '.' : '#';
		// Marks are written in order: cells, then path overlays, then tagged objects, then the
		// player, so each later mark overwrites an earlier one.
		foreach (ANode n in Object.FindObjectsOfType<ANode>())
			if (n.transform.childCount > 0 && n.transform.GetChild(0).gameObject.activeSelf) Put(g, n.transform.position, '*');
		foreach (Collider c in Object.FindObjectsOfType<Collider>())
			if (c.gameObject != dm.player) Put(g, c.transform.position, c.CompareTag("Treasure") ? 'T' : c.CompareTag("Enemy") ? 'E' : c.CompareTag("goal") ? 'G' : '?');
		Put(g, dm.player.transform.position, 'P');

		StringBuilder sb = new StringBuilder("map " + map.width + "x" + map.height + " depthId " + map.depthId + "\n   ");
		// The column header is x mod 10, so column 12 shows "2".
		for (int x = 0; x < map.width; x++) sb.Append(x % 10);
		sb.Append('\n');
		// Rows are printed from the highest z down, so the top row is the far side.
		for (int z = map.height - 1; z >= 0; z--) {
			sb.Append(z.ToString().PadLeft(2) + ' ');
			for (int x = 0; x < map.width; x++) sb.Append(g[x, z]);
			sb.Append('\n');
		}
		Vector3 p = dm.player.transform.position;
		sb.Append("player " + Mathf.RoundToInt(p.x) + "_" + Mathf.RoundToInt(p.z) + " state " + dm.battleMgr.currentState + "\n");
		return sb.ToString();
	}

	static void Put(char[,] g, Vector3 pos, char c) {
		// Positions are rounded to a cell, and anything off the grid is ignored.
		int x = Mathf.RoundToInt(pos.x), z = Mathf.RoundToInt(pos.z);
		if (x >= 0 && z >= 0 && x < g.GetLength(0) && z < g.GetLength(1)) g[x, z] = c;
	}
}
