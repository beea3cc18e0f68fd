/*
 * Shows and stores an on/off preference saved under key_effect_setting, marking the choice with
 * two child "Checked" sprites. Awake and OnEnable find those sprites by path if they are not
 * already cached. OnEnable syncs the sprites with the saved value, and each push handler updates
 * the sprites, saves the value and flushes it.
 */
using UnityEngine;
using RenriRia.CS;
using PlayerPrefs = RenriRia.CS.PlayerPrefs;

public class EffectSettingDialogManager : MonoBehaviour {

	private const string key_effect_setting = "setting_burst_fast_attack";	
	private GameObject spriteON;
	private GameObject spriteOFF;
	
	private void Awake()
	{
		if( spriteON == null ) {
			spriteON  = transform.FindChild("Dialog/Button(ON)/Sprite(Checked)").gameObject;
		}
		
		if( spriteOFF == null ) {
			spriteOFF  = transform.FindChild("Dialog/Button(OFF)/Sprite(Checked)").gameObject;
		}
	}

	private void OnEnable()
	{
		if( spriteON == null ) {
			spriteON  = transform.FindChild("Dialog/Button(ON)/Sprite(Checked)").gameObject;
		}
		
		if( spriteOFF == null ) {
			spriteOFF  = transform.FindChild("Dialog/Button(OFF)/Sprite(Checked)").gameObject;
		}
		
		// A key that was never saved reads as false, so OFF is shown.
		if( PlayerPrefs.GetBool(key_effect_setting, false) ) {
			spriteON.SetActive(true);
			spriteOFF.SetActive(false);
		} else {
			spriteON.SetActive(false);
			spriteOFF.SetActive(true);
		}		
	}
	
	public void OnPushOn()
	{
		spriteON.SetActive(true);
		spriteOFF.SetActive(false);
		PlayerPrefs.SetBool(key_effect_setting, true);
		// Flushing here writes the choice right away rather than waiting for a later save.
		PlayerPrefs.Flush();
	}

	public void OnPushOff()
	{
		spriteON.SetActive(false);
		spriteOFF.SetActive(true);
		PlayerPrefs.SetBool(key_effect_setting, false);
		PlayerPrefs.Flush();
	}
}
