/*
 * Draws NGUI icon buttons for fangs, using two classes. FangButton is filled by SetMonster, which
 * caches the fang's stats and sets its sprites and labels; the sort methods then copy one cached
 * stat into the bottom label, and the state methods gray the button out or restore it, which also
 * gates left clicks. Clicks go to FangMenuManager with the slot number and fang id, and Update
 * alternates the plus and limit-break badges while both apply. FangButtonManager is a lighter icon
 * that redraws only when a different fang is assigned, raises OnClicked, and on a long press opens
 * a detail view and pushes itself to onLongTap. SetMonster must run before any FangButton method
 * that reads Fang.
 */
using UnityEngine;
using System;
using UniRx;
using SLua;


[CustomLuaClass]
public class FangButton : MonoBehaviour {

	/// <summary>
	/// Counted in seconds: make_recovery_text subtracts whole elapsed seconds from it.
	/// </summary>
	private const int life_recovery_time = 600;

	[Header("UI Sprites")]
	public UISprite spriteMonster;
	public UISprite spriteMonsterCircle;
	public UISprite spriteMonsterBack;
	public UISprite spriteProtect;
	public UISprite spriteFang;
	public UISprite spriteMark;
	public UISprite spritePlus;
	public UISprite spriteEquip;
	public UISprite spritePVPEquip;
	public UISprite spriteAttribute;
	public UISprite spriteKirari;

	[Header("UI Labels")]
	public UILabel labelPlus;
	public UILabel labelSpecial;
	public UILabel labelToppaCount; // スロットの限界突破回数表示
	public UILabel labelAttack;
	public UILabel labelDefence;
	public UILabel labelHealth;
	public UILabel labelCost;
	public UILabel labelBrave;
	public UILabel labelLevel;
	public UILabel bottomLabel;
	public UILabel StatusLabel;
	public UILabel StatusLabelShadow;

	[Space]
	int button_no;
	long uid;
	long deadAtSecond;
	long lastDispRecoverTime;
	bool isProtect;
	UIButton myButton;
	int paramCost = 0;
	int paramAttack = 0;
	int paramDefense = 0;
	int paramRarity = 0;
	int paramHp = 0;
	int paramGold = 0;
	int paramPlus = 0;
	int paramLimitBreak = 0;
	bool is_limitbreak = false;
	bool is_plus = false;

	int paramLevel = 1;

	private string paramWeaponAbility {
		get;
		set;
	}

	private string paramShieldAbility {
		get;
		set;
	}

	public MonsterFang Fang ;
	public FangMenuManager FangMenuManager { get; set; }
	UIScrollView _scrollView;

	bool isActive = true;
	bool isNotButton = false;
	bool isRightClick = false;
	bool isInitialized = false;
	/// <summary>
	/// Starts false, so left clicks are ignored until SetEnable runs; right clicks never check it.
	/// </summary>
	bool isLeftClickAble = false;

	void Start() {
		Initialized();
	}
	
	/// <summary>
	/// Can run more than once because SetMonster, SetDisable and SetEnable call it too and may run
	/// before Start; the flag keeps the work to one pass. The object must carry both a UIButton and
	/// a UIDragScrollView, or the scrollView read throws.
	/// </summary>
	public void Initialized() {
		if(isInitialized) {
			return;
		}
		isInitialized = true;
		
		myButton = gameObject.GetComponent<UIButton>();
		_scrollView = gameObject.GetComponent<UIDragScrollView>().scrollView;

		// 各ステータステキストを初期化
		labelAttack.text = "-";
		labelDefence.text = "-";
		labelHealth.text = "-";
		labelCost.text = "-";
		labelBrave.text = "-";
		labelLevel.text = "-";
		bottomLabel.text = String.Empty;
	}

	/// <summary>
	/// Right-button state is polled here because NGUI's OnClick does not say which button was used;
	/// it is only tracked while a fang is set.
	/// </summary>
	void Update () {
		if(Fang == null) {
			return;
		}
		if(Input.GetMouseButtonDown(1)) {
			isRightClick = true;
		}
		if(Input.GetMouseButtonUp(1)) {
			isRightClick = false;
		}
		if(isNotButton) {
			return;
		}
		// Badge alternation runs only when the fang has both plus values and limit breaks, on a
		// four-second cycle of the wall clock.
		if(is_plus && is_limitbreak) {
			var t = System.DateTime.Now.Second % 4;
			var m = System.DateTime.Now.Millisecond;
			// Seconds 0 and 1 of each cycle show the plus badge, and seconds 2 and 3 show the
			// limit-break badge.
			bool is_plus = (System.DateTime.Now.Second % 4) < 2;
			if(is_plus) {
				labelPlus.transform.parent.gameObject.SetActive(is_plus);
				labelToppaCount.transform.parent.gameObject.SetActive(!is_plus);
				// Fades in over the first half of second 0 and out over the second half of second
				// 1. For example, second 0 at 250 ms gives alpha 0.5, and second 1 at 750 ms gives
				// (1000 - 750) / 500 = 0.5. Any other moment, including exactly 500 ms, gives 1.
				if(t < 1 && m < 500) {
					labelPlus.transform.parent.gameObject.GetComponent<UISprite>().alpha = m / 500.0f;
				} else if(t > 0 && m > 500) {
					labelPlus.transform.parent.gameObject.GetComponent<UISprite>().alpha = (1000 - m) / 500.0f;
				}
				else {
					labelPlus.transform.parent.gameObject.GetComponent<UISprite>().alpha = 1.0f;
				}
			}
			else {
				labelPlus.transform.parent.gameObject.SetActive(is_plus);
				labelToppaCount.transform.parent.gameObject.SetActive(!is_plus);
				// The same fade shifted by two seconds: in during the first half of second 2, out
				// during the last half of second 3.
				if(t < 3 && m < 500) {
					labelToppaCount.transform.parent.gameObject.GetComponent<UISprite>().alpha = m / 500.0f;
				} else if(t > 2 && m > 500) {
					labelToppaCount.transform.parent.gameObject.GetComponent<UISprite>().alpha = (1000 - m) / 500.0f;
				}
				else {
					labelToppaCount.transform.parent.gameObject.GetComponent<UISprite>().alpha = 1.0f;
				}
			}
		}
	}

	/// <summary>
	/// ファングを設置する
	/// </summary>
	public void SetMonster(int no, MonsterFang fang, bool notButton = false, bool isNew = false) {
		// Resets icon, markers and stat labels from the given fang; earlier state marks such as
		// selection, equip and status label are hidden, but enable/disable coloring is left as it
		// was.
		if(!isInitialized) {
			Initialized();
		}
		Fang = fang;
		spriteMonster.gameObject.SetActive(true);
		spriteMonsterCircle.gameObject.SetActive(false);
		labelLevel.gameObject.SetActive(true);
		isActive = true;
		isNotButton = notButton;
		if(!notButton) {
			// Zero-padded to five digits, so slot 7 becomes "monster00007".
			gameObject.name = "monster" + no.ToString("D5");
		}
		button_no = no;
		uid = (long)fang.Id;
		isProtect = fang.Protected;

		// グラフィックをセット
		string fang_icon_key = "fang_icon_" + fang.CardId;
		// The atlas is looked up by a card-specific key; if none is found, the previous icon stays
		// on the sprite.
		UIAtlas fang_atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(fang_icon_key);
		if(fang_atlas != null) {
			spriteMonster.atlas = fang_atlas;
			spriteMonster.spriteName = fang_icon_key;
			myButton.normalSprite = fang_icon_key;
		}
		spriteProtect.gameObject.SetActive(isProtect);
		StatusLabel.gameObject.SetActive(false);
		spriteMark.gameObject.SetActive(false);
		spriteEquip.gameObject.SetActive(false);
		if(spriteAttribute != null) {
			spriteAttribute.gameObject.SetActive(false);
		}
		
		// 各ステータスをセット
		paramLevel = Mathf.Min(fang.Level, fang.MaxLevel);
		paramCost = fang.Cost;
		paramAttack = fang.Attack;
		paramDefense = fang.Defense;
		paramRarity = fang.Rarity;
		paramHp = fang.Hp;
		paramGold = fang.Gold;
		// The plus badge shows the sum of the three plus stats, e.g. 2 + 3 + 0 gives "+5".
		paramPlus = fang.PlusHp + fang.PlusAttack + fang.PlusDefense;
		paramLimitBreak = fang.LimitBreakCount;
		paramWeaponAbility = Master.AbilityTemplate.Dict[fang.Template.WeaponAbilityId].ShortName;
		paramShieldAbility = Master.AbilityTemplate.Dict[fang.Template.ShieldAbilityId].ShortName;

		// パラメータテキストをセット
		spriteMonsterBack.spriteName = MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName(fang.Property, paramRarity);
		labelAttack.text = fang.Attack.ToString();
		labelDefence.text = fang.Defense.ToString();
		labelHealth.text = fang.Hp.ToString();
		labelCost.text = fang.Cost.ToString();
		labelBrave.text = fang.BraveGuage.ToString();
		labelLevel.text = paramLevel.ToString();

		// 能力解放済みか？
		spriteFang.gameObject.SetActive(fang.Unopen);

		// プラス値があるかどうか
		spritePlus.gameObject.SetActive(true);
		spritePlus.gameObject.GetComponent<UISprite>().spriteName = "fang_icon_rare_" + paramRarity;
		if(paramPlus > 0) {
			labelPlus.text = "+" + paramPlus;
			labelPlus.transform.parent.gameObject.SetActive(true);
			labelPlus.transform.parent.gameObject.GetComponent<UISprite>().alpha = 1.0f;
			is_plus = true;
		}
		else {
			labelPlus.transform.parent.gameObject.SetActive(false);
			is_plus = false;
		}
		spriteKirari.gameObject.SetActive(false);
		if(paramLimitBreak > 0) {
			labelToppaCount.text = string.Empty + paramLimitBreak;
			labelToppaCount.transform.parent.gameObject.SetActive(true);
			if(is_plus) {
				// When the plus badge also shows, the limit-break badge starts invisible so Update
				// can fade it in on its turn.
				labelToppaCount.transform.parent.gameObject.GetComponent<UISprite>().alpha = 0.0f;
			}
			else {
				labelToppaCount.transform.parent.gameObject.GetComponent<UISprite>().alpha = 1.0f;
			}
			is_limitbreak = true;
			// The kirari sprite appears from five limit breaks upward.
			if(paramLimitBreak >= 5) {
				spriteKirari.gameObject.SetActive(true);
			}
		}
		else {
			labelToppaCount.transform.parent.gameObject.SetActive(false);
			is_limitbreak = false;
		}
		//スロットツールの時はLvと星とプラスを非表示
		if (notButton) {
			labelLevel.text = string.Empty;
			spritePlus.gameObject.SetActive(false);
			spriteFang.gameObject.SetActive(isNew);
			labelPlus.transform.parent.gameObject.SetActive(false);
		}

		// A special label uses a fading tween at size 28; SetAbilityUpMark can later overwrite
		// these same settings.
		if (labelSpecial != null) {
			labelSpecial.text = string.Empty;
			// スペシャルラベル対応
			if (!string.IsNullOrEmpty(fang.SpecialLabel)) {
				labelSpecial.text = fang.SpecialLabel;
				labelSpecial.fontSize = 28;
				labelSpecial.gameObject.GetComponent<TweenAlpha>().enabled = true;
				labelSpecial.gameObject.GetComponent<TweenPosition>().enabled = false;
				labelSpecial.color = new Color(1f,1f,1f);
				labelSpecial.overflowMethod = UILabel.Overflow.ShrinkContent;
			}
		}
	}
	

	/// <summary>
	/// 装備効果のあるファングを探す.
	///  Farmとボスラッシュ用
	/// </summary>
	public void SetAbilityUpMark(Armament base_anim)
	{
		// Marks the fang when any ability of the armament matches either its weapon or shield
		// ability id; the first match ends the search.
		bool is_targeted = false;

		foreach(var armament_hero_skill in base_anim.Abilities)
		{
			if ( Fang != null && Fang.Template != null && 
				 (armament_hero_skill.AbilityId == Fang.Template.WeaponAbilityId || armament_hero_skill.AbilityId == Fang.Template.ShieldAbilityId))
			{
				is_targeted = true;
				break;
			}
		}

		if (is_targeted && labelSpecial != null)
		{
			// Switches the special label to green, size 32 and the position tween, replacing any
			// special-label text set by SetMonster.
			labelSpecial.text = StringManager.T("System:PROB_UP");
			labelSpecial.fontSize = 32;
			labelSpecial.gameObject.GetComponent<TweenAlpha>().enabled = false;
			labelSpecial.gameObject.GetComponent<TweenPosition>().enabled = true;
			labelSpecial.color = new Color(0f,1f,0f);
			labelSpecial.overflowMethod = UILabel.Overflow.ResizeFreely;
		}
	}

	/// <summary>
	/// レベルで並び替え
	/// </summary>
	public void SetParamLevel() {
		
		// Reads Fang, so SetMonster must have run; at the cap the level is wrapped in NGUI color
		// tags to show it in yellow.
		if (paramLevel == Fang.MaxLevel) {
			labelLevel.text = "[FFE600]" + Fang.MaxLevel + "[FFFFFF]";
		} else {
			labelLevel.text = paramLevel.ToString();
		}
		
		bottomLabel.text = labelLevel.text;
	}

	/// <summary>
	/// コストで並び替え
	/// </summary>
	public void SetParamCost() {
		// Each of these sort helpers writes one stat cached by SetMonster into the bottom label,
		// so they show the values from the last SetMonster call.
		bottomLabel.text = string.Empty + paramCost;
	}

	/// <summary>
	/// 攻撃力で並び替え
	/// </summary>
	public void SetParamAttack() {
		bottomLabel.text = string.Empty + paramAttack;
	}
	
	/// <summary>
	/// 守備力で並び替え
	/// </summary>
	public void SetParamDefense() {
		bottomLabel.text = string.Empty + paramDefense;
	}
	
	/// <summary>
	/// レアリティで並び替え
	/// </summary>
	public void SetParamRarity() {
		bottomLabel.text = string.Empty + paramRarity;
	}

	/// <summary>
	/// HPで並び替え
	/// </summary>
	public void SetParamHp() {
		bottomLabel.text = string.Empty + paramHp;
	}

	/// <summary>
	/// ゴールドで並び替え
	/// </summary>
	public void SetParamGold() {
		bottomLabel.text = string.Empty + paramGold;
	}

	/// <summary>
	/// 限界突破数で並び替え
	/// </summary>
	public void SetParamLimitBreak()
	{
		bottomLabel.text = string.Empty + paramLimitBreak;
	}

	/// <summary>
	/// 武器アビリティで並び替え
	/// </summary>
	public void SetParamWeaponAblity() {
		bottomLabel.text = string.Empty + paramWeaponAbility;
	}

	/// <summary>
	/// 盾アビリティで並び替え
	/// </summary>
	public void SetParamShieldAbility() {
		bottomLabel.text = string.Empty + paramShieldAbility;
	}

	/// <summary>
	/// デフォルト(並び替えをキャンセルしたとき)
	/// </summary>
	public void SetDefault() {
		// Clears only the bottom label; the level label keeps its text.
		bottomLabel.text = string.Empty;
	}

	/// <summary>
	/// ボタンを削除する
	/// </summary>
	public void ClearMonster(){
		// Shows the empty circle instead of the icon and resets both badge alphas to 1 so the next
		// SetMonster starts fully visible. Setting Fang to null also stops Update's badge cycle.
		isActive = false;
		spriteMonster.gameObject.SetActive(false);
		spriteMonsterCircle.gameObject.SetActive(true);
		spriteFang.gameObject.SetActive(false);
		spriteProtect.gameObject.SetActive(false);
		StatusLabel.gameObject.SetActive(false);
		spriteMark.gameObject.SetActive(false);
		spritePlus.gameObject.SetActive(false);
		spriteEquip.gameObject.SetActive(false);
		spritePVPEquip.gameObject.SetActive(false);
		spriteAttribute.gameObject.SetActive(false);
		labelPlus.transform.parent.gameObject.SetActive(false);
		labelSpecial.text = string.Empty;
		bottomLabel.text = string.Empty;
		spriteKirari.gameObject.SetActive(false);
		labelToppaCount.transform.parent.gameObject.SetActive(false);
		labelPlus.transform.parent.gameObject.GetComponent<UISprite>().alpha = 1.0f;
		labelToppaCount.transform.parent.gameObject.GetComponent<UISprite>().alpha = 1.0f;

		Fang = null;
	}

	/// <summary>
	/// クリックされたとき
	/// </summary>
	void OnClick(){
		// Right clicks are forwarded even on a grayed-out button; left clicks need
		// isLeftClickAble.
		if(!isNotButton && isActive) {
			if(isRightClick) {
				FangMenuManager.FangRightClicked(button_no, uid);
			}else if(isLeftClickAble) {
				FangMenuManager.FangLeftClicked(button_no, uid);
			}
		}
	}

	/// <summary>
	/// タッチさせずにクリックする
	/// </summary>
	/// <param name="isRight"> 右クリックならばtrue </param>
	public void SimulateClick(bool isRight = false){
		// The flag is cleared afterwards so a later real click is not taken as a right click.
		isRightClick = isRight;
		OnClick();
		isRightClick = false;
	}

	/// <summary>
	/// 選択されたときの表示
	/// </summary>
	public void SetSelected(int mark_no, bool selectable = true){
		// mark_no is zero-based, so 0 selects the sprite "select_mark1".
		spriteMark.spriteName = "select_mark" + (mark_no + 1);
		spriteMark.MakePixelPerfect();
		spriteMark.gameObject.SetActive(true);
		if(selectable) {
			SetEnable();
		} else {
			SetDisable();
		}
	}

	/// <summary>
	/// 選択解除時の表示
	/// </summary>
	public void UnsetSelected(){
		spriteMark.gameObject.SetActive(false);
		StatusLabel.gameObject.SetActive(false);
		SetEnable();
	}

	/// <summary>
	/// ボタンを押下不可にする
	/// </summary>
	public void SetDisable() {
		if(!isInitialized) {
			Initialized();
		}
		// Gray as the default color also acts as the disabled marker that SetLimitBreakAvailable
		// and SetLimitBreakItem check, since isEnabled is not changed here.
		myButton.defaultColor = myButton.disabledColor = Color.gray;
		spriteMonster.color = Color.gray;
		isLeftClickAble = false;
	}

	/// <summary>
	/// ボタンを押下可能にする
	/// </summary>
	public void SetEnable(){
		if(!isInitialized) {
			Initialized();
		}
		myButton.defaultColor = myButton.disabledColor = Color.white;
		isLeftClickAble = true;
		// Unlike SetDisable, this also forces the UIButton enabled.
		myButton.isEnabled = true;
	}

	/// <summary>
	/// 死亡状態で起こす.
	/// </summary>
	private string make_recovery_text(){
		// Ticks are 100 ns units, so dividing by 10,000,000 gives whole seconds. For example, 100
		// seconds after deadAtSecond the remainder is 600 - 100 = 500.
		long living = DateTime.Now.Ticks / (10000 * 1000);
		lastDispRecoverTime = life_recovery_time - (living - deadAtSecond);
		return StringManager.T("System:REST_SECOND", lastDispRecoverTime);
	}

	/// <summary>
	/// ファングがコスト超過のとき
	/// </summary>
	public void SetCostOver(){
		var localize = StatusLabel.GetComponent<I2.Loc.Localize>();
		// The term and gradient are only rewritten when the label shows another term, so repeated
		// calls do not reapply the localization.
		if(localize.Term != "costOver"){
			localize.SetTerm("costOver");
			StatusLabelShadow.GetComponent<I2.Loc.Localize>().SetTerm("costOver");
			StatusLabel.gradientTop = Color.red;
			StatusLabel.gradientBottom = Color.magenta;
		}
		StatusLabel.gameObject.SetActive(true);
		SetDisable();
	}

	/// <summary>
	/// ファングが編成に装備されているとき
	/// </summary>
	public void SetBusy(){
		SetDisable();
		spriteEquip.gameObject.SetActive(true);
	}

	/// <summary>
	/// ファングが編成に装備されているとき（ダンジョン編成の特性）
	/// </summary>
	public void SetBusyPVP(){
		// Shows the equip mark but, unlike SetBusy, leaves the button selectable.
		spriteEquip.gameObject.SetActive(true);
	}

	/// <summary>
	/// pvpで編成されているとき
	/// </summary>
	public void SetPVPBusy(){
		SetDisable();
		spritePVPEquip.gameObject.SetActive(true);
	}

	/// <summary>
	/// 強化ファングに選択されている
	/// </summary>
	public void SetBaseMonster(bool is_main = false){
		// The main-material and base-fang terms share the green to yellow gradient and both keep
		// the button enabled.
		if(is_main) {
			StatusLabel.GetComponent<I2.Loc.Localize>().SetTerm("mainMaterial");
			StatusLabelShadow.GetComponent<I2.Loc.Localize>().SetTerm("mainMaterial");
		} else {
			StatusLabel.GetComponent<I2.Loc.Localize>().SetTerm("baseFang");
			StatusLabelShadow.GetComponent<I2.Loc.Localize>().SetTerm("baseFang");
		}
		SetEnable();
		StatusLabel.gradientTop = Color.green;
		StatusLabel.gradientBottom = Color.yellow;
		StatusLabel.gameObject.SetActive(true);
	}

	/// <summary>
	/// 守りが付いている
	/// 
	/// 選択できない設定
	/// 
	/// </summary>
	public void SetProtect() {
		// Uses the protect flag cached by SetMonster, not the current value on Fang.
		if(isProtect) {
			SetDisable();
		} else {
			SetEnable();
		}
	}

	public void SetEquip() {
		spriteEquip.gameObject.SetActive(true);
	}

	public void SetPVPEquip() {
		spritePVPEquip.gameObject.SetActive(true);
	}

	// 属性ボタンをつける
	public void SetAttribute() {
		// Shows the first PVP attribute whose id contains "type"; the sprite stays hidden if none
		// match.
		if(Fang != null && Fang.PvpAttributes != null) {
			var attributes = Fang.PvpAttributes;
			foreach(var attribute in attributes) {
				if(attribute.Id.Contains ("type")) {
					string attribuite_key = "fang_icon_" + attribute.Id;
					spriteAttribute.atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(attribuite_key);
					spriteAttribute.spriteName = attribuite_key;
					spriteAttribute.MakePixelPerfect();
					spriteAttribute.gameObject.SetActive (true);
					break;
				}
			}
		}
	}

	/// <summary>
	/// 限界突破ファングの場合
	/// </summary>
	public void SetLimitBreakAvailable()
	{
		// Only narrows a button that is still enabled and not gray, so it never re-enables one
		// grayed out earlier.
		if (!myButton.isEnabled || myButton.defaultColor == Color.gray)
		{
			return;
		}

		if (Fang != null) {
			if(Fang.LimitBreakReady){
				SetEnable();
			}else{
				SetDisable();
			}
		}
	}

	public void SetLimitBreakFeeds(MonsterFang target_fang)
	{
		if (Fang != null) {
			// No gray check here: a partner of the target that is unprotected is enabled even if
			// it was grayed before, and any other fang is disabled.
			if (target_fang.IsPartner(Fang) && !Fang.Protected) {
				SetEnable();
			} else {
				SetDisable();
			}
		}
	}

	public void SetLimitBreakItem()
	{
		if (!myButton.isEnabled || myButton.defaultColor == Color.gray)
		{
			return;
		}

		// Enabled only when no limit-break item is set, i.e. LimitBreakItem is 0.
		if (Fang != null)
		{
			// アイテム装飾進化の場合はアイテム重複NG
			if (Fang.LimitBreakItem == 0)
				SetEnable();
			else
				SetDisable();
		}
	}
}

/// <summary>
/// Icon button that redraws lazily: setting fang marks it dirty, and Update calls Refresh, which
/// does work only when dirty.
/// </summary>
public class FangButtonManager : MonoBehaviour
{

	public UISprite iconSprite;
	public UISprite backSprite;

	public UISprite fangSprite;
	public UISprite attributeSprite;
	public UILabel labelPlus;
	public UILabel labelLevel;

	public int index;
	public bool othersFang;
	
	public UISprite kirariSprite;

	MonsterFang _fang;
	UIButton button;

	public event Action<MonsterFang> OnClicked;

	/// <summary>
	/// Pushed to once per long press by DetectLongTap, with this button as the value.
	/// </summary>
	private UniRx.Subject<FangButtonManager> longTapSubject = new UniRx.Subject<FangButtonManager> ();

	/// <summary>
	/// 長押し時に発火するストリーム。
	/// </summary>
	public System.IObservable<FangButtonManager> onLongTap {
		get {
			return longTapSubject;
		}
	}

	float pressTime;

	private bool dirty = true;

	public bool isOpenDetail = true;

	public MonsterFang fang {
		get {
			return _fang;
		}

		set {
			// Compared as references, so only assigning a different instance, or null, triggers a
			// redraw.
			if ((object)value != _fang) {
				dirty = true;
				_fang = value;
			}
		}
	}

	void Awake ()
	{
		button = gameObject.GetComponent<UIButton> ();
	}

	void Update ()
	{
		DetectLongTap ();
		Refresh ();
	}

	void OnClick ()
	{
		if (OnClicked != null) {
			OnClicked (fang);
		}
	}

	void DetectLongTap ()
	{
		// Dragging the scroll view resets the timer, so scrolling is not taken as a long press.
		UIDragScrollView dragView = gameObject.GetComponent<UIDragScrollView> ();
		if (dragView != null && dragView.scrollView != null) {
			if (dragView.scrollView.isDragging) {
				pressTime = 0f;
			}
		}
		if (button != null && button.state == UIButtonColor.State.Pressed) {
			pressTime += Time.deltaTime;

			// The press must last longer than 0.36 seconds of frame time.
			float LONG_TAP_TIME = 0.36f;
			//長押し検知
			if (pressTime > LONG_TAP_TIME) {
				if (isOpenDetail && fang != null) {
					// The detail view is opened with type 5, or 6 when othersFang is set, via
					// HomeManager if present, otherwise via a GameManager that is not a
					// PVPManager.
					var fangType = 5;
					if (othersFang) {
						fangType = 6;
					}
					if (MonoSingleton<HomeManager>.HasInstance) {
						MonoSingleton<HomeManager>.instance._monsterManager._detailManager.Open (fang, fangType);
					} else if (MonoSingleton<GameManager>.HasInstance && !(MonoSingleton<GameManager>.instance is PVPManager)) {
						MonoSingleton<GameManager>.instance.OpenMonsterDetail ( fang ,false);
					}
				}
				
				longTapSubject.OnNext(this);
				// The large negative value keeps the same press from firing again; releasing
				// resets it to 0.
				pressTime = -1000f;
			}
		} else {
			pressTime = 0f;
		}
	}

	private void Refresh ()
	{
		if (!dirty) {
			return;
		}
		if (fang == null) {
			// With no fang every optional part is hidden or blanked, and the button's sprites
			// below also become empty.
			iconSprite.spriteName = string.Empty;
			backSprite.spriteName = string.Empty;

			if (labelLevel != null) {
				labelLevel.text = string.Empty;
				labelLevel.gameObject.SetActive(false);
			}
			if (labelPlus != null) {
				labelPlus.transform.parent.gameObject.SetActive(false);
			}
			if (attributeSprite != null) {
				attributeSprite.gameObject.SetActive(false);
			}
			if (kirariSprite != null) {
				kirariSprite.gameObject.SetActive(false);
			}
		} else {
			// The icon and background are set only when the icon manager exists.
			if (MonoImortalSingleton<FangIconManager>.Instance != null) {
				string FangIconKey = "fang_icon_" + fang.CardId;
				iconSprite.atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas (FangIconKey);
				iconSprite.spriteName = FangIconKey;
				backSprite.spriteName = DfangUtil.GetFangBackSpriteName (fang);
			}

			if (labelLevel != null) {
				labelLevel.gameObject.SetActive(true);
				// Max level shows in yellow NGUI color tags, e.g. "Lv.50" in yellow when Level
				// equals MaxLevel 50.
				if (fang.Level == fang.MaxLevel) {
					labelLevel.text = "[FFE600]Lv." + fang.Level + "[FFFFFF]";
				} else {
					labelLevel.text = "Lv." + fang.Level;
				}
			}

			if (labelPlus != null) {
				var plusCount = fang.PlusHp + fang.PlusAttack + fang.PlusDefense;
				if(plusCount > 0){
					labelPlus.text = "+" + plusCount;
					labelPlus.transform.parent.gameObject.SetActive(true);
				} else {
					labelPlus.transform.parent.gameObject.SetActive(false);
				}
			}

			if(kirariSprite != null) {
				kirariSprite.gameObject.SetActive(fang.LimitBreakCount >= 5);
			}

			if (attributeSprite != null) {
				attributeSprite.gameObject.SetActive(false);
				if (fang.PvpAttributes != null) {
					var attributes = fang.PvpAttributes;
					foreach (var attribute in attributes) {
						if (attribute.Id.Contains("type")) {
							// Uses the "fang_icon2_" key prefix, whereas FangButton.SetAttribute
							// uses "fang_icon_".
							var attribuiteKey = "fang_icon2_" + attribute.Id;
							attributeSprite.atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas (attribuiteKey);
							attributeSprite.spriteName = attribuiteKey;
							attributeSprite.MakePixelPerfect();
							attributeSprite.gameObject.SetActive(true);
							break;
						}
					}
				}
			}
		}

		if (button != null) {
			// Copies the icon name so NGUI's button swapping does not replace the icon while
			// pressed.
			button.normalSprite = iconSprite.spriteName;
			button.pressedSprite = iconSprite.spriteName;
		}

		if (fangSprite != null) {
			if (fang == null) {
				fangSprite.spriteName = string.Empty;
			} else {
				fangSprite.spriteName = DfangUtil.GetFangSpriteNameByProperty(fang.Property);
			}
		}

		// Cleared last so the next redraw waits for another fang change.
		dirty = false;
	}
}
