// A bar that fills an Image by current / max.
using UnityEngine;
using UnityEngine.UI;

public class Gauge : MonoBehaviour {
	public Image image;

	public void Set(float current, float max) {
		image.fillAmount = max == 0 ? 0 : current / max;
	}

	public void SetReverse(float current, float max) {
		image.fillAmount = 1 - (max == 0 ? 0 : current / max);
	}
}
