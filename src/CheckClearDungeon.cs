/*
 * Disables the button for difficulty 1, and on each enable shows the clear marker if the key
 * dungeon{no}-{difficulty}, such as dungeon3-2, holds a positive value.
 */
using RenriRia.CS;
using UnityEngine;

public class CheckClearDungeon : MonoBehaviour
{
	public int difficulty;
	public GameObject objectClear;

	void Start ()
	{
		if (difficulty == 1) {
			gameObject.GetComponent<UIButton> ().isEnabled = false;
		}
	}
	void OnEnable ()
	{
		int dungeonId = RenriRia.CS.PlayerPrefs.GetInt ("dungeon_no", 0);
		bool isClear = RenriRia.CS.PlayerPrefs.GetInt ("dungeon" + dungeonId + "-" + this.difficulty, 0) > 0;
		this.objectClear.SetActive (isClear);
	}
}
