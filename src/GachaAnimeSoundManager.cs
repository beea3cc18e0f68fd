/*
 * Wraps two gacha thunder sound effects as parameterless methods, each making one SoundManager
 * call.
 */
using UnityEngine;

public class GachaAnimeSoundManager : MonoBehaviour
{
	public void PlayThunderNormalSE()
	{
		SoundManager.PlaySE("lot_thunder");
	}

	public void PlayThunderChangeSE()
	{
		SoundManager.PlaySE("lot_change");
	}
}
