/*
 * Builds the grid of draw results, reveals the items one by one, and then lets the player select
 * some to sell. MakeResultItem and MakeResultStackItem create one object per slot index, store its
 * fang or armament in parallel arrays and raise fang_open_max to that index. StartOpenFang arms
 * Update, which reveals one slot per interval and, on the next step, pauses for a detail popup if
 * the item just shown is newly discovered. Once every slot is revealed isFinish is set, after
 * which presses toggle numbered selections and CloseDialog tears everything down.
 */
using UnityEngine;
using System.Collections.Generic;
using UniRx;
using Master;

public class FangGetResultManager : MonoBehaviour
{
	const int column = 2;
	const int row = 7;
	public UIScrollView scrollView;
	public GameObject fangDetailPrefab;
	[System.NonSerialized]
	public FangDetailManager fangDetail;
	public GameObject fangDetailContainer;
	public GameObject footerBlocker;
	public UIButton SaleButton;

	public GameObject resultItemPrefab;
	public UIGrid grid;
	public UIWidget scrollPanel;

	/// <summary>
	/// Holds slot indices, not item ids, in the order they were selected; GetSelectedFangIds and
	/// GetSelectedItemIds map them to ids.
	/// </summary>
	public List<int> SelectedResult { get; private set; }

	void Start () {
		SelectedResult = new List<int>();
		SaleButton.isEnabled = false;

		var obj = Instantiate(fangDetailPrefab,Vector3.one,Quaternion.identity) as GameObject;
		obj.transform.parent = fangDetailContainer.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		fangDetail = Util.FindByName(obj,"MonsterDetail").GetComponent<FangDetailManager>();
	}

	/// <summary>
	/// Next slot to reveal; fang_open_max is the highest slot made, with -1 meaning no items exist
	/// yet.
	/// </summary>
	int fang_open_counter = 0;
	int fang_open_max = -1;
	bool is_open = false;
	float fang_open_starttime = 0;
	float fang_open_durationtime = 0.6f;
	bool is_detail = false;
	int	 scroll_counter =0;

	public float resultTimeScale = 1.0f;
	bool is_armaments_detail =false;
	public bool isFinish = false;

	/// <summary>
	/// Parallel per-slot arrays sharing the same index, so a slot holds a fang, an armament, or
	/// neither (stack items).
	/// </summary>
	GameObject[] objFang = new GameObject[100];
	MonsterFang[] fangs = new MonsterFang[100];
	Armament[] armaments = new Armament[100];

	void Update()
	{
		if(is_open)
		{
			if(fangDetail.gameObject.activeInHierarchy)
			{
				// Keeps the timer half an interval behind while the fang popup is open, so the
				// next step comes 0.3s after it closes with the default 0.6s duration.
				fang_open_starttime = Time.time - fang_open_durationtime/2f;
				return;
			}
			// Cleared only by the ArmamentInfoManager subscription; the timer is not held back
			// here, so the next step can fire as soon as the popup closes.
			if(is_armaments_detail)
			{
				return;
			}
			// 詳細を閉じた時はすぐ次に進む
			if(is_detail){
				Time.timeScale = resultTimeScale;
				is_detail =false;
			}
			else{
				// Steps run up to fang_open_max+1 times: each reveals slot counter while
				// counter<=max, and each later step first inspects the slot revealed before it.
				// With max 2, slots 0, 1 and 2 open, then a fourth step sees counter 3 and sets
				// isFinish.
				if( fang_open_counter <= fang_open_max+1 && fang_open_starttime+fang_open_durationtime < Time.time)
				{
					if(fang_open_counter>0)
					{
						int op = fang_open_counter -1;

						// Discovery is cleared here, after openFang has already read it for the
						// New marker, so each item shows its popup only once.
						if(fangs[op] != null && fangs[op].Discovery == true){
							fangs[op].Discovery = false;
							footerBlocker.SetActive(true);
							fangDetail.Open(fangs[op], (int)FangDetailManager.dispMode.REWARD, false, () => {
								footerBlocker.gameObject.SetActive(false);
							});
							// Integer division maps rarity to a sound tier, for example 5 gives 3,
							// 4 gives 2 and 1 gives 1.
							SoundManager.PlaySE("gachaRarity"+((fangs[op].Rarity+1)/2));
							// カード対象魔具が[NEW]アニメーション
							fangDetail.PlayAnimation();
							// スキップ早送り解除
							Time.timeScale = 1f;

							// Makes the next tick after the popup closes restore resultTimeScale,
							// so fast-forward resumes, instead of stepping.
							is_detail =true;
							return;
						}

						if(armaments[op] != null && armaments[op].Discovery == true){
							armaments[op].Discovery = false;
							ArmamentInfoManager.Open(armaments[op], true, true).Subscribe(_=>{
								is_armaments_detail = false;
							});
							// Armament rarity is used directly but capped at tier 3.
							int rare = armaments[op].Rarity;
							if(rare > 3)
							{
								rare = 3;
							}
							SoundManager.PlaySE("gachaRarity"+rare);
							// スキップ早送り解除
							Time.timeScale = 1f;

							is_armaments_detail =true;
							return;
						}

						if(fang_open_counter == fang_open_max+1)
						{
							isFinish = true;
							Time.timeScale = 1f;// スキップ早送り解除
						}
					}

					if(fang_open_counter <= fang_open_max)
					{
						openFang(fang_open_counter);
						fang_open_counter++;
						fang_open_starttime = Time.time;
						scroll_counter =0;
					}
				}
			}
		}
	}


	// ガチャ結果を開かせている最中か（アニメーション中とか）
	public bool IsFangOpenAnimation(){
		// True while slots remain to reveal after StartOpenFang and before the finish step.
		return fang_open_counter <= fang_open_max && is_open && isFinish ==false;
	}

	public void StartOpenFang()
	{
		// Does nothing until at least one item has been made; it also cancels any fast-forward.
		if(fang_open_max>-1)
		{
			isFinish = false;
			is_open = true;
			fang_open_starttime = Time.time;
			ResetSkipTimeScale();
		}
	}

	public void SetSkipTimeScale()
	{
		// Time.timeScale is global, so this speeds up every time-based thing in the game;
		// resultTimeScale keeps the speed so Update can restore it after a popup forces 1.
		Time.timeScale = 5.0f;
		resultTimeScale = 5.0f;

		var obj = transform.FindChild("Label(FastForward)");
		if(obj != null)
		{
			obj.gameObject.SetActive(false);
		}
	}

	public void ResetSkipTimeScale()
	{
		Time.timeScale = 1.0f;
		resultTimeScale = 1.0f;

		var obj = transform.FindChild("Label(FastForward)");
		if(obj != null)
		{
			obj.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Prefabs with an Animation run a script hook, play the named clip and enable every disabled
	/// UITweener below them; prefabs without one play three tweens and a sound instead.
	/// </summary>
	void openFang(int no)
	{
		GameObject obj = objFang[no];
		var anim = obj.GetComponent<Animation>();
		if (anim != null) {
			ScriptMachine.Instance.ExecuteSafe ("Hooks.ResultItemOpen",this,obj);
			anim.Play ("GameResultItemAnimation");
			Util.HierarchyTraversal (obj.transform, (tran) => {
				if (tran != null) {
					foreach (var t in tran.gameObject.GetComponents<UITweener>()) {
						if (!t.enabled)
							t.enabled = true;
					}
				}
			});
			return;
		}

		GameObject sprite_result = obj.transform.FindChild("Sprite(FangResult)").gameObject;
		GameObject sprite_fang = obj.transform.FindChild("Sprite(Fang)").gameObject;
		GameObject sprite_light = obj.transform.FindChild("Sprite(Light)").gameObject;

		TweenAlpha tw_alpha = sprite_result.GetComponent<TweenAlpha>();
		TweenAlpha tw_alpha2 = sprite_fang.GetComponent<TweenAlpha>();
		TweenScale tw_scale = sprite_light.GetComponent<TweenScale>();

		tw_alpha.PlayForward();
		tw_alpha2.PlayForward();
		tw_scale.PlayForward();

		SoundManager.PlaySE ("appearDungeon");

		// Only fang slots get the New marker here; armament markers are set when the item is made.
		if(fangs[no] != null && fangs[no].Discovery == true){
			GameObject sp_new = sprite_result.transform.FindChild("Sprite(New)").gameObject;
			sp_new.SetActive(true);
		}
	}



	// ダイアログを閉じる
	public void CloseDialog()
	{
		// Before the reveal finishes, closing only switches to fast-forward; once finished it
		// hides the dialog and destroys and clears slots 0..fang_open_max.
		if(isFinish)
		{
			SoundManager.PlayBGM("bgm_home");
			this.gameObject.SetActive(false);
			MonoSingleton<HomeManager>.Instance.panelManager.CloseModal();
			for(int i=0;i<=fang_open_max;i++)
			{
				Destroy( objFang[i] );
				objFang[i] = null;
				fangs[i] = null;
				armaments[i] = null;
			}
			// The counter is reset so the next batch reveals from slot 0.
			fang_open_counter=0;
			// This resets the max to -1, so a later StartOpenFang does not start until an item has
			// been made.
			fang_open_max=-1;
			is_open = false;

			//魔具獲得＆合成後のポイント更新
			HomeManager.Instance.UpdateUserAllForce(null);

			HomeManager.Instance.StartCheckSpecialCutin();
		}else{
			SetSkipTimeScale();
		}
	}


	[SerializeField]
	float spriteFangMakeDuration = 0.6f;

	[SerializeField]
	GameObject spriteFangPrefab;

	/// <summary>
	/// Fang items get a background by rarity (5 and up r3, 3 or 4 r2, otherwise the prefab
	/// default), an icon, a plus badge and a New marker. Armament items get a kind-based
	/// background, an icon and a slot badge. Placement is left to the grid.
	/// </summary>
	public void MakeResultItem(int make_no,MonsterFang mf , Armament arm)
	{
		var obj_no = make_no;

		int make_no_column = make_no/14;

		GameObject obj = (Instantiate(resultItemPrefab,Vector3.one,Quaternion.identity) as GameObject);
		obj.transform.parent = scrollPanel.transform;
		obj.transform.localScale = resultItemPrefab.transform.localScale;

		if(mf != null)
		{

			GameObject sprite_back = obj.transform.FindChild("Container/Sprite(BoxBefore)").gameObject;
			GameObject sprite_reward = obj.transform.FindChild("Sprite(Reward)").gameObject;
			if( sprite_back != null )
			{
				UISprite sp_back = sprite_back.GetComponent<UISprite>();
				if(sp_back!= null)
				{
					if(mf.Rarity >= 5)
					{
						sp_back.spriteName = "mc_item_fang_r3";
					}
					else if(mf.Rarity >= 3)
					{
						sp_back.spriteName = "mc_item_fang_r2";
					}
				}

				// The badge shows the sum of the three plus stats, so 2, 1 and 0 give "+3"; items
				// with no bonus keep the prefab's hidden badge.
				if (mf.PlusHp + mf.PlusAttack + mf.PlusDefense > 0) {
					var wing = sprite_back.transform.FindChild ("Sprite(Plus)");

					if (wing != null) {
						GameObject sp_wing = sprite_back.transform.FindChild("Sprite(Plus)").gameObject;

						sp_wing.SetActive(true);

					}

					var pLabel = sprite_reward.transform.FindChild ("Sprite(PlusBase)/Label(Plus)").gameObject;
					var pLabelLabel = pLabel.GetComponent<UILabel> ();
					pLabelLabel.text = "+" + (mf.PlusHp + mf.PlusAttack + mf.PlusDefense);

					pLabel.transform.parent.gameObject.SetActive (true);
				}
			}

			string sprite_name = "fang_icon_"+mf.CardId;
			UIAtlas atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(sprite_name);
			if(atlas != null){
				sprite_reward.GetComponent<UISprite>().atlas = atlas;
				sprite_reward.GetComponent<UISprite>().spriteName = sprite_name;
			}

			GameObject sprite_back_sp = sprite_reward.transform.FindChild("Sprite(FangBack)").gameObject;
			sprite_back_sp.GetComponent<UISprite>().spriteName = MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName(mf.Property,mf.Rarity);

			if(mf.Discovery == true){
				GameObject sp_new = sprite_reward.transform.FindChild("Sprite(New)").gameObject;
				sp_new.SetActive(true);
			}

			fangs[make_no] = mf;
		}
		
		if(arm != null)
		{
			GameObject sprite_back = obj.transform.FindChild("Container/Sprite(BoxBefore)").gameObject;
			if( sprite_back != null )
			{
				string sprite_name = "mc_item_";
				// The rarity is appended as a digit, so a rarity 2 sword uses "mc_item_sword_002";
				// kinds other than sword and shield all share one stone sprite.
				if( arm.ArmKind == ArmKind.Sword)
				{
					sprite_name += "sword_00"+arm.Rarity;
				}
				else if( arm.ArmKind == ArmKind.Shield)
				{
					sprite_name += "shield_00"+arm.Rarity;
				}else{
					sprite_name ="mc_item_stone_001";
				}

				// アイテムが増えたら様子を見て書き直す
				UISprite sp = sprite_back.GetComponent<UISprite>();			
				sp.spriteName = sprite_name;
				sp.atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas(sprite_name);

				sprite_back.transform.localScale = new Vector3(1.2f, 1.2f, 1);
			}

			GameObject sprite_reward = obj.transform.FindChild("Sprite(Reward)").gameObject;

			ArmIconManager.SpriteInfo info = MonoImortalSingleton<ArmIconManager>.instance.GetSpriteInfo(arm.ArmId);
			sprite_reward.GetComponent<UISprite>().atlas = info.IconAtlas;
			sprite_reward.GetComponent<UISprite>().spriteName = info.IconSprite;

			// Built in code rather than in the prefab; slot count 0 shows "arm_icon_slot1", and
			// depth 150 draws it over the icon.
			GameObject slotSprite = new GameObject("SlotLabel");
			UISprite slotLabel = slotSprite.AddComponent<UISprite>();
			slotLabel.width = 120;
			slotLabel.height = 120;
			slotSprite.transform.SetParent(sprite_reward.transform, false);
			slotLabel.spriteName = "arm_icon_slot" + (arm.SlotNum + 1);
			slotLabel.atlas = MonoImortalSingleton<FangIconManager>.instance.GetAtlas(slotLabel.spriteName);
			slotLabel.depth = 150;

			if(arm.Discovery == true){
				GameObject sp_new = sprite_reward.transform.FindChild("Sprite(New)").gameObject;
				sp_new.SetActive(true);
			}

			armaments[make_no] = arm;
		}

		objFang[make_no] = obj;
		// Overwrites the maximum instead of taking the larger value, so slots are expected to be
		// made in ascending order.
		fang_open_max = make_no;
		obj.SetActive(true);

		obj.name = ""+make_no;
		var btn = obj.GetComponentInChildren <UIButton>();
		var trigger = btn.gameObject.AddComponent<UIEventTrigger>();
		// The lambda captures this call's make_no, so each item's press reports its own slot
		// index.
		EventDelegate.Set(trigger.onPress, () => OpenItemDetail(make_no));
		// リストが増えたので、repositionをかける
		UpdateScrollView();
	}

	void UpdateScrollView () {
		grid.enabled = true;
		grid.Reposition ();
		this.scrollView.UpdateScrollbars (true);
		// スクロールバーが出てない時はスクロールしないように
		if (!this.scrollView.shouldMoveVertically) {
			this.scrollView.ResetPosition ();
		} else {
			this.scrollView.UpdatePosition();
		}
	}


	/// <summary>
	/// Stack items are placed by hand rather than by the grid and get no press trigger, so they
	/// cannot be selected.
	/// </summary>
	public void MakeResultStackItem(int make_no ,bool disp_one, Master.PresentCommand.Types.StackItem psi, int gold = 0, string mcname = "")
	{
		var obj_no = make_no;

		int make_no_column = make_no/14;

		float ofsy = 65;
		if( DfangUtil.GetSceneName().Equals("04_Result")){
			ofsy = -20;
		}
		
		Vector3 pos;
		// Seven per row, 120 units apart: slot 9 sits at x=2*120+140=380 and y=1*-120+65=-55, or
		// -105 in the "04_Result" scene, which lowers the offset to -20.
		pos = new Vector3((float)(obj_no%7)*120+140, (float)(obj_no/7)*-120+ofsy, 0);

		GameObject obj = (Instantiate(resultItemPrefab,pos,Quaternion.identity) as GameObject);

		// 売った時とかの一個表示用
		if( disp_one ){
			// A single item shown alone is centred at (380,0,0) instead.
			pos = new Vector3(380,0,0);
		}

		obj.transform.parent = scrollView.transform;
		obj.transform.localPosition =pos;
		obj.transform.localScale = resultItemPrefab.transform.localScale;

			GameObject sprite_back = obj.transform.FindChild("Container/Sprite(BoxBefore)").gameObject;
		if( sprite_back != null )
		{
				//取得したスタックアイテムに合わせてアイコン切り替え
			// アイテムが増えたら様子を見て書き直す
				UISprite sp = sprite_back.GetComponent<UISprite>();
			if(sp != null){
					sp.spriteName = "mc_treasure";
			}
			}

		GameObject sprite_reward = obj.transform.FindChild("Sprite(Reward)").gameObject;

		// A stack item id wins over mcname, which wins over the gold default.
		string sprite_name = "mc_item_gold";

		if( !string.IsNullOrEmpty(mcname)){
			sprite_name = mcname;
		}

		if( psi != null){
			sprite_name = "mc_stack_item" + psi.Id;
		}
	
		UIAtlas atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas(sprite_name);
		if(atlas != null){
			sprite_reward.GetComponent<UISprite>().atlas = atlas;
			sprite_reward.GetComponent<UISprite>().spriteName = sprite_name;
		}

		GameObject sprite_back_sp = sprite_reward.transform.FindChild("Sprite(FangBack)").gameObject;
		sprite_back_sp.SetActive(false);

		fangs[make_no] = null;

		objFang[make_no] = obj;
		fang_open_max = make_no;

		obj.SetActive(true);
		obj.name = ""+make_no;
	}



	/// <summary>
	/// Only destroys the objects; the arrays and fang_open_max are left as they are.
	/// </summary>
	public void ClearItem()
	{
		for(int i=0;i<=fang_open_max;i++)
		{
			if( objFang[i] != null )
				Destroy( objFang[i] );
		}

		// リストが増えたので、repositionをかける
		grid.repositionNow = true;
	}

	public void ClearItemFang(int id)
	{
		for(int i=0;i<=fang_open_max;i++)
		{
			// Destroyed entries stay in the array, but Unity's overloaded null comparison makes
			// later checks such as GetSelectedFangIds skip them once destruction completes.
			if( objFang[i] != null && fangs[i] != null && fangs[i].Id == id){
				Destroy( objFang[i] );
			}
		}
		// リストが増えたので、repositionをかける
		grid.repositionNow = true;
	}

	public void ClearItemArm(int id)
	{
		for(int i=0;i<=fang_open_max;i++)
		{
			if( objFang[i] != null && armaments[i] != null && armaments[i].Id == id){
				Destroy( objFang[i] );
			}
		}
		// リストが増えたので、repositionをかける
		grid.repositionNow = true;
	}

	public List<int> GetSelectedFangIds() {
		List<int> r = new List<int>();
		// Results follow slot order, not selection order, and skip selected slots that hold no
		// fang.
		for (int i=0; i<=fang_open_max; ++i) {
			if (!SelectedResult.Contains(i)) continue;

			if (objFang[i] != null && fangs[i] != null) r.Add((int)fangs[i].Id);
		}
		return r;
	}
	public List<int> GetSelectedItemIds() {
		List<int> r = new List<int>();
		for (int i=0; i<=fang_open_max; ++i) {
			if (!SelectedResult.Contains(i)) continue;

			if (objFang[i] != null && armaments[i] != null) r.Add((int)armaments[i].Id);
		}
		return r;
	}

	public void OpenItemDetail(int id) {
		//魔物娘引き出し時のみ詳細表示
		if(!isFinish){
			return;
		}

		// A right-button press opens the detail popup instead of toggling; if the item was
		// protected inside it, the popup's close callback drops it from the selection.
		if (Input.GetMouseButtonDown(1)) {
			if(fangs[id] != null ) {
				footerBlocker.gameObject.SetActive(true);
				fangDetail.Open(fangs[id], (int)default(FangDetailManager.dispMode), false, () => {
					footerBlocker.gameObject.SetActive(false);
					if (SelectedResult.IndexOf(id)!=-1 && fangs[id].Protected == true) {
						SelectedResult.Remove(id);
						UpdateSelectIcons();
					}
				});
			}
			if (armaments[id] != null) {
				ArmamentInfoManager.Open(armaments[id], false, true).Subscribe(_=>{
					if (SelectedResult.IndexOf(id)!=-1 && armaments[id].Protected == true) {
						SelectedResult.Remove(id);
						UpdateSelectIcons();
					}
				});
			}
		}else{
			//同時選択可能魔具数を満たした場合、古い順に取り除く
			if (SelectedResult.Count >= 10){
				SelectedResult.RemoveAt(0);
			}

		if (SelectedResult.IndexOf(id)==-1) {
			if (fangs[id] != null && fangs[id].Protected == false) {
				SelectedResult.Add(id);
			}
			if (armaments[id] != null && armaments[id].Protected == false) {
				SelectedResult.Add(id);
			}
		}
		else {
			SelectedResult.Remove(id);
		}
			
		UpdateSelectIcons();
	}
	}

	public void UpdateSelectIcons() {
		// Hides every mark, then numbers the selected slots 1, 2, 3 in selection order; the sale
		// button is enabled only while something is selected.
		for (var i=0; i<=fang_open_max; ++i)
			if (objFang[i] != null) objFang[i].transform.Find("Select").gameObject.SetActive(false);
		int cnt = 1;
		foreach (var obj in SelectedResult) {
			objFang[obj].transform.Find("Select").GetComponent<UISprite>().spriteName = "select_mark" + cnt;
			objFang[obj].transform.Find("Select").gameObject.SetActive(true);
			cnt++;
		}
		SaleButton.isEnabled = SelectedResult.Count > 0;
	}

	/// <summary>
	/// エフェクト作り
	/// </summary>
	public void CreateEffect(GameObject obj , string effect_name)
	{
		// The effect loads asynchronously, so it appears under obj at its origin only once the
		// load completes.
		ResourceCache.Create<GameObject>(effect_name).Subscribe( instance => {
			instance.transform.parent = obj.transform;
			instance.transform.localPosition = Vector3.zero;
			instance.transform.localScale = Vector3.one;
			instance.SetActive(true);
		});
	}
}
