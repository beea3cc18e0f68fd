/*
 * Shows the stage number as digits by stripping every non-digit from the stage title, so "B12F"
 * would display 12.
 */
using UnityEngine;
using RogueLib;

//----------------------------
// フロアスタートのスプライト
//----------------------------
public class FloorStartDisp : MonoBehaviour {

	public DispNumber floorNumber;

	// Use this for initialization
	void Start () {
		string stageNumber = System.Text.RegularExpressions.Regex.Replace (RogueEngine.Instance.GetStageTitle(), @"[^\d]","");
		floorNumber.SetNumber(int.Parse(stageNumber));
	}
}
