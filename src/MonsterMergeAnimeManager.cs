/*
 * Sound and step handlers for the merge animation. Most of them forward to the MergePlayManager on
 * the parent object, and the collision and wall sounds are skipped entirely during a limit-break
 * merge.
 */
using UnityEngine;

/// <summary>
/// 強化合成アニメーション管理クラス
/// </summary>
public class MonsterMergeAnimeManager : MonoBehaviour {

	//回転するところへ
	public void RotateFeedInit()
	{
		// During a limit-break merge this opening sound is not played.
		if(MonoSingleton<HomeManager>.instance._monsterManager.IsLimitBreakMerge)
			return;

		SoundManager.PlaySE("mergecollision");
	}

	public void RotateFeed()
	{
		if(MonoSingleton<HomeManager>.instance._monsterManager.IsLimitBreakMerge)
			return;

		// Feed rotation is only started for normal merges.
		transform.parent.gameObject.GetComponent<MergePlayManager>().SetRotateFeed();
	}

	public void AnimateResultMonster()
	{
		transform.parent.gameObject.GetComponent<MergePlayManager>().SetAnimateResultMonster();
	}

	//SE
	public void PlaySE_BaseUpStop()
	{
		if(MonoSingleton<HomeManager>.instance._monsterManager.IsLimitBreakMerge)
			return;

		SoundManager.PlaySE("item_wall");
	}
	public void PlaySE_Collision()
	{
		if(MonoSingleton<HomeManager>.instance._monsterManager.IsLimitBreakMerge)
			return;

		SoundManager.PlaySE("mergecollision");
	}
	public void PlaySE_Result()
	{
		// Resets the skip time scale and blocks further skipping before the result sound, so the
		// result plays at normal speed.
		transform.parent.gameObject.GetComponent<MergePlayManager>().ResetSkipTimeScale();
		transform.parent.gameObject.GetComponent<MergePlayManager>().IsNotSkipTimeScale = true;

		if(MonoSingleton<HomeManager>.instance._monsterManager.IsLimitBreakMerge)
			Invoke("playSE_result", 2.2f);
		else
			SoundManager.PlaySE("mergeresult");

	}

	public void StartLevelupAnime()
	{
		transform.parent.gameObject.GetComponent<MergePlayManager>().StartGauge();
	}


	private void playSE_result()
	{
		// Requires a child named "EffectKyokugenToppa"; it is shown or hidden each time so a
		// previous run's state does not carry over.
		if(MonoSingleton<HomeManager>.instance._monsterManager.IsKyokugenBreakAnime)
		{
			transform.FindChild("EffectKyokugenToppa").gameObject.SetActive(true);
		}
		else
		{
			transform.FindChild("EffectKyokugenToppa").gameObject.SetActive(false);
		}
		SoundManager.PlaySE("mergeresult");
	}
}
