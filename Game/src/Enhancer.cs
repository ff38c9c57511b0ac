// Random helpers: a random pick from a list and a chance roll.
using UnityEngine;
using System.Collections.Generic;

public static class Enhancer {
	public static T PickRandom<T>(List<T> list) {
		return list[Random.Range(0, list.Count)];
	}
}

public static class ProbabilityCalculator {
	public static bool Judge(float probability) {
		return Random.value < probability;
	}
}
