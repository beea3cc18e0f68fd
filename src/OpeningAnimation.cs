/*
 * Fills the battle opening screen's labels and plate sprites, then replays its Animation from the
 * start; OnStartBattle passes control to the game manager as a PVPManager, and OnDispVS spawns the
 * VS effect under this object.
 */
using UnityEngine;

/// <summary>
/// 戦闘時のオープニングアニメーション再生
/// </summary>
public class OpeningAnimation : MonoBehaviour
{
	public UILabel	battleTitleText;
	public UILabel	labelPlayer1;
	public UILabel	labelPlayer2;
	public UILabel	labelGrade1;
	public UILabel	labelGrade2;
	public UISprite	spritePlate1;
	public UISprite	spritePlate2;

	public void SetTitle(string title)
	{
		battleTitleText.text = title;
	}

	public void SetPlayerName(string name1, string name2)
	{
		labelPlayer1.text = name1;
		labelPlayer2.text = name2;
	}

	public void SetGradeName(string name1, string name2)
	{
		labelGrade1.text = name1;
		labelGrade2.text = name2;
	}

	public void SetPlate(int plate1, int plate2)
	{
		// Plate indices are zero-based while sprite names count from 1, so plate 0 selects banner
		// suffix 1.
		spritePlate1.spriteName = "pvp_banner_player_" + (plate1 + 1);
		spritePlate2.spriteName = "pvp_banner_player_" + (plate2 + 1);
	}

	/// <summary>
	/// アニメーション開始
	/// </summary>
	public void StartAnimation()
	{
		// Rewinding before activation makes a repeated call start again from the first frame.
		GetComponent<Animation>().Rewind();
		gameObject.SetActive(true);
		GetComponent<Animation>().Play();
	}

	/// <summary>
	/// アニメーション終了
	/// </summary>
	public void Close()
	{
		gameObject.SetActive(false);
	}
	/// <summary>
	/// 戦闘開始
	/// </summary>
	public void OnStartBattle()
	{
		((PVPManager)MonoSingleton<GameManager>.instance).OnStartBattle ();
	}

	/// <summary>
	/// VSのエフェクト開始
	/// </summary>
	public void OnDispVS()
	{
		MonoSingleton<GameEffectCreator>.instance.CreateEffectOnParent("Effect174_PvpVS", gameObject, null);
	}
}
