// The notification panel: shows a message (and an image) for a moment.
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class NortificationCtr : MonoBehaviour {
	public static NortificationCtr instance;
	public GameObject panel;
	public Text text;
	public Image image;
	/// <summary>
	/// Holds the running hide timer so a new message can cancel it.
	/// </summary>
	IEnumerator hide;

	void Awake() {
		instance = this;
	}

	public void Show(string val, bool isRare, Sprite sprite) {
		panel.SetActive(true);
		text.text = isRare ? "<color=yellow>" + val + "</color>" : val;
		image.sprite = sprite;
		// The image object is hidden when no sprite is given.
		image.gameObject.SetActive(sprite != null);
		// Stopping the old timer keeps an earlier message's timer from hiding a newer message
		// early; each Show restarts the full 2 seconds.
		if(hide != null) StopCoroutine(hide);
		hide = Hide();
		StartCoroutine(hide);
	}

	IEnumerator Hide() {
		yield return new WaitForSeconds(2f);
		panel.SetActive(false);
	}
}
