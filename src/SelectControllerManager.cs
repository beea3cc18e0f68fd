/*
 * Marks the selected control mode each time the object is enabled, by swapping the background
 * sprites of the analog and digital buttons according to a stored integer preference.
 */
using UnityEngine;

public class SelectControllerManager : MonoBehaviour
{
	public UIController _uiContoroller;

	public GameObject spriteAnalogButton;
	public GameObject spriteDigitalButton;

	void OnEnable ()
	{
		// Any positive stored value counts as digital; a missing key reads as 0, so analog is
		// shown as selected.
		if (RenriRia.CS.PlayerPrefs.GetInt("key_digital", 0) > 0) {
			spriteAnalogButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "button_analog_off";
			spriteDigitalButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "button_digital";
		} else {
			spriteAnalogButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "button_analog";
			spriteDigitalButton.transform.FindChild ("Background").GetComponent<UISprite> ().spriteName = "button_digital_off";
		}
	}

	/// <summary>
	/// Empty body: calling it changes neither the stored preference nor the button sprites.
	/// </summary>
	public void SetDigital ()
	{

	}
	
	public void SetAnalog ()
	{

	}
	
	private void Start ()
	{

	}
	
	void Update ()
	{
	
	}
}
