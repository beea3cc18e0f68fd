/*
 * Deactivates this component's GameObject when CloseDialog is called.
 */
using UnityEngine;

public class DialogCloser : MonoBehaviour {

	public void CloseDialog() {
		gameObject.SetActive(false);
	}

}
