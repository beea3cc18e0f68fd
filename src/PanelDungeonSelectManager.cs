using UnityEngine;

public class PanelDungeonSelectManager : MonoBehaviour {

	public GameObject mainDungeon;
	public GameObject tutorialDungeon;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/**
   * メインクエストのセット
   */
	public void SetMain(){
		mainDungeon.SetActive (true);
	}

	/**
   * チュートリアルのセット
   */
	public void SetTutorial(){
		// The tutorial object is never touched; selecting it only hides the main dungeon.
		mainDungeon.SetActive (false);
	}
}
