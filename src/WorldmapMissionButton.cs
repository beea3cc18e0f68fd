/*
 * Mission row whose Setup shows or hides the achievement sprite by the achieve flag.
 */
using UnityEngine;
using RenriRia;
using DG.Tweening;

public class WorldmapMissionButton : MonoBehaviour {

	public UISprite AchieveSprite;
	public WorldmapMenuManager WorldmapMenu;

	private Sequence sequence;
	private bool inAnimation;

	public void Setup(int id, bool achieve)
	{
		AchieveSprite.gameObject.SetActive (achieve);
	}
}
