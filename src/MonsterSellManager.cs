/*
 * Holds the base and feed selection panels and tracks up to five chosen feed monsters, where -1
 * marks an empty slot. Start fills every slot with -1. Opening the feed panel refreshes its list,
 * clears the marks, then re-marks the feeds that were already chosen in the other slots.
 */
using UnityEngine;

public class MonsterSellManager : MonoBehaviour {
	
	public GameObject baseSelectPanel;
	public GameObject feedsSelectPanel;
	public GameObject dialogLevelup;
	public GameObject dialogNoGold;

	public MonsterManager baseMonsterManager;
	public MonsterManager feedsMonsterManager;

	public UILabel labelBaseMonster;
	public UISprite spriteBaseMonster;
	public UILabel labelGold;
	public UILabel labelExp;

	public UISprite[] spriteFeedsMonsters = new UISprite[5];

	private int targetFeedsNo = -1;
	private int[] targetFeedsMonsters = new int[5];

	// Use this for initialization
	void Start () {
		for (int i = 0; i < 5; i++) {
			targetFeedsMonsters [i] = -1;
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void OpenFeedsSelectPanelMulti() {
		feedsMonsterManager.SetMonsterList ();
		
		for (int k = 0; k<20; k++) {
			feedsMonsterManager.UnsetSelectedMonster(k);
		}
		
		for (int t = 0; t < 5; t++) {
			// The slot being edited (targetFeedsNo) is skipped, so its own current feed is not
			// shown as taken. -1 matches no slot, so then all chosen feeds are marked.
			if (t == targetFeedsNo) {
				continue;
			}
			
			if (targetFeedsMonsters [t] > -1) {
				feedsMonsterManager.SetSelectedMonster (targetFeedsMonsters [t]);
			}
		}
		SoundManager.PlaySE ("button_on");

		feedsSelectPanel.gameObject.SetActive (true);
	}

	public void CloseFeedsSelectPanel() {
		SoundManager.PlaySE ("button_on");

		feedsSelectPanel.gameObject.SetActive (false);
	}
}
