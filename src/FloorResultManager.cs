using UnityEngine;

public class FloorResultManager : MonoBehaviour {

	public UILabel labelResultEnemyText;
	public UILabel labelResultEnemyRankText;
	public UILabel labelResultEnemyBonusText;
	public UILabel labelResultTimeText;
	public UILabel labelResultTimeRankText;
	public UILabel labelResultTimeBonusText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Does nothing with the counts and times it receives.
	/// </summary>
	public void SetResult(int destroy_enemy, int total_enemy, float spend_time, float target_time)
	{
	}
	
	// SE再生
	public void PlaySE()
	{
		SoundManager.PlaySE("decide");
	}
}
