/*
 * Copies a mission text and its reward text into two display labels.
 */
using UnityEngine;

public class MissionClearManager : MonoBehaviour {
	public UILabel labelMission;

	public UILabel labelReward;

	public void SetMissionInfo(string mission, string reward)
	{
		labelMission.text = mission;
		labelReward.text = reward;
	}
}
