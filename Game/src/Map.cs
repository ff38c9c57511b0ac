// A dungeon floor (a grid of cells, 0 = wall, with its enemies, treasures and goal; saved by ES2) and the floor settings of a Depth row.
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Cells are row-major, so (x, y) is at y * width + x; with width 5, (2, 3) is index 17.
/// </summary>
public class Map {
	public int width;
	public int height;
	public int depthId;
	public int[] cells;
	public List<Vector2> enemies = new List<Vector2>();
	public List<Vector2> treasures = new List<Vector2>();
	public Vector2 goal;

	/// <summary>
	/// Leaves cells null; only the sized constructor allocates them.
	/// </summary>
	public Map() {
	}

	public Map(int width, int height) {
		this.width = width;
		this.height = height;
		// New cells are all 0, which means wall until dug.
		cells = new int[width * height];
	}

	public int Get(int x, int y) {
		// Off-grid reads return -1 instead of throwing.
		if(x < 0 || y < 0 || x >= width || y >= height) return -1;
		return cells[y * width + x];
	}

	/// <summary>
	/// No bounds check here; the caller must keep x and y inside the grid.
	/// </summary>
	public void Set(int x, int y, int v) {
		cells[y * width + x] = v;
	}

	public void RemoveTreasure(Vector2 v) {
		treasures.RemoveAll(t => Same(t, v));
	}

	public void RemoveEnemy(Vector2 v) {
		enemies.RemoveAll(e => Same(e, v));
	}

	/// <summary>
	/// Both sides are rounded, so positions with small float drift still match their cell.
	/// </summary>
	static bool Same(Vector2 a, Vector2 b) {
		return Mathf.RoundToInt(a.x) == Mathf.RoundToInt(b.x) && Mathf.RoundToInt(a.y) == Mathf.RoundToInt(b.y);
	}
}

/// <summary>
/// Copies one Depth row's fields, for DungeonMgr to read while a depth runs.
/// </summary>
public class Depth {
	public int depthId, depth, placeId, width, height, enemyNum, treasureNum;
	public float uniqueEnemy;
	public List<int> enemyIds;

	public Depth(Google2u.DepthDBRow r) {
		depthId = r._depthId;
		depth = r._depth;
		placeId = r._placeId;
		width = r._width;
		height = r._height;
		enemyNum = r._enemyNum;
		treasureNum = r._treasureNum;
		uniqueEnemy = r._uniqueEnemy;
		enemyIds = r._enemyIds;
	}
}
