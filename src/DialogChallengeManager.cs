/*
 * Shows one mission of a dungeon at a time in a dialog and lets the player page through the
 * dungeon's missions. SetChallengeData must run first: it stores the dungeon id and index, counts
 * that dungeon's mission entries into maxCount, then calls setData to fill the labels. The prev
 * and next handlers move nowIndex, clamp it to the range 0 to maxCount-1, and redraw through
 * setData with the stored dungeonId.
 */
using UnityEngine;
using RenriRia.CS;

public class DialogChallengeManager : MonoBehaviour {

	public UILabel		    labelDungeon;
	public UILabel			labelMessage;
	public UILabel			labelClear;
	public UILabel			labelChallengeNo;
	public UILabel			labelNoContinue;
	public UILabel			labelNoItem;
	public GameObject		buttonLeft;
	public GameObject		buttonRight;

	private int	            dungeonId;
	private int	            nowIndex;
	/// <summary>
	/// Starts at 1 so that paging before SetChallengeData clamps the index to 0.
	/// </summary>
	private int	            maxCount = 1;

	public void SetChallengeData(int dungeon_id, int idx)
	{
		this.dungeonId = dungeon_id;
		this.nowIndex  = idx;

		// Set before setData so the page label and arrow visibility use this dungeon's count.
		this.maxCount = StageDataManager.Instance.dungeonDataDict[dungeon_id].mission_jobject.Count;
		setData(this.dungeonId, this.nowIndex);
	}
		
	private void setData(int dungeon_id, int idx)
	{
		string area_name = string.Empty;
		string dunge_desc = string.Empty;

		Master.AreaData area = StageDataManager.Instance.dungeonDataDict[dungeon_id].area;

		// With no area, both parts stay empty and the label shows only a line break.
		if(area != null) {
			area_name = "〜 " + area.Name + " 〜";
			dunge_desc = StageDataManager.Instance.dungeonDataDict[dungeon_id].Description;
		}
		
		labelDungeon.text = area_name + "\n" + dunge_desc;

        var missionJson = StageDataManager.Instance.dungeonDataDict [dungeon_id].mission_jobject [idx];
        // The mission's "action" entry is deserialized to produce the reward text shown in the
        // condition message.
        PresentCommand2 prize = JsonUtil.Deserialize<PresentCommand2>(missionJson ["action"]);

        labelMessage.text = StringManager.T("System:DIALOG_CHALLENGE_CONDITION", DfangUtil.MissionJsonToString (missionJson), prize.ToPresentCommand ().ToDescriptionString (false));

        // A missing "no_continue" or "no_items" key counts as false, which hides that label.
        labelNoContinue.gameObject.SetActive (missionJson.GetOrDefault<bool> ("no_continue", false));
        labelNoItem.gameObject.SetActive (missionJson.GetOrDefault<bool> ("no_items", false));

        if (Singleton<UserData>.Instance.IsMissionAchieved (dungeon_id, idx)) {
            labelClear.text = StringManager.T ("System:DIALOG_CHALLENGE_ACHIEVED");
        } else {
            labelClear.text = StringManager.T ("System:DIALOG_CHALLENGE_NOT_ACHIEVED");
        }
		
		// Example: with 3 missions at index 0 this shows "No.1 / 3", hides left and shows right;
		// at index 2 it hides right instead.
		if(this.maxCount > 1) {
			labelChallengeNo.text = "No." + (this.nowIndex+1) + " / " + this.maxCount;
			
			buttonLeft.SetActive(this.nowIndex > 0);
			buttonRight.SetActive(this.nowIndex < (this.maxCount-1));
		} else {
			labelChallengeNo.text = "No." + (this.nowIndex+1);
			
			buttonLeft.SetActive(false);
			buttonRight.SetActive(false);
		}
	}
	
	public void OnButtonNext()
	{
		this.nowIndex++;
		if(this.nowIndex >= this.maxCount) {
			this.nowIndex = this.maxCount - 1;
		}
		setData(this.dungeonId, this.nowIndex);
	}
	
	public void OnButtonPrev()
	{
		this.nowIndex--;
		if(this.nowIndex < 0) {
			this.nowIndex = 0;
		}
		setData(this.dungeonId, this.nowIndex);
	}
}
