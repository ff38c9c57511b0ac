/*
 * Only holds references to two buttons and a text field for other code to configure.
 */
using UnityEngine;
using UnityEngine.UI;

public class Confirmation : MonoBehaviour {
	public Button ok;
	public Button no;
	public Text description;
}
