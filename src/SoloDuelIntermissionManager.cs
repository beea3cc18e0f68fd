/*
 * Runs the solo duel intermission screen. Start finds the medal containers and labels by name,
 * resets both medal sets, starts hit point recovery, refreshes the hp display and attaches a
 * background widget once it has loaded. Update rewrites the overkill score and stage position
 * every frame. The next button ends the intermission by clearing the manager's flag and destroying
 * this object, while retire asks for confirmation first.
 */
using UnityEngine;
using System;
using UniRx;

public class SoloDuelIntermissionManager : MonoBehaviour {
	private GameObject party_medals;
	private GameObject support_medals;
	private UILabel labelScore;
	private UILabel labelStage;

	// Use this for initialization
	void Start () {
		party_medals = Util.UIFindName ("Container(FangMedal1_IM)");
		support_medals = Util.UIFindName ("Container(FangMedal_Assist_IM)");
		labelScore = Util.UIFindName ("Label(OverKillScore)").GetComponent<UILabel> ();
		labelStage = Util.UIFindName ("Label(TowerNowStage)").GetComponent<UILabel> ();

		this.party_medals.GetComponent<PVPFangMedalManager> ().ResetFang ();
		this.support_medals.GetComponent<PVPFangMedalManager> ().ResetFang ();

		RecoveryHitpoint ();

		UpdateStatus ("hp", false);

		ResourceCache.Create<GameObject> ("BGWidget0001")
			.Subscribe (instance => {
			instance.transform.parent = this.transform.FindChild ("Sprite (WindowBack)_pvp");
			instance.transform.localPosition = new Vector3(0,0,0);
			instance.transform.localScale = Vector3.one;
			instance.gameObject.SetActive (true);
		});
	}
	
	// Update is called once per frame
	void Update () {
		this.labelScore.text = "" + RenriRia.CS.Singleton<PVPManagerParam>.Instance.SoloDuelHistory.OverkillScore;
		var dungeon_data = StageDataManager.Instance.GetDungeonData (RenriRia.CS.Singleton<PVPManagerParam>.Instance.SoloDuelHistory.DungeonId);
		int max_stage = dungeon_data.MaxStage;
		int nowStage = RenriRia.CS.Singleton<PVPManagerParam>.Instance.SoloDuelHistory.StageId;
		int count = 0;
		// Follows the stage chain from StartStageId through the second comma-separated field of
		// NextStageParam, counting hops until it reaches the current stage or 0. Example: start
		// 10, then 11, then current 12 gives count 2, so the label reads 3/max.
		for (int stage_id = dungeon_data.StartStageId;
			stage_id != 0 && stage_id != nowStage;) {
			var stage_data = StageDataManager.Instance.GetStageData (stage_id);
			if (stage_data.NextStageParam != string.Empty) {
				stage_id = int.Parse (stage_data.NextStageParam.Split (new Char[] { ',' }) [1]);
			} else {
				stage_id = 0;
			}
			count += 1;
		}
		this.labelStage.text = "" + (count + 1) + "/" + (max_stage);
	}

	public void OnButtonNext()
	{
		SoundManager.PlaySE ("button_on");

		((PVPManager)MonoSingleton<GameManager>.Instance).IsInterMission = false;
		DestroyImmediate (this.gameObject);
	}

	public void RecoveryHitpoint()
	{
		// The auto recover balloon appears only when the party medals report that recovery
		// started.
		if (this.party_medals.GetComponent<PVPFangMedalManager> ().StartRecoveryHitpoint ()) {
			this.transform.FindChild ("ItemBoxManager").gameObject.GetComponent<SoloDuelItemBoxManager> ().DispItemUseBalloon (
				StringManager.T ("System:SOLO_DUEL_AUTO_RECOVER"));
		}
	}

	public void UpdateStatus(string kind, bool is_gauge = false)
	{
		// "assist" updates the support medals; any other kind updates the party medals, and
		// is_gauge also refreshes the party HP gauge.
		if (kind == "assist") {
			this.support_medals.GetComponent<PVPFangMedalManager> ().UpdateStatusDisp (kind);
		} else {
			this.party_medals.GetComponent<PVPFangMedalManager> ().UpdateStatusDisp (kind);
		}
		if (is_gauge) {
			this.party_medals.GetComponent<PVPFangMedalManager> ().UpdateHPGauge ();
		}
	}

	public void OnRetire()
	{
		SoundManager.PlaySE ("button_on");

		CommonDialog.Instance.Open2 (StringManager.T ("System:CONFIRM"), StringManager.T ("System:SOLE_DUEL_RETIRE_CONFIR"), n =>
			{
				// Button index 0 is the first button, labelled with DEFAULT_YES; any other answer
				// does nothing.
				if( n == 0){
					((PVPManager)MonoSingleton<GameManager>.Instance).RetireSoloDuel();
				}
			}, "DEFAULT_YES", "DEFAULT_NO"
		);
	}
}
