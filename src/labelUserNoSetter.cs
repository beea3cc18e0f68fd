/*
 * Shows the saved user_no_text2 each frame, color-tagged while WebApiManager.IsRedirect is set.
 */
using UnityEngine;

public class labelUserNoSetter : MonoBehaviour
{


    void Update()
    {
		string userNoString="";
		if (WebApiManager.IsRedirect) {
			userNoString = "[888888]";
		}
		this.gameObject.GetComponent<UILabel>().text = userNoString + RenriRia.CS.PlayerPrefs.GetString("user_no_text2", "");
	}
}
