using UnityEngine;
using PlayerPrefs = RenriRia.CS.PlayerPrefs;

public class MissionNotifyDialogManager : MonoBehaviour {

	public GameObject notifyButtonON;
	public GameObject notifyButtonOFF;

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// The stored setting is read every time the dialog is shown. When nothing is saved yet,
	/// notifications count as on.
	/// </summary>
	void OnEnable(){
		if (PlayerPrefs.GetBool("notification_mission", true)) {
			notifyButtonON.SetActive(true);
			notifyButtonOFF.SetActive(false);
		} else {
			notifyButtonON.SetActive(false);
			notifyButtonOFF.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Push on button.
	/// </summary>
	public void  OnPushOn (){
		notifyButtonON.SetActive(true);
		notifyButtonOFF.SetActive(false);
		// Flush is called so the choice is saved straight away rather than later.
		PlayerPrefs.SetBool("notification_mission", true);
		PlayerPrefs.Flush();
	}

	/// <summary>
	/// Push off button.
	/// </summary>
	public void  OnPushOff (){
		notifyButtonON.SetActive(false);
		notifyButtonOFF.SetActive(true);
		PlayerPrefs.SetBool("notification_mission", false);
		PlayerPrefs.Flush();
	}

}
