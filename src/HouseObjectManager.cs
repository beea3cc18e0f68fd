/*
 * Shows the house sprite for the user's house level, turning the level index into a sprite number
 * through houseSpriteNameNo. UpdateHouseObject loads the old and new white filter sprites and
 * replays the attached UIPlayTween from its start. ShowAfterHouseObject then sets the base sprite
 * to the new level and stores it as houseLevel, which the next update uses as the before level.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using DG.Tweening;
using UnityEngine.UI;
using RenriRia.CS;

public class HouseObjectManager : MonoBehaviour {

	public UISprite spriteBaseHouse;
	public UISprite spriteBeforeHouseFilter;
	public UISprite spriteAfterHouseFilter;
	public UISprite spriteWindmill;

	private int houseLevel;
	private int before_houseLevel;
	private int after_houseLevel;

	/// <summary>
	/// Indexed by level, so levels 0 to 14 are valid. Levels 0 and 1 share "01", and 13 and 14
	/// share "13"; level 5 becomes "house_05".
	/// </summary>
	private string[] houseSpriteNameNo = new string[] {"01","01","02","03","04","05","06","07","08","09","10","11","12","13","13"};

	// Use this for initialization
	void Start () {
		houseLevel = UserData.Instance.HouseLevel;
		before_houseLevel = houseLevel;
		after_houseLevel = houseLevel;
		ShowAfterHouseObject();
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void UpdateHouseObject(){
		before_houseLevel = houseLevel;
		after_houseLevel = UserData.Instance.HouseLevel;
		spriteBeforeHouseFilter.spriteName = "house_white_" + houseSpriteNameNo[before_houseLevel];
		spriteAfterHouseFilter.spriteName = "house_white_" + houseSpriteNameNo[after_houseLevel];
		this.GetComponent<UIPlayTween>().resetOnPlay = true;
		this.GetComponent<UIPlayTween>().Play(true);
	}
	public void HideHouseObject(){
		spriteBaseHouse.gameObject.SetActive(false);
	}
	public void ShowAfterHouseObject(){
		spriteBaseHouse.spriteName = "house_" + houseSpriteNameNo[after_houseLevel];
		spriteBaseHouse.MakePixelPerfect();
		// Level 14 reuses the level 13 sprite, so the windmill is what sets it apart. Nothing here
		// turns the windmill off again.
		if (after_houseLevel == 14)
		{
			// 風車をつける
			spriteWindmill.gameObject.SetActive (true);
		}
		spriteBaseHouse.gameObject.SetActive(true);
		houseLevel = after_houseLevel;
	}
}
