// Stand-in for the Fade UI asset: cutoutRange moves to 1 (FadeIn) or 0 (FadeOut) over game time, then the action runs.
using System;
using System.Collections;
using UnityEngine;

public class Fade : MonoBehaviour {
	public float cutoutRange;

	public void FadeIn(float time, Action action) => Run(1, time, action);
	public void FadeOut(float time, Action action = null) => Run(0, time, action);

	void Run(float to, float time, Action action) {
		StopAllCoroutines();
		StartCoroutine(Move(to, time, action));
	}

	IEnumerator Move(float to, float time, Action action) {
		while (cutoutRange != to) {
			yield return null;
			float step = time > 0 ? Time.deltaTime / time : 1;
			cutoutRange = to > cutoutRange ? Mathf.Min(to, cutoutRange + step) : Mathf.Max(to, cutoutRange - step);
		}
		action?.Invoke();
	}
}
