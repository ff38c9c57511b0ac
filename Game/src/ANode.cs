/*
 * Pathfinding cell for an A*-style search. Its position is the rounded world x and z, and each
 * search stores a status, a path cost, a Manhattan heuristic and a parent link. SetHeuristic must
 * run on each node before a search because it also clears status and parent. Open then sets cost
 * and parent, and DumpRecursive follows the parents back from the goal.
 */
using System.Collections.Generic;
using UnityEngine;

public class ANode : MonoBehaviour {
	[HideInInspector]
	public int x;
	[HideInInspector]
	public int z;
	[HideInInspector]
	public List<ANode> neighbors = new List<ANode>();

	private enum Status {
		None,
		Open,
		Closed
	}

	private Status currentStatus;
	private int cost;
	private int heuristicCost;
	private ANode parentNode;

	public void Init(Vector3 v3) {
		x = Mathf.RoundToInt(v3.x);
		z = Mathf.RoundToInt(v3.z);
	}

	public void Init(GameObject g) {
		x = Mathf.RoundToInt(g.transform.position.x);
		z = Mathf.RoundToInt(g.transform.position.z);
	}

	public void SetNeighbors(ANode node) {
		neighbors.Add(node);
	}

	public void SetHeuristic(Vector2 goal) {
		currentStatus = Status.None;
		parentNode = null;
		float deltaX = Mathf.Abs(goal.x - x);
		float deltaZ = Mathf.Abs(goal.y - z);
		// This is the Manhattan distance, with goal.y holding the z coordinate: node (3,5) and
		// goal (1,1) give 2 + 4 = 6.
		heuristicCost = (int)(deltaX + deltaZ);
	}

	public void Open(ANode parent, int cost) {
		currentStatus = Status.Open;
		this.cost = cost;
		this.parentNode = parent;
	}

	public void Close() {
		currentStatus = Status.Closed;
	}

	public bool IsGoal() {
		// A distance of zero means this cell is the goal.
		return heuristicCost <= 0;
	}

	public int Score() {
		return cost + heuristicCost;
	}

	/// <summary>
	/// The goal is added first and then each parent, so the list runs from the goal back to the
	/// start, and each node's overlay children are switched on.
	/// </summary>
	public void DumpRecursive(List<Vector2> points) {
		points.Add(new Vector2(x,z));
		SetOverlay(true);
		if(parentNode != null)
			parentNode.DumpRecursive(points);
	}

	public void SetOverlay(bool isOn) {
		foreach(Transform child in this.gameObject.transform) {
			child.gameObject.SetActive(isOn);
		}
	}

	public void Dump() {
		print(gameObject.name);
	}

	public bool CanOpen() {
		return currentStatus == Status.None;
	}

	override public string ToString() {
		return "X:" + x + " Z:" + z + " NB:" + neighbors.Count + " " + gameObject.name;
	}
}
