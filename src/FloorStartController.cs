/*
 * Fills the floor-start banner. Awake shows the stage title, SetLastFloor replaces it with the
 * localized last-floor text, and SetDungeonName sets the name label.
 */
using RogueLib;
using UnityEngine;

/// <summary>
/// 探索開始のステートメントを制御する
/// </summary>
public class FloorStartController : MonoBehaviour {
	
	/// <summary>
	/// フロア数の表示ラベル
	/// </summary>
	public UILabel floorNumber;

	public UILabel dungeonName;

	void Awake(){
		floorNumber.text = RogueEngine.Instance.GetStageTitle();
	}

	public void SetLastFloor(){
		floorNumber.text = StringManager.T("System:DUNGEON_LAST_FLOOR");
	}

	public void SetDungeonName(string name) {
		dungeonName.text = name;
	}
}
