/*
 * Every frame, even in the editor, deactivates each iOSOnly object and activates each androidOnly
 * object.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AndroidIOSSwitch : MonoBehaviour
{
    public GameObject[] androidOnly;
	public GameObject[] iOSOnly;

	void Update()
	{
		foreach (GameObject g in this.iOSOnly) {
			g.gameObject.SetActive(false);
		}

		foreach (GameObject g in this.androidOnly) {
			g.gameObject.SetActive(true);
		}
	}
}
