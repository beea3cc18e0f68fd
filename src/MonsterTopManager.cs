/*
 * Shows the active merge bonus and the time left on it, refreshing once a second. The time table
 * entry "MergeBonusRate" is checked before "MergeSkillBonusRate" and its content becomes the rate
 * in the text. If a fixed-window bonus from the user's settings is currently running, it then
 * overwrites both labels with a rate of 2.
 */
using UnityEngine;
using RenriRia.CS;
using System;

public class MonsterTopManager : MonoBehaviour {
	public UILabel BonusLabel;
	public UILabel RestLabel;

	private float timer = 0f;

	void Start() {
		UpdateBonusLabel ();
	}

	void Update () {
		timer += Time.deltaTime;
		if (timer > 1f) {
			// Subtracting one instead of resetting keeps the leftover fraction, so updates stay
			// about one second apart.
			timer -= 1f;
			UpdateBonusLabel ();
		}
	}

	private void UpdateBonusLabel () {
		Action<string, UserData.TimeTable> f = (code, setting) => {
			string m = setting.Content;
			// Strips ".0" so that, for example, "2.0" is shown as "2".
			if (m.Contains (".0")) m = m.Replace (".0", string.Empty);
			this.BonusLabel.text = StringManager.T (code, m);
			this.RestLabel.text = DfangUtil.RestTimeString (setting.DisabledAt);
		};
		var data = new UserData.TimeTable ();
		if ((data = UserData.Instance.FindTimeTable ("MergeBonusRate")) != null) {
			f("System:MERGE_FANG_LEVEL_UP_PROB_BONUS", data);
		}
		else if ((data = UserData.Instance.FindTimeTable ("MergeSkillBonusRate")) != null) {
			f("System:MERGE_SKILL_LEVEL_UP_PROB_BONUS", data);
		}
		else {
			this.BonusLabel.text = string.Empty;
			this.RestLabel.text = string.Empty;
		}
		this.UpdateBonusLabelByGodsEye ();
	}

	private void UpdateBonusLabelByGodsEye () {
		var settings = UserData.Instance.Settings;
		var now = UserData.Instance.ServerNow;
		// The window includes its start time and excludes its end time.
		if (settings.MergeBonusEnabledAt <= now && settings.MergeBonusDisabledAt > now) {
			this.BonusLabel.text = StringManager.T("System:MERGE_FANG_LEVEL_UP_PROB_BONUS", 2);
			this.RestLabel.text = DfangUtil.RestTimeString (settings.MergeBonusDisabledAt);
		}
		else if (settings.MergeSkillBonusEnabledAt <= now && settings.MergeSkillBonusDisabledAt > now) {
			this.BonusLabel.text = StringManager.T("System:MERGE_SKILL_LEVEL_UP_PROB_BONUS", 2);
			this.RestLabel.text = DfangUtil.RestTimeString (settings.MergeSkillBonusDisabledAt);
		}
	}
}
