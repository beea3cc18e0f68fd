/*
 * Builds a grid of friend gacha result tiles and reveals them one by one, either per tap or on a
 * 0.6 second timer after AllSkip. MakeResultHokora must be called per result with indices 0, 1,
 * 2... before StartOpenHokora, which acts only once a tile exists, and every tile's click is wired
 * to OnNext. Update hands control to HomeManager 0.6 seconds after each tapped reveal and sets
 * isFinish once the counter passes the last index. A later OnNext destroys the tiles, resets the
 * counter and maximum, and returns to the friend room.
 */
using UnityEngine;
using RenriRia;
using RenriRia.CS;
using System.Collections.Generic;

public class FriendGachaResultController : MonoBehaviour {
    const int column = 2;
    const int row = 4;
    public GameObject scrollView;

    public UILabel labelBonusLevel;

    public GameObject buttonSkip;
    /// <summary>
    /// Repositioned after each new tile is added.
    /// </summary>
    public UIGrid grid;
    /// <summary>
    /// Index of the next tile to reveal; reaches hokora_open_max + 1 when all are open.
    /// </summary>
    private int hokora_open_counter = 0;
    /// <summary>
    /// Index of the last tile made, or -1 while none exist; three tiles give 2.
    /// </summary>
    private int hokora_open_max = -1;
    private bool is_open = false;
    private float hokora_open_starttime = 0.0f;
    private float hokora_open_durationtime = 0.6f;

    [SerializeField]
    private GameObject spriteHokoraPrefab;

    public GameObject gachaRoomPanel;

    private List<GameObject> objHokoras = new List<GameObject>();
    private bool is_skip_demo = false;
    public bool isFinish = false;
	
    public void Start()
    {
        // The prefab stays inactive as a template; each copy is activated when it is made.
        spriteHokoraPrefab.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        // The timer only runs between a reveal and its hand-off.
        if (!is_open)
        {
            return;
        }

        // Past the last index there is nothing left to time.
        if (hokora_open_counter > hokora_open_max + 1)
        {
            return;
        }

        // Waits until hokora_open_durationtime seconds have passed since the last reveal.
        if (hokora_open_starttime + hokora_open_durationtime >= Time.time)
        {
            return;
        }
                
        if (!isFinish)
        {
            if (!is_skip_demo)
            {
                // After a tapped reveal, control goes to HomeManager and is_open is cleared so
                // OnNext can reveal again.
                MonoSingleton<HomeManager>.Instance.gachaFriendPlay();
                is_open = false;
                hokora_open_starttime = Time.time;
            }
            else
            {
                // In skip mode the next tile opens and the timer restarts, so tiles appear 0.6
                // seconds apart.
                if (hokora_open_counter <= hokora_open_max)
                {
                    openHokora(hokora_open_counter);
                    hokora_open_counter++;
                    hokora_open_starttime = Time.time;
                }
            }
        }
        // The counter > 0 test keeps an empty set from counting as finished.
        if (hokora_open_counter > 0 && hokora_open_counter == hokora_open_max + 1)
        {
            isFinish = true;
        }
    }

    public void StartOpenHokora(int bonus_level){
		// Does nothing until MakeResultHokora has made a tile.
		if (hokora_open_max > -1) {
			isFinish = false;
            is_open = false;
            is_skip_demo = false;
			hokora_open_starttime = Time.time;
			gameObject.SetActive(true);
			labelBonusLevel.text = "Lv." + bonus_level;
			buttonSkip.SetActive(true);
		}
    }
	
    private void OnEnable()
    {
        // On re-enable, turns the sprite back on for tiles not yet revealed: with 5 tiles and a
        // counter of 2, that is tiles 2, 3 and 4.
        if (objHokoras.Count != 0)
        {
            for (int i = 0; i < objHokoras.Count; i++)
            {
                if (i > hokora_open_counter - 1)
                {
                    objHokoras[i].gameObject.GetComponent<UISprite>().enabled = true;
                }
            }
        }
    }

	public void MakeResultHokora(int make_no, string uname, int type_gacha, MonsterFang mf, bool is_first) {
        
	        // The room panel is hidden while results are shown.
	        if (gachaRoomPanel.activeSelf)
	            gachaRoomPanel.SetActive(false);

					// Slots repeat every 8 tiles, 4 across and 2 down: tile 6 gives x = 2*155+145
					// = 455 and y = 1*-220+130 = -90.
					int column_no = make_no % 8;
					Vector3 pos = new Vector3 (column_no % 4 * 155 + 145, column_no / 4 * -220 + 130, 0);
					GameObject obj = (GameObject)Instantiate (spriteHokoraPrefab, pos, Quaternion.identity);
					obj.transform.parent = scrollView.transform;
					obj.transform.localPosition = pos;
					obj.transform.localScale = spriteHokoraPrefab.transform.localScale;
					obj.SetActive (true);
         // Tapping any tile calls OnNext, found by name on this component.
         obj.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnNext"));
					objHokoras.Add (obj);

					// The latest call sets the maximum, so indices must come in rising order.
					hokora_open_max = make_no;

					GameObject objHokora = obj.transform.FindChild ("Sprite(Hokora)").gameObject;
					GameObject objFangResult = obj.transform.FindChild ("Sprite(FangResult)").gameObject;
					GameObject objLight = obj.transform.FindChild ("Sprite(Light)").gameObject;

					GameObject objFangName = obj.transform.FindChild ("Sprite(NameBase)/Label").gameObject;
					objFangName.GetComponent<UILabel> ().text = uname;

					// A negative type shows the premium icon with no grade; 0 to 3 pick grades s,
					// a, b and c, and other values keep the prefab's grade sprite.
					if (type_gacha < 0) {
							objHokora.GetComponent<UISprite> ().spriteName = "icon_premium";
							objHokora.transform.FindChild ("Sprite(Grade)").gameObject.SetActive (false);
					} else {
							objHokora.GetComponent<UISprite> ().spriteName = "icon_bonus";
							UISprite spriteGrade = objHokora.transform.FindChild ("Sprite(Grade)").gameObject.GetComponent<UISprite> ();
					switch (type_gacha) {
							case 0:
							spriteGrade.spriteName = "tomo_icon_gacha_rank_s";
									break;
							case 1:
							spriteGrade.spriteName = "tomo_icon_gacha_rank_a";
									break;
							case 2:
							spriteGrade.spriteName = "tomo_icon_gacha_rank_b";
									break;
							case 3:
							spriteGrade.spriteName = "tomo_icon_gacha_rank_c";
									break;
							}
							objHokora.transform.FindChild ("Sprite(Grade)").gameObject.SetActive (true);
					}

					objHokora.transform.FindChild ("Sprite(New)").gameObject.SetActive (is_first);

					string spriteName = "fang_icon_" + mf.CardId;
					UIAtlas atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(spriteName);
					
					// Without an atlas for this card, the prefab's sprite stays.
					if(atlas != null){
						objFangResult.GetComponent<UISprite>().atlas = atlas;
						objFangResult.GetComponent<UISprite>().spriteName = spriteName;
					}

					string buckSpriteName = MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName(mf.Property, mf.Rarity);
					objFangResult.transform.FindChild ("Sprite(Back)").gameObject.GetComponent<UISprite> ().spriteName = buckSpriteName;

					// The badge shows the summed bonuses, such as "+3" for 2 + 0 + 1; with no
					// bonus it keeps the prefab's visibility.
					if (mf.PlusHp + mf.PlusAttack + mf.PlusDefense > 0) {
							GameObject objPlus = objFangResult.transform.FindChild ("Sprite(PlusBase)/Label(Plus)").gameObject;
							objPlus.GetComponent<UILabel> ().text = "+" + (mf.PlusHp + mf.PlusAttack + mf.PlusDefense);
							objPlus.transform.parent.gameObject.SetActive (true);
					}

					TweenAlpha tweenFang = objFangResult.GetComponent<TweenAlpha> ();
					TweenAlpha tweenHokora = objHokora.GetComponent<TweenAlpha> ();
					TweenScale tweenLight = objLight.GetComponent<TweenScale> ();
					tweenFang.delay = 0.5f;
					tweenHokora.delay = 0.5f;
					tweenLight.delay = 0.0f;

					// Tweens are parked at their start until openHokora plays them; the fang and
					// cover fade after 0.5 seconds, the light at once.
					tweenFang.ResetToBeginning ();
					tweenHokora.ResetToBeginning ();
					tweenLight.ResetToBeginning ();
					grid.Reposition();
            
	}
	
    private void openHokora(int no){
        Debug.Log("Open Hokora is called ");
        GameObject obj = objHokoras[no];
		GameObject objFangResult = obj.transform.FindChild ("Sprite(FangResult)").gameObject;
		GameObject objHokora = obj.transform.FindChild ("Sprite(Hokora)").gameObject;
		GameObject objLight = obj.transform.FindChild ("Sprite(Light)").gameObject;

		TweenAlpha tweenFang = objFangResult.GetComponent<TweenAlpha> ();
		TweenAlpha tweenHokora = objHokora.GetComponent<TweenAlpha> ();
		TweenScale tweenLight = objLight.GetComponent<TweenScale> ();

		tweenFang.PlayForward ();
		tweenHokora.PlayForward ();
		tweenLight.PlayForward ();
        SoundManager.PlaySE("appearDungeon");
	}

	public void OnNext () {
		// After every tile is open, a tap tears the set down and returns to the friend room.
		if (isFinish) {
			foreach (GameObject obj in objHokoras) {
				Destroy(obj);
			}
			objHokoras.Clear();
			hokora_open_counter = 0;
			hokora_open_max = -1;
			is_open = false;
			is_skip_demo = false;
			gameObject.SetActive(false);
			MonoSingleton<HomeManager>.instance.UpdateUserAllForce();
			SoundManager.PlayBGM("bgm_home");
			MonoSingleton<HomeManager>.instance.now_friend_gacha_play = false;
			MonoSingleton<HomeManager>.instance.friendRoom.gameObject.SetActive(true);
			MonoSingleton<HomeManager>.instance.friendRoom.EndGacha();
		} else if (!is_open && hokora_open_counter <= hokora_open_max) {
			is_open = true;
			openHokora(hokora_open_counter);
			hokora_open_counter++;
			hokora_open_starttime = Time.time;
			if(hokora_open_counter == hokora_open_max + 1){
				buttonSkip.SetActive(false);
			}
		}
	}

	public void AllSkip () {
		// The first use enters skip mode and reveals one tile, leaving the rest to Update; later
		// uses go to OnNext, which only acts when finished.
		if (!is_skip_demo) {
			if(hokora_open_counter <= hokora_open_max){
				is_open = true;
				is_skip_demo = true;
				openHokora(hokora_open_counter);
				hokora_open_counter++;
				hokora_open_starttime = Time.time;
			} else{
				OnNext();
			}
		} else {
			OnNext();
		}
		buttonSkip.SetActive(false);
	}
}
