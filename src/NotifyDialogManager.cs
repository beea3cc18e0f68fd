/*
 * Shows the on or off button of the stamina notification toggle from a saved preference, and saves
 * the choice each time a button is pushed.
 */
using UnityEngine;
using RenriRia.CS;

public class NotifyDialogManager : MonoBehaviour
{
    public GameObject notifyButtonON;
    public GameObject notifyButtonOFF;

	// Use this for initialization
	void Start ()
    {
	}

    void OnEnable()
    {
        // With no saved value, the toggle starts as on.
        if (RenriRia.CS.PlayerPrefs.GetBool("notification_staminamax", true))
        {
            notifyButtonON.SetActive(true);
            notifyButtonOFF.SetActive(false);
        }
        else
        {
            notifyButtonON.SetActive(false);
            notifyButtonOFF.SetActive(true);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void OnPushOn()
    {
        notifyButtonON.SetActive(true);
        notifyButtonOFF.SetActive(false);
        // Each push writes the setting and flushes it at once.
        RenriRia.CS.PlayerPrefs.SetBool("notification_staminamax", true);
        RenriRia.CS.PlayerPrefs.Flush();
    }

    public void OnPushOff()
    {
        notifyButtonON.SetActive(false);
        notifyButtonOFF.SetActive(true);
        RenriRia.CS.PlayerPrefs.SetBool("notification_staminamax", false);
        RenriRia.CS.PlayerPrefs.Flush();
    }
}
