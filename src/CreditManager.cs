/*
 * Shows or hides this panel's game object, playing the button sound first.
 */
using UnityEngine;

public class CreditManager : MonoBehaviour
{
	public void OpenPanel ()
	{
		SoundManager.PlaySE ("button_on");
		gameObject.SetActive (true);
	}

	public void ClosePanel ()
	{
		SoundManager.PlaySE ("button_on");
		gameObject.SetActive (false);
	}
}
