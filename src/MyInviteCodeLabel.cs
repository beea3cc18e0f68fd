/*
 * Shows the user's invite ID in upper case whenever enabled.
 */
using UnityEngine;

using RenriRia.CS;

public class MyInviteCodeLabel : MonoBehaviour {
	void OnEnable () {
		GetComponent<UILabel> ().text = UserData.Instance.InviteId.ToUpper ();
	}
}
