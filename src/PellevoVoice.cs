/*
 * Plays the attached AudioSource on Initialize, unless the saved voice volume is zero.
 */
using UnityEngine;

public class PellevoVoice : MonoBehaviour
{
	/// <summary>
	/// 初期化
	/// </summary>
	public void Initialize()
	{
		// 音声
		if (RenriRia.CS.PlayerPrefs.GetFloat("volumeVOICE", 1.0f) != 0)
		{
			AudioSource audio = GetComponent<AudioSource>();
			audio.Play();
		}
	}
}
