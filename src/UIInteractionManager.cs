/*
 * Turns off UI camera input while the app is unfocused or paused.
 */
using UnityEngine;

public class UIInteractionManager : MonoBehaviour
{
	public UICamera UICamera;
	
	void OnApplicationFocus(bool hasFocus)
	{
		this.UICamera.enabled = hasFocus;
	}

	void OnApplicationPause(bool pauseStatus)
	{
		this.UICamera.enabled = !pauseStatus;
	}
}
