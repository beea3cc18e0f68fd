/*
 * Copies the saved BGM, SE or VOICE volume, chosen in the inspector by targetType, into a sibling
 * UIPlaySound's volume once at start.
 */
using UnityEngine;

/// <summary>
/// AudioSound用拡張クラス
/// </summary>
public class UIPlaySoundVolume : MonoBehaviour
{
	[EnumLabel("ボリューム設定")]
	public TargetType targetType = TargetType.NONE;

	/// <summary>
	/// 開始
	/// </summary>
	void Start ()
	{
		// コンポーネントを取得
		UIPlaySound component = GetComponent<UIPlaySound>();
		// Without a UIPlaySound nothing happens; NONE also leaves the volume untouched, and an
		// unset preference gives 1.0.
		if (component != null)
		{
			if (targetType == TargetType.BGM)
			{
				float volume = RenriRia.CS.PlayerPrefs.GetFloat("volumeBGM", 1.0f);
				component.volume = volume;
			}
			else
			if (targetType == TargetType.SE)
			{
				float volume = RenriRia.CS.PlayerPrefs.GetFloat("volumeSE", 1.0f);
				component.volume = volume;
			}
			else
			if (targetType == TargetType.VOICE)
			{
				float volume = RenriRia.CS.PlayerPrefs.GetFloat("volumeVOICE", 1.0f);
				component.volume = volume;
			}
		}
	}


	public enum TargetType
	{
		/// <summary> 未設定 </summary>
		[EnumLabel("未設定")]
		NONE = 0,

		/// <summary> BGM </summary>
		[EnumLabel("BGM")]
		BGM = 1,

		/// <summary> SE </summary>
		[EnumLabel("SE")]
		SE = 2,

		/// <summary> VOICE </summary>
		[EnumLabel("VOICE")]
		VOICE = 3,
	}
}
