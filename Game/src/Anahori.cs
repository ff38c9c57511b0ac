/*
 * Maze carver: Exec digs recursively from cell (2,2), marks cells as NODE in a Map and returns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Anahori {
	private const int NONE = 0;
	private const int NODE = 1;

	private int startX;
	private int startY;
	private Map map;

	public Anahori(int width, int height) {
		map = new Map(width, height);
		startX = 2;
		startY = 2;
	}

	public Map Exec() {
		Dig(startX, startY);
		return map;
	}

	private void Dig(int x, int y) {
		map.Set(x, y, NODE);

		var ways = new List<Vector2>() {
			new Vector2(-1, 0), 
			new Vector2(1, 0),
			new Vector2(0, -1), 
			new Vector2(0, 1)
		};

		// Sorting by fresh Guids shuffles the four directions, so each cell tries them in random
		// order.
		ways = ways.OrderBy(d => Guid.NewGuid()).ToList();

		foreach(var way in ways) {
			var w = (int)way.x;
			var h = (int)way.y;
			// It moves two cells at a time; if the target is still NONE, the cell between is
			// carved too, so visited cells sit at even offsets from the start.
			var nx = x + w * 2;
			var ny = y + h * 2;

			if (map.Get(nx, ny) == NONE) {
				map.Set(x + w, y + h, NODE);
				this.Dig(nx, ny);
			}
		}
	}
}
