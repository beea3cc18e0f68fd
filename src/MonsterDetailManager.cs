/*
 * Shows a detail window for one MonsterFang. Open fills the labels, icons, skill text and
 * skill-scope grid, then loads the monster model asynchronously and picks the aura and background
 * from the view mode. CloseWindow tears that down and returns to a screen chosen by the same
 * stored mode. The two share `fang`, `viewMode`, the `isLoading`/`isOpening` guards, the loaded
 * `enemyObject` and the lists of cloned objects. The protect flag is toggled locally and sent to
 * the server only on close. Lua hooks run at the start and end of Open and at the end of
 * CloseWindow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RenriRia.CS;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using RogueLib;
using UniRx;
using SLua;

/// <summary>
/// Marked CustomLuaClass so SLua can bind it; Open and CloseWindow pass this instance to the Lua
/// hooks they run.
/// </summary>
[CustomLuaClass]
public class MonsterDetailManager : MonoBehaviour
{
	// Open's mode: NORMAL from the fang list (closing returns to it), EVOLUTION from the merge screens.
	public enum WindowType { NORMAL = 0, EVOLUTION = 7 }

	/// <summary>
	/// Open activates only the entry whose index equals viewMode. With the default four entries,
	/// modes 0 to 3 get a background and modes 4 to 7 leave every background hidden.
	/// </summary>
	public UISprite[] bgObject = new UISprite[4];
	public UILabel labelName;
	public UILabel labelHP;
	public UILabel labelAttack;
	public UILabel labelDefense;
	public UILabel labelPlusHP;
	public UILabel labelPlusAttack;
	public UILabel labelPlusDefense;
	public UILabel labelLevel;
	public UILabel labelCost;
	public UILabel labelExp;
	public UILabel labelExpNext;
	public UILabel labelFangSkill;
	public UILabel labelFangSkillTurn;
	public UILabel labelFangSkillLevel;
	public UILabel labelFangSkillDscrpt;
	public UILabel labelFangSkillDscrpt2;
	public UILabel labelMonsSkill;
	public UILabel labelMonsSkillDscrpt;
	public UILabel labelMonsSkillDscrpt2;
	public UILabel labelSerif;
	public UILabel labelSpecialText;
	public UILabel labelLuck;
	public UIProgressBar barExpNext;
	public UIProgressBar barSkillExp;
	public ParticleSystem effectAura;
	/// <summary>
	/// Chosen by rarity as (Rarity - 1) / 2. An optional fourth entry replaces that choice when
	/// LimitBreakCount is 5 or more.
	/// </summary>
	public ParticleSystem[] effectAuraObjects = new ParticleSystem[3];
	public UISprite[] customSoulSprite;
	public UILabel labelBrave;
	public GameObject LimitBreakDollCount;
	/// <summary>
	/// Seconds between random facing changes in Update while auto-direction is on.
	/// </summary>
	private float animeDurationTime = 3.0f;

	public GameObject plateDuel;
	/// <summary>
	/// Passed to EnemyManager.ApplyAtlasScale on the loaded model.
	/// </summary>
	private const float monster_scale = 1.76f;
	public UILabel labelDSkill;
	public UILabel labelDSkillTurn;
	public UILabel labelDSkillDscrpt;
	public UILabel labelDSkillDscrpt2;
	public UILabel labelDSoul;
	public UILabel labelDSoulDscrpt;
	public UILabel labelDSoulDscrpt2;
	/// <summary>
	/// Chooses between the duel plate and the fang skill header. Open only ever sets it to true, or
	/// forces it to false in modes 1 and 4, so otherwise the last toggle carries over to the next
	/// Open.
	/// </summary>
	private bool is_pvp_info = false;
	public GameObject spriteArrow;
	public UIButton buttonPVP;
	public GameObject dialogAttribute;
	// DS1-957 20180220
	/// <summary>
	/// roguegame:jewel装備を区別するための定数
	/// </summary>
	private const int JewelChangeItemId = 1012;
	public GameObject fangSkillHeader;
	public UILabel labelMVP;
	// DS1-957 20180220
	public GameObject dialogAbility;
	public UILabel AbilityNameLabel;
	public UILabel AbilityDescLabel;
	public UILabel Ability2NameLabel;
	public UILabel Ability2DescLabel;
	public UISprite spriteIcon;

	/// <summary>
	/// Protected value captured at Open; CloseWindow sends a protect request only if the current
	/// value differs from this.
	/// </summary>
	private bool is_protect_init;
	public UISprite spriteButtonProtect;
	private GameObject enemyObject = null;
	public GameObject generalWindow = null;
	public MonsterManager _monsterManager = null;
	private long unique_id;
	public MonsterFang fang;
	public UISprite spriteGachaRarity;
	public bool is_burst = false;
	public GameObject labelLoading;
	/// <summary>
	/// Mode passed to Open. It selects the background, whether a model is loaded (not in mode 2),
	/// the initial auto-direction state and the close route.
	/// </summary>
	private int viewMode;
	/// <summary>
	/// True from the start of a model load until its callback runs; Open, CloseWindow and
	/// OnEnemyAttack refuse to act meanwhile.
	/// </summary>
	private bool isLoading = false;
	/// <summary>
	/// Blocks re-entry while Open is filling the window; it is cleared before the final Lua hook
	/// runs.
	/// </summary>
	private bool isOpening = false;

	/// <summary>
	/// Sound played when a special attack succeeds. It defaults to "monsterSkillAttack" when there
	/// is an action skill, and the skill parameter "skill_sound" can override it.
	/// </summary>
	private string skill_se_name = string.Empty;

	private GameObject plateStatus;
	private bool is_active_animation = false;
	private float animeStartTime;
	public SkillScopeGridManager scopeGrid;
	public UISprite spriteButtonAutoDir;

	private UISprite spritePlateStatus;
	private BoxCollider colButtonPlate;

	public GameObject buttonAttrBase;
	/// <summary>
	/// Clones of buttonAttrBase made by Open, one per PvP attribute; CloseWindow destroys them and
	/// clears the list.
	/// </summary>
	private List<GameObject> buttonAttr = new List<GameObject>();
	public GameObject widgetJewel;
	public GameObject buttonDoll;  // 04_Button(LimitBreakDoll)
	public GameObject widgetCatalog;
	public UILabel labelSpecies;
	/// <summary>
	/// Indexed by (int)fang.Species in Open; index 0 gives empty text.
	/// </summary>
	public string[] strSpecies = new string[] {
		string.Empty,
		"魔族",
		"神族",
		"竜族",
		"精霊族",
		"亜人族",
	};

	/// <summary>
	/// Catalog plates cloned by OnCatalogButton and destroyed when the window closes.
	/// </summary>
	private List<GameObject> itemsCatalog = new List<GameObject>();
	public GameObject widgetJewelIcons;
	/// <summary>
	/// Jewel icons cloned by SetJewelIcon. SetJewelIcon replaces them on each call, and CloseWindow
	/// destroys them.
	/// </summary>
	private List<GameObject> itemsJewelIcon = new List<GameObject>();

	/// <summary>
	/// Called only when a mode-2 window closes. Open replaces it only when it is given a non-null
	/// action, so an earlier action stays in place otherwise.
	/// </summary>
	private System.Action closeAction;

	#region Unity

	/// <summary>
	/// Caches the status plate sprite and its click collider for Update. Open may run before Start,
	/// which is why ResetDetailStatus resolves plateStatus on its own as well.
	/// </summary>
	void Start ()
	{
		if (plateStatus == null)
		{
			plateStatus = transform.FindChild("Container(Bottom)/Sprite(03_StatusPlate)").gameObject;
		}

		spritePlateStatus = plateStatus.GetComponent<UISprite>();
		colButtonPlate = plateStatus.transform.FindChild("ButtonPlate").gameObject.GetComponent<BoxCollider>();
	}

	void Update() {
		// Mode 2 never loads a model, and auto-direction must be on for the model to turn.
		if (enemyObject != null && viewMode != 2 && is_active_animation)
		{
			// アニメは常なので、一定時間たったら方向をランダム変更
			if (animeStartTime + animeDurationTime < Time.time)
			{
				// The upper bound of Random.Range is exclusive for ints, so this picks one of the
				// eight entries 0 to 7.
				int idx = Random.Range(0, 8);
				DIRECTION _dir = DirectionHelper.dir8[idx];
				enemyObject.GetComponent<EnemyManager>().SetDirection(_dir, false);
				update_autodir_button(_dir);
				// Restarts the timer so the next turn comes animeDurationTime seconds later.
				animeStartTime = Time.time;
			}
		}

		// Keeps the plate's click area matching the status plate as it animates. The centre sits
		// at half the height, so the box grows up from the bottom edge; a height of 480 gives
		// centre y 240 and size 480, and 481 also gives 240 because of integer division.
		if (colButtonPlate != null && spritePlateStatus != null)
		{
			colButtonPlate.center = new Vector3(0f, (float)(spritePlateStatus.height / 2));
			colButtonPlate.size = new Vector3((float)spritePlateStatus.width, (float)spritePlateStatus.height);
		}
	}

	#endregion

	#region View Event

	/// <summary>
	/// Mode values used here: 1 opens without the button sound, 2 skips model loading, 1 and 4
	/// start with auto-direction off, and 4 also plays a white fade. is_pvp can only turn the duel
	/// view on.
	/// </summary>
	public void Open(MonsterFang _fang, int mode = 0, bool is_pvp = false, System.Action onCloseAction = null)
	{
		// Ignores a second Open while a model is still loading or this Open is still running.
		if (isLoading || isOpening)
		{
			return;
		}
		isOpening = true;

		ScriptMachine.Instance.ExecuteSafe("Hooks.OpenMonsterDetailStart", this);

		if (labelLoading != null)
		{
			labelLoading.gameObject.SetActive(true);
		}

		if (mode != 1)
		{
			SoundManager.PlaySE("button_on");
		}
		viewMode = mode;

		fang = _fang;
		// Captured before update_protect_button so CloseWindow can tell whether the user changed
		// the lock.
		is_protect_init = fang.Protected;
		update_protect_button();
		unique_id = fang.Id;
		skill_se_name = string.Empty;

		if (is_pvp)
		{
			is_pvp_info = true;
		}

		if (onCloseAction != null)
		{
			this.closeAction = onCloseAction;
		}

		if (_monsterManager != null)
		{
			_monsterManager.SetDetailUID(unique_id);
		}

		labelName.text = fang.Name;

		// At max level the bar is full and the label uses the localized max text; for example
		// Level 50 with MaxLevel 50 takes this branch.
		if (fang.Level >= fang.MaxLevel)
		{
			labelLevel.text = StringManager.T("System:FANG_LEVEL_MAX", fang.MaxLevel);
			barExpNext.value = 1f;
		}
		else
		{
			labelLevel.text = fang.Level.ToString() + "/" + fang.MaxLevel.ToString();
			barExpNext.value = fang.ExpRate;
		}

		// A limit-broken fang moves the level label left from x 206 to 180 to make room for the
		// break-count icon.
		if (fang.LimitBreakCount > 0)
		{
			labelLevel.transform.localPosition =  new Vector3(180f, 29f, 0f);
			labelLevel.transform.FindChild("Sprite(ToppaIcon)/Label").gameObject.GetComponent<UILabel>().text = "" + fang.LimitBreakCount;
			labelLevel.transform.FindChild("Sprite(ToppaIcon)").gameObject.SetActive(true);

			// Returns whether the doll-count badge is shown. If not, the jewel icons are pushed 64
			// units right to take the badge's place.
			bool isDispLimitBreakDollCount  = ShowLimitBreakDollCount(viewMode, fang.LimitBreakDollCount);

			// DS1-957 20180220
			if (widgetJewelIcons != null)
			{
				// roguegame:jewel
				SetJewelIcon();

				// Unity appends "(Clone)" to instantiated names, so this checks that SetJewelIcon
				// created at least one icon before showing the widget.
				if (widgetJewelIcons.transform.FindChild("Sprite(Back)/JewelIconBase(Clone)") != null)
				{
					widgetJewelIcons.SetActive(true);
				}
				if (isDispLimitBreakDollCount)
				{
					widgetJewelIcons.transform.FindChild("Sprite(Back)").localPosition = new Vector2(0f, 0f);
				}
				else
				{
					widgetJewelIcons.transform.FindChild("Sprite(Back)").localPosition = new Vector2(64f, 0f);
				}
			}
		}
		else
		{
			labelLevel.transform.localPosition = new Vector3(206f, 29f, 0f);
			labelLevel.transform.FindChild("Sprite(ToppaIcon)").gameObject.SetActive(false);

			if (widgetJewelIcons != null)
			{
				widgetJewelIcons.SetActive(false);
			}

			if (LimitBreakDollCount != null)
			{
				LimitBreakDollCount.SetActive(false);
			}
		}

		labelCost.text = "" + fang.Cost;
		labelExp.text = "" + fang.Exp;
		if (fang.Level < fang.MaxLevel)
		{
			// Shows the exp still needed; for example ExpNextLevel 1200 and Exp 950 show 250. At
			// max level the label is left blank.
			labelExpNext.text = "" + (fang.ExpNextLevel - fang.Exp);
		}
		else
		{
			labelExpNext.text = string.Empty;
		}

		labelHP.text = "" + fang.Hp;
		labelAttack.text = "" + fang.Attack;
		labelDefense.text = "" + fang.Defense;
		// The bonus labels appear only for positive bonuses, for example "(+12)".
		labelPlusHP.text = (fang.PlusHp > 0) ? "(+" + fang.PlusHp + ")" : string.Empty;
		labelPlusAttack.text = (fang.PlusAttack > 0) ? "(+" + fang.PlusAttack + ")" : string.Empty;
		labelPlusDefense.text = (fang.PlusDefense > 0) ? "(+" + fang.PlusDefense + ")" : string.Empty;

		if (labelBrave != null)
		{
			labelBrave.text = "" + fang.BraveGuage;
		}

		// Turns the literal two-character sequence backslash-n from the data into real line
		// breaks.
		labelSerif.text = fang.Serif.Replace("\\n", "\n");

		if (labelSpecialText != null)
		{
			// When special text exists it takes over the balloon, so the serif background sprite
			// is disabled; otherwise the special panel is hidden and the serif background comes
			// back.
			if (string.IsNullOrEmpty(fang.SpecialText))
			{
				labelSpecialText.transform.parent.gameObject.SetActive(false);
				labelSerif.transform.parent.gameObject.GetComponent<UISprite>().enabled = true;
			}
			else
			{
				labelSpecialText.transform.parent.gameObject.SetActive(true);
				labelSpecialText.text = fang.SpecialText;
				labelSerif.transform.parent.gameObject.GetComponent<UISprite>().enabled = false;
			}
		}

		// If no atlas is found for this card, the icon keeps its previous atlas and sprite; the
		// background frame still follows property and rarity.
		string fang_icon_name = "fang_icon_" + fang.CardId;
		UIAtlas atlas = FangIconManager.Instance.GetAtlas(fang_icon_name);
		if (atlas != null)
		{
			spriteIcon.atlas = atlas;
			spriteIcon.spriteName = fang_icon_name;
		}
		spriteIcon.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(fang.Property, fang.Rarity);

		// Open calls this so every fang starts from the same status-plate state, whatever the
		// previous fang left.
		ResetDetailStatus();

		// Mode 2 shows no model, aura or background.
		if (mode != 2)
		{
			isLoading = true;

			// isLoading is cleared only at the end of this callback, so until it runs the window
			// cannot be closed or reopened. If the load yields null, the labels and buttons are
			// still updated.
			EnemyManager.LoadAsync(fang.EnemyNo, delegate(GameObject eo) {
				if (eo != null) {
					enemyObject = eo;

					Vector3 _pos = new Vector3(0f, 80f, 0f);
					enemyObject.transform.parent = generalWindow.transform;
					// localPosition is assigned after position and wins. Setting the tween's from
					// and to to the same point keeps any tween from moving the model.
					enemyObject.transform.position = _pos;
					enemyObject.transform.localPosition = _pos;
					TweenPosition tw = enemyObject.GetComponent<TweenPosition>();
					tw.from = _pos;
					tw.to = _pos;
					EnemyManager em = enemyObject.GetComponent<EnemyManager>();
					em.ApplyAtlasScale(monster_scale);
					em.SetHomeMode();
					em.SetPriority(75);
					em.SetDirection(DIRECTION.SOUTHWEST, false);

					animeStartTime = Time.time;
				}

				if (labelLoading != null)
				{
					labelLoading.gameObject.SetActive(false);
				}

				// Modes 1 and 4 start with auto-direction off and hide its button and the
				// ButtonPlate; other modes start with it on, facing south-west.
				is_active_animation = (mode == 1 || mode == 4) ? false : true;
				if (spriteButtonAutoDir != null)
				{
					spriteButtonAutoDir.transform.parent.gameObject.SetActive(is_active_animation);

					if (is_active_animation)
					{
						update_autodir_button(DIRECTION.SOUTHWEST); // default
						generalWindow.transform.FindChild("ButtonPlate").gameObject.SetActive(true);
					}
					else
					{
						generalWindow.transform.FindChild("ButtonPlate").gameObject.SetActive(false);
					}
				}

				isLoading = false;
			});

			/* Aura Effect */
			effectAuraObjects[0].gameObject.SetActive(false);
			effectAuraObjects[1].gameObject.SetActive(false);
			effectAuraObjects[2].gameObject.SetActive(false);

			// Rarity 1–2 gives index 0, 3–4 gives 1 and 5–6 gives 2. All three default auras were
			// hidden just above, so only the chosen one becomes visible.
			int _idx = (fang.Rarity - 1) / 2;
			if(_idx < effectAuraObjects.Length) effectAura = effectAuraObjects[_idx];

			// The fourth aura is optional; it is always hidden first and then chosen for fangs
			// with 5 or more limit breaks, whatever their rarity.
			if(effectAuraObjects.Length >= 4 && effectAuraObjects[3] != null)
			{
				effectAuraObjects[3].gameObject.SetActive(false);
				if(fang.LimitBreakCount >= 5)
				{
					effectAura = effectAuraObjects[3];
				}
			}

			// Tints the aura by property at alpha 128/255. A property not listed leaves the aura's
			// start colour as it was.
			switch (fang.Property)
			{
				case "FIRE":
					effectAura.startColor = new Color(200f / 255f, 60f / 255f, 0f, 128f / 255f);
					break;

				case "WATER":
					effectAura.startColor = new Color(0f, 100f / 255f, 1f, 128f / 255f);
					break;

				case "TREE":
					effectAura.startColor = new Color(40f / 255f, 150f / 255f, 0f, 128f / 255f);
					break;

				case "NONE":
					effectAura.startColor = new Color(128f / 255f, 128f / 255f, 128f / 255f, 128f / 255f);
					break;

				case "LIGHT":
					effectAura.startColor = new Color(100f / 255f, 100f / 255f, 0f, 128f / 255f);
					break;

				case "DARK":
					effectAura.startColor = new Color(60f / 255f, 0f, 230f / 255f, 128f / 255f);
					break;
			}
			effectAura.gameObject.SetActive(true);
			// The magic-circle rings get the same hues at full alpha. For an unlisted property
			// `_color` keeps its default value, which is all zero.
			var _magicCircle = effectAura.gameObject.transform.FindChild("Container(MagicCircle)");
			if ( _magicCircle != null )
			{
				Color _color = new Color();
				switch (fang.Property)
				{
					case "FIRE":
						_color = new Color(200f / 255f, 60f / 255f, 0f, 255f / 255f);
						break;

					case "WATER":
						_color = new Color(0f, 100f / 255f, 1f, 255f / 255f);
						break;

					case "TREE":
						_color = new Color(40f / 255f, 150f / 255f, 0f, 255f / 255f);
						break;

					case "NONE":
						_color = new Color(128f / 255f, 128f / 255f, 128f / 255f, 255f / 255f);
						break;

					case "LIGHT":
						_color = new Color(100f / 255f, 100f / 255f, 0f, 255f / 255f);
						break;

					case "DARK":
						_color = new Color(60f / 255f, 0f, 230f / 255f, 255f / 255f);
						break;
				}
				_magicCircle.FindChild("MagicRing(Inner)").gameObject.GetComponent<UISprite>().color = _color;
				_magicCircle.FindChild("MagicRing(Outer)").gameObject.GetComponent<UISprite>().color = _color;
			}
		}


		Master.ActionSkill fang_skill = fang.Skill;

		// The skill exp bar is hidden unless the action skill exists and is below its max level.
		barSkillExp.alpha = 0f;
		if (fang_skill != null) {
			string _p = string.Empty;

			skill_se_name = "monsterSkillAttack";
			labelFangSkill.text = fang_skill.Name;
			if (fang.SkillLevel >= fang_skill.LevelMax)
			{
				labelFangSkillLevel.text = StringManager.T("System:SKILL_LEVEL_MAX");
			}
			else
			{
				barSkillExp.alpha = 1f;
				labelFangSkillLevel.text = "" + fang.SkillLevel;
			}
			labelFangSkillTurn.text = "" + fang.Skill.GetTurn(fang.SkillLevel);
			// is_burst selects the burst text and also the burst parameter JSON, which then drives
			// the scope grid and the sound.
			if ( is_burst ) {
				labelFangSkillDscrpt.text = fang_skill.BurstDesc;
				labelFangSkillDscrpt2.text = "[431C00]" + fang_skill.BurstDesc2;
				_p = fang_skill.BurstParam;
			} else {
				labelFangSkillDscrpt.text = fang_skill.Desc;
				labelFangSkillDscrpt2.text = "[431C00]" + fang_skill.Desc2;
				_p = fang_skill.Param;
			}

			// Multiplying by 1f forces float division; for example SkillExp 30 with an exp max of
			// 120 gives 0.25.
			barSkillExp.value = 1f * fang.SkillExp / fang.Skill.GetExpMax(fang.SkillLevel);
			
			if(scopeGrid != null)
			{
				// A "scope_image" in the parameters takes priority over computing a grid.
				JObject _param = JsonConvert.DeserializeObject<JObject>(_p);
				if(_param["scope_image"] != null)
				{
					string _scope_image = (string)_param["scope_image"];
					scopeGrid.SetSkillScopeImage(_scope_image);
				}
				else
				{
					var _element = "NONE";
					// The config flag decides whether the element comes from fang.GetSkillElement
					// or straight from the "element" parameter; either way it defaults to "NONE".
					if (Configure.GetBool("DF-5034", false))
					{
						_element = fang.GetSkillElement(_param, null);
					}
					else
					{
						if (_param["element"] != null)
						{
							_element = (string)_param["element"];
						}
					}

					// Simulates the skill on a 9x9 grid from the centre cell (4,4) facing north
					// with range 255. Cells on the map become offsets from the centre with y
					// flipped so that north is positive: (4,3) becomes (0,1) and (6,4) becomes
					// (2,0).
					ScopeMap map = new ScopeMap(9, 9);
					SpecialScope scope = new SpecialScope(map, JToken.Parse(_p), SpecialScope.TargetType.BOTH, null, AttackType.SKILL);
					scope.FindTargets(new POINT(4, 4), DIRECTION.NORTH, 255);
					var _scope = scope.Path.Where(p => map.Available(p)).Select(p => new POINT(p.x - 4, -p.y + 4)).ToList();
					scopeGrid.SetSkillScopeGrid(_scope, _element);	// SkillScopeObject Lua Component
				}

				// A "skill_sound" parameter replaces the default special-attack sound.
				if(_param["skill_sound"] != null)
				{
					skill_se_name = (string)_param["skill_sound"];
				}
			}
		}
		else 
		{
			labelFangSkill.text = string.Empty;
			labelFangSkillDscrpt.text = string.Empty;
			labelFangSkillDscrpt2.text = string.Empty;
			labelFangSkillLevel.text = string.Empty;
			labelFangSkillTurn.text = string.Empty;

			if(scopeGrid != null)
			{
				scopeGrid.ClearSkillScopeGrid();
			}
			skill_se_name = string.Empty;
		}

		Master.PassiveSkill fang_skill2 = fang.PSkill;
		if (fang_skill2 != null) {
			labelMonsSkill.text = fang_skill2.Name;

			if ( is_burst ) {
				labelMonsSkillDscrpt.text = fang_skill2.BurstDesc;
				labelMonsSkillDscrpt2.text = "[431C00]" + fang_skill2.BurstDesc2;
			} else {
				labelMonsSkillDscrpt.text = fang_skill2.Desc;
				labelMonsSkillDscrpt2.text = "[431C00]" + fang_skill2.Desc2;
			}
		} else {
			labelMonsSkill.text = string.Empty;
			labelMonsSkillDscrpt.text = string.Empty;
			labelMonsSkillDscrpt2.text = string.Empty;
		}

		Master.PvpSkill fang_skill3 = fang.PvpSkill;
		if (labelDSkill != null && labelDSkillDscrpt != null) {
			if (fang_skill3 != null) {
				labelDSkill.text = fang_skill3.Name;
				labelDSkillDscrpt.text = fang_skill3.Desc;
				labelDSkillDscrpt2.text = "[431C00]" + fang_skill3.Desc2;
				labelDSkillTurn.text = "" + fang_skill3.ChargeTurn;
			} else {
				labelDSkill.text = string.Empty;
				labelDSkillDscrpt.text = string.Empty;
				labelDSkillDscrpt2.text = string.Empty;
				labelDSkillTurn.text = string.Empty;
			}
		}

		// Only the first PvP soul is displayed.
		Master.PvpSoul fang_skill4 = fang.PvpSouls[0];
		if (labelDSoul != null && labelDSoulDscrpt != null) {
			if (fang_skill4 != null) {
				labelDSoul.text = fang_skill4.Name;
				labelDSoulDscrpt.text = fang_skill4.Desc;
				labelDSoulDscrpt2.text = "[431C00]" + fang_skill4.Desc;
			} else {
				labelDSoul.text = string.Empty;
				labelDSoulDscrpt.text = string.Empty;
				labelDSoulDscrpt2.text = string.Empty;
			}
		}

		IList<Master.PvpAttribute> fang_attrs = fang.PvpAttributes;
		var _i = 0;
		if (buttonAttrBase != null)
		{
			// One clone per attribute, placed in a row 48 units apart starting at x −110; the
			// third lands at −14.
			foreach (Master.PvpAttribute attr in fang_attrs) {
				GameObject _obj = Instantiate(buttonAttrBase);
				_obj.transform.parent = buttonAttrBase.transform.parent;
				_obj.transform.localPosition = new Vector3(-110 + 48 * _i, 0f, 0f);
				_obj.transform.localScale = Vector3.one;
				// Named by attribute Id so OnPVPAttributeInfo can find the attribute from the
				// pressed button's name.
				_obj.name = attr.Id;

				_obj.SetActive(true);

				// The image file name without ".png" serves as both the atlas key and the sprite
				// name.
				string sprite_name = attr.Image.Replace(".png", string.Empty);
				UISprite sprite = _obj.GetComponent<UISprite>();
				sprite.atlas = FangIconManager.Instance.GetAtlas(sprite_name);
				sprite.spriteName = sprite_name;

				buttonAttr.Add(_obj);

				_i++;
			}
		}

		if (labelLuck != null)
		{
			labelLuck.text = "" + fang.Luck;
		}

		if (spriteGachaRarity != null) {
			// The sprite name ends in the rarity number, for example "text_rarelity_5";
			// MakePixelPerfect then resizes the widget to that sprite.
			spriteGachaRarity.spriteName = "text_rarelity_" + fang.Rarity;
			spriteGachaRarity.MakePixelPerfect();
		}

		// The parent and this object are activated only after all content is filled.
		transform.parent.gameObject.SetActive(true);
		gameObject.SetActive(true);

		if (mode != 2)
		{
			// Hides every background, then shows the one whose index equals viewMode, if there is
			// one.
			for (var i = 0; i < bgObject.Length; i++)
			{
				bgObject[i].gameObject.SetActive(false);
			}

			for (var i = 0; i < bgObject.Length; i++)
			{
				if (i == viewMode)
				{
					bgObject[i].gameObject.SetActive(true);
				}
			}
		}

		// Mode 4 restarts the white fade from the beginning each time it opens.
		if (mode == 4)
		{
			TweenAlpha _tw = transform.FindChild("Sprite(00_WhiteFade)").gameObject.GetComponent<TweenAlpha>();

			_tw.ResetToBeginning();
			_tw.PlayForward();
		}

		if (mode == 1 || mode == 4)
		{
			is_pvp_info = false;
		}
		// Runs after the mode override so the duel plate, skill header and MVP label agree with
		// is_pvp_info.
		updatePvpInfo();

		// Cleared here even though the model may still be loading; isLoading goes on guarding
		// that.
		isOpening = false;

// roguegame
#region 究極化ボタン

		if (this.buttonDoll == null)
		{
			// If the button was not assigned in the inspector, it is looked up by name.
			this.buttonDoll = Util.FindName(this.gameObject, "04_Button(LimitBreakDoll)");
		}
		if (this.buttonDoll != null)
		{
			// Hidden by default; shown only when LimitBreakItem is 3 and the mode is not 6.
			this.buttonDoll.SetActive(false);

			// 究極化以外のときは「倍率」をみれるボタンは消しておく
			if (fang.LimitBreakItem == 3 && this.viewMode != 6)
			{
				this.buttonDoll.SetActive(true);
			}
		}

#endregion // 究極化ボタン

#region 種別表示

		if (this.labelSpecies == null)
		{
			GameObject _go1 = Util.FindName(this.gameObject, "Label(Species)");
			if (_go1 != null)
			{
				this.labelSpecies = _go1.GetComponent<UILabel>();
			}
		}
		if (this.labelSpecies != null)
		{
			// The species value indexes strSpecies directly.
			this.labelSpecies.text = strSpecies[(int)fang.Species];
		}

#endregion // 種別表示

		// Runs after all fields are filled and the window is active, so the hook sees the finished
		// window.
		ScriptMachine.Instance.ExecuteSafe("Hooks.OpenMonsterDetail", this);
	}

	/// <summary>
	/// 究極化所持数を表示させるかどうかを返します。
	/// <para>この関数は、表示場所を調整するため再配置を行います。</para>
	/// </summary>
	/// <param name="ViewMode">View mode.</param>
	/// <param name="useLimitBreakDollCount">Use limit break doll count.</param>
	bool ShowLimitBreakDollCount(int ViewMode, int useLimitBreakDollCount)
	{
		// Without the badge object nothing is shown, and Open places the jewel icons at the
		// 64-unit offset.
		if (LimitBreakDollCount == null)
		{
			return false;
		}

		// The badge is hidden in these two view modes and whenever the count is zero.
		const int MergeFeedChangeBase = 2;
		const int MergeFeedChangeJewelMode = 6;

		// 究極化所持数が有効かどうか判定
		if (ViewMode == MergeFeedChangeBase || ViewMode == MergeFeedChangeJewelMode || useLimitBreakDollCount == 0)
		{
			LimitBreakDollCount.SetActive(false);
			return false;
		}

		// 所持数設定
		LimitBreakDollCount.transform.FindChild("Sprite(Back)/Label").GetComponent<UILabel>().text = useLimitBreakDollCount.ToString();

		// 属性アイコン
		LimitBreakDollCount.transform.FindChild("Sprite(Back)/Sprite(Icon)").GetComponent<UISprite>().atlas =
			FangIconManager.instance.GetAtlas(string.Format("icon_manemane_{0}", fang.Property.ToLower()));

		// The atlas key and sprite name are built from the lowercased property, for example "FIRE"
		// gives "icon_manemane_fire".
		LimitBreakDollCount.transform.FindChild("Sprite(Back)/Sprite(Icon)").GetComponent<UISprite>().spriteName =
			string.Format("icon_manemane_{0}", fang.Property.ToLower());

		LimitBreakDollCount.SetActive(true);
		return true;
	}

	/// <summary>
	/// Undoes Open and routes back according to viewMode. It stores the protect change and closes
	/// every sub-dialog, and clears the attribute, catalog and jewel-icon clones so the next Open
	/// starts from the base objects.
	/// </summary>
	public void CloseWindow()
	{
		// The window cannot close until the model load callback has run.
		if (isLoading)
		{
			return;
		}

		// Outside mode 2 a close is ignored while the window's Animation is still playing.
		if (viewMode != 2)
		{
			Animation animation = gameObject.GetComponent<Animation>();
			if (animation != null && animation.isPlaying)
			{
				return;
			}
		}

		SoundManager.PlaySE("cancel");

		// The model is destroyed so the next Open loads a fresh one.
		if (enemyObject != null)
		{
			GameObject.Destroy(enemyObject);
			enemyObject = null;
		}

		if(buttonDoll != null)
		{
			buttonDoll.SetActive(false);
		}

		// The attribute clones are destroyed so the next Open does not pile new clones on top of
		// them.
		if (buttonAttr.Count > 0) {
			foreach (GameObject go in buttonAttr) {
				Destroy(go);
			}
			buttonAttr.Clear();
		}

		switch (viewMode)
		{
			// From the fang list, the list view comes back. An unopened fang with a positive Id is
			// marked opened on the server, and the local UserData entry is updated at once without
			// waiting for the reply.
			case 0:
				transform.parent.gameObject.SetActive(false);
				gameObject.SetActive(false);

				if (_monsterManager != null)
				{
					_monsterManager.SetListMode(true);

					// 未開封解除
					if (fang.Unopen && fang.Id > 0)
					{
						var request = new JObject();
						request["id"] = fang.Id;
						WebApiManager.Instance.Request("/fangs/open", request, delegate(JToken res) {
						});
						UserData.Instance.FindFangById(fang.Id).Unopen = false;
						_monsterManager.UpdateMonsterList(false);
						_monsterManager.UpdateEquipedMonster(true);
					}
				}
				break;
			// Unless a friend gacha is playing, the home screen refreshes user data, checks
			// special cut-ins and restarts the home BGM.
			case 1:
				transform.parent.gameObject.SetActive(false);
				if(HomeManager.instance.now_friend_gacha_play)
				{
					// Friend Gacha
				}
				else
				{
					HomeManager.instance.UpdateUserAllForce(null);
					HomeManager.instance.StartCheckSpecialCutin();
					SoundManager.PlayBGM("bgm_home");
				}	
				break;

			// Mode 2 hides only this object, not the parent, and then calls closeAction.
			case 2:
				this.transform.gameObject.SetActive(false);
				if(closeAction != null) closeAction();
				break;
			case 3:
				transform.parent.gameObject.SetActive(false);
				break;
			case 4:
				transform.parent.gameObject.SetActive(false);
				break;
			case 5:
				transform.parent.gameObject.SetActive(false);
				break;
			case 6:
				transform.parent.gameObject.SetActive(false);
				break;
			// OnJewelChangeButton switches to mode 7 before closing so that this branch is taken.
			case 7:
				transform.parent.gameObject.SetActive(false);
				break;
		}

		// The protect flag is sent once, on close, and only if it changed since Open; the response
		// is ignored.
		if (is_protect_init != fang.Protected)
		{
			var request = new JObject();
			request["id"] = fang.Id;
			request["value"] = fang.Protected;
			WebApiManager.Instance.Request("/fangs/protect", request, delegate(JToken res) {
			});

			if (_monsterManager != null)
			{
				_monsterManager.RecoverySetMode(fang.Id, fang.Protected);
			}

			// In mode 4 the flag is also copied to the UserData fang with the same Id.
			if (viewMode == 4)
			{
				MonsterFang _fang = UserData.Instance.FindFangById(fang.Id);
				_fang.Protected = fang.Protected;
			}
		}


		// close attribute dialog
		if(dialogAttribute != null)
		{
			dialogAttribute.SetActive(false);
		}

		// close jewel
		if (widgetJewel != null)
		{
			widgetJewel.SetActive(false);
		}

		// close ability
		if (dialogAbility != null)
		{
			dialogAbility.SetActive(false);
		}

		// close catalog
		if(widgetCatalog != null)
		{
			widgetCatalog.SetActive(false);

			if(itemsCatalog.Count > 0)
			{
				foreach(var item in itemsCatalog) Destroy(item);
				itemsCatalog.Clear();
			}
		}
		// close jewel icons
		if (widgetJewelIcons != null)
		{
			widgetJewelIcons.SetActive(false);

			// Jewel icons are destroyed here, and SetJewelIcon also clears any left over from an
			// earlier call.
			if (itemsJewelIcon.Count > 0)
			{
				foreach (var item in itemsJewelIcon) Destroy(item);
				itemsJewelIcon.Clear();
			}
		}

		ScriptMachine.Instance.ExecuteSafe("Hooks.CloseMonsterDetail", this);
	}

	/// <summary>
	/// Hides the parent and restores its panel alpha to 1, so the panel is fully visible the next
	/// time it is shown.
	/// </summary>
	public void onFinishTweenAlpha()
	{
		transform.parent.gameObject.SetActive(false);
		transform.parent.gameObject.GetComponent<UIPanel>().alpha = 1.0f;
	}

	#endregion

	#region Monster Protect

	/// <summary>
	/// Changes only the local flag and button; CloseWindow sends it to the server.
	/// </summary>
	public void ProtectMonster() {
		SoundManager.PlaySE("button_on");
		fang.Protected = !fang.Protected;
		update_protect_button();
	}

	/// <summary>
	/// Mode 6 hides the lock button. Otherwise its sprite shows the lock state, and normalSprite is
	/// copied so the UIButton keeps showing that sprite.
	/// </summary>
	private void update_protect_button()
	{
		if (viewMode == 6)
		{
			spriteButtonProtect.gameObject.SetActive(false);
		}
		else
		{
			spriteButtonProtect.gameObject.SetActive(true);
			if (fang.Protected)
			{
				spriteButtonProtect.spriteName = "btn_monster_locked";
			}
			else
			{
				spriteButtonProtect.spriteName = "btn_monster_unlocked";
			}
		}
		spriteButtonProtect.transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteButtonProtect.spriteName;
		
	}

	#endregion

	#region Additional Status

	/// <summary>
	/// Toggles the status plate. A height under 480 counts as collapsed and plays the open
	/// animation forward at double speed; otherwise it plays backward at double speed from the end.
	/// </summary>
	public void OnOpenDetailStatus() {
		SoundManager.PlaySE(Configure.Get("Home.OpenDetailStatusSound", "button_on"));

		Animation _anim = plateStatus.transform.parent.gameObject.GetComponent<Animation>();
		if (plateStatus.GetComponent<UISprite>().height < 480)
		{
			_anim["AnimationMonsterDetailStatusOpen"].time = 0.0f;
			_anim["AnimationMonsterDetailStatusOpen"].speed = 2.0f;
		}
		else
		{
			_anim["AnimationMonsterDetailStatusOpen"].time = _anim["AnimationMonsterDetailStatusOpen"].length;
			_anim["AnimationMonsterDetailStatusOpen"].speed = -2.0f;
		}

		_anim.Play();
	}

	/// <summary>
	/// Acts only when the plate is at least 480 high, the same threshold OnOpenDetailStatus uses.
	/// </summary>
	private void ResetDetailStatus()
	{
		if (plateStatus == null)
		{
			plateStatus = transform.FindChild("Container(Bottom)/Sprite(03_StatusPlate)").gameObject;
		}

		Animation _anim = plateStatus.transform.parent.gameObject.GetComponent<Animation>();
		if (plateStatus.GetComponent<UISprite>().height >= 480)
		{
			_anim["AnimationMonsterDetailStatusOpen"].time = 0.0f;
			_anim["AnimationMonsterDetailStatusOpen"].speed = -2.0f;
			_anim.Play();
		}
	}

	#endregion

	#region View Animation

	/// <summary>
	/// Plays a random demo action when the model is tapped. Rolls 0–9 (10%) try a special and fall
	/// back to a normal attack if SetSpecial returns false, 10–29 (20%) play a hit, and the
	/// remaining 70% attack.
	/// </summary>
	public void OnEnemyAttack() {
		if (isLoading || isOpening)
		{
			return;
		}

		if (viewMode != 2 && !enemyObject.GetComponent<EnemyManager>().IsDemo()) 
		{
			int rnd = Random.Range (0, 100);
			if (rnd < 10) 
			{
				bool b = enemyObject.GetComponent<EnemyManager>().SetSpecial();
				if (b) {
					// The skill sound plays only if the fang has one; a fang with no action skill
					// has an empty name.
					if(!string.IsNullOrEmpty(skill_se_name)) {
						SoundManager.PlaySE(skill_se_name);
					}
				} else {
					enemyObject.GetComponent<EnemyManager> ().SetAttack (false, 0, false);
					SoundManager.PlaySE ("damage1");
				}
			} 
			else if (rnd < 30) 
			{
				enemyObject.GetComponent<EnemyManager> ().SetHit (string.Empty, 0, false, 0);
				SoundManager.PlaySE ("playerAttackWeapon");
			}
			else
			{
				enemyObject.GetComponent<EnemyManager> ().SetAttack (false, 0, false);
				SoundManager.PlaySE ("damage1");
			}
		}	
	}

	/// <summary>
	/// Flips auto-direction and shows the model's current facing on the arrow, or south-west if no
	/// model is loaded.
	/// </summary>
	public void SetAutoDir()
	{
		SoundManager.PlaySE("button_on");

		is_active_animation = !is_active_animation;
		DIRECTION _dir = DIRECTION.SOUTHWEST;
		if (enemyObject != null)
		{
			_dir = enemyObject.GetComponent<EnemyManager>().GetDirection();
		}
		update_autodir_button(_dir);
	}

	/// <summary>
	/// When on, the arrow is turned in 45° steps counter-clockwise from north (west 90, south 180,
	/// east 270) and the lock label is hidden. When off, the arrow is half transparent and the lock
	/// label shows. The colour is copied to the button's defaultColor so the button keeps it.
	/// </summary>
	private void update_autodir_button(DIRECTION _dir = DIRECTION.SOUTHWEST)
	{
		if (is_active_animation)
		{
			spriteButtonAutoDir.color = new Color(1f, 1f, 1f, 1f);

			switch (_dir)
			{
			case DIRECTION.NORTH:
				spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
				break;
			case DIRECTION.SOUTH:
				spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
				break;
			case DIRECTION.WEST:
				spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
				break;
			case DIRECTION.EAST:
				spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0f, 0f, 270f);
				break;
			case DIRECTION.NORTHWEST:
				spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0f, 0f, 45f);
				break;
			case DIRECTION.SOUTHWEST:
				spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0f, 0f, 135f);
				break;
			case DIRECTION.NORTHEAST:
				spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0f, 0f, 315f);
				break;
			case DIRECTION.SOUTHEAST:
				spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0f, 0f, 225f);
				break;
			}

			spriteButtonAutoDir.transform.parent.FindChild("Label(Lock)").gameObject.SetActive(false);
		}
		else
		{
			spriteButtonAutoDir.color = new Color(1f, 1f, 1f, 0.5f);
			spriteButtonAutoDir.transform.parent.FindChild("Label(Lock)").gameObject.SetActive(true);
			
		}

		spriteButtonAutoDir.transform.parent.gameObject.GetComponent<UIButton>().defaultColor = spriteButtonAutoDir.color;
	}
	#endregion

	#region PVP Info

	/// <summary>
	/// Needs the PvP button, duel plate and arrow, and ignores presses while the status-plate
	/// animation is playing.
	/// </summary>
	public void OnPVPInfo()
	{
		if (buttonPVP == null || plateDuel == null || spriteArrow == null)
		{
			return;
		}

		Animation _anim = plateStatus.transform.parent.gameObject.GetComponent<Animation>();
		if (_anim.isPlaying)
		{
			return;
		}
		SoundManager.PlaySE("button_on");

		is_pvp_info ^= true;
		updatePvpInfo();
	}

	/// <summary>
	/// Swaps the duel plate and fang skill header. The scope grid is toggled only when the plate is
	/// expanded to 480 or more, and the MVP count shows only when positive and outside mode 2. The
	/// PvP button is dimmed when the duel view is off.
	/// </summary>
	private void updatePvpInfo()
	{
		if (plateDuel != null && labelMVP != null)
		{
			if (is_pvp_info)
			{
				plateDuel.SetActive(true);
				fangSkillHeader.SetActive(false);
				if (plateStatus.GetComponent<UISprite>().height >= 480)
				{
					scopeGrid.gameObject.SetActive(false);
				}
				buttonPVP.defaultColor = new Color(1f, 1f, 1f, 1f);
				if (fang.MvpCount > 0 && viewMode != 2)
				{
					labelMVP.gameObject.transform.parent.gameObject.SetActive(true);
					labelMVP.text = "" + fang.MvpCount;
				}
				else
				{
					labelMVP.gameObject.transform.parent.gameObject.SetActive(false);
					labelMVP.text = string.Empty;
				}
			}
			else
			{
				plateDuel.SetActive(false);
				fangSkillHeader.SetActive(true);
				if (plateStatus.GetComponent<UISprite>().height >= 480)
				{
					scopeGrid.gameObject.SetActive(true);
				}
				buttonPVP.defaultColor = new Color(1f, 1f, 1f, 0.627451f);
				labelMVP.transform.parent.gameObject.SetActive(false);
			}
		}
	}

	#endregion

	#region PVP Info - Attributes

	/// <summary>
	/// Identifies the attribute by the pressed clone's name, which Open set to the attribute Id.
	/// With no match the name and description stay empty; with several matches the last one wins.
	/// </summary>
	public void OnPVPAttributeInfo()
	{
		if (dialogAttribute == null)
		{
			return;
		}
		SoundManager.PlaySE("button_on");

		string strAttrName = string.Empty;
		string strAttrDesc = string.Empty;

		IList<Master.PvpAttribute> fang_attrs = fang.PvpAttributes;
		foreach (Master.PvpAttribute attr in fang_attrs)
		{
			if (attr.Id == UIButton.current.name)
			{
				strAttrName = attr.Name;
				strAttrDesc = attr.Desc;
			}
		}

		// The dialog icon reuses the pressed clone's sprite name, which is also its atlas key.
		dialogAttribute.transform.FindChild("Sprite(AttrInfoIconBase)").gameObject.GetComponent<UISprite>().spriteName = UIButton.current.GetComponent<UISprite>().spriteName;
		dialogAttribute.transform.FindChild("Sprite(AttrInfoIconBase)").gameObject.GetComponent<UISprite>().atlas = FangIconManager.Instance.GetAtlas(UIButton.current.GetComponent<UISprite>().spriteName);
		dialogAttribute.transform.FindChild("Sprite(AttrInfoIconBase)/Label(AttrName)").gameObject.GetComponent<UILabel>().text = strAttrName;
		dialogAttribute.transform.FindChild("Sprite(AttrInfoIconBase)/Label(AttrDesc)").gameObject.GetComponent<UILabel>().text = strAttrDesc;
		dialogAttribute.SetActive(true);
	}

	#endregion

	/// <summary>
	/// Opens only when the fang has custom souls. Plates 0–4 are hidden first, then one plate per
	/// soul is reused or cloned from the base at y = −115 − 100·i, so index 2 sits at −315.
	/// </summary>
	public void OnJewelInfoButton()
	{
		if (widgetJewel != null && fang.CustomSouls.Count() > 0)
		{
			for (int i = 0; i < 5; i++)
			{
				Transform _plate = widgetJewel.transform.FindChild("Sprite(JewelInfo)/Sprite(PlateJewel" + i + ")");
				if (_plate != null)
				{
					_plate.gameObject.SetActive(false);
				}
			}

			int idxJewel = 0;
			foreach (int _id in fang.CustomSoulIds)
			{
				Master.FangTemplate _fang = MasterDataManager.Instance.GetFangDataBySoul(_id);

				Transform _jewel = widgetJewel.transform.FindChild("Sprite(JewelInfo)/Sprite(PlateJewel" + idxJewel + ")");
				if (_jewel == null)
				{
					Transform _def = widgetJewel.transform.FindChild("Sprite(JewelInfo)/Sprite(PlateJewel)Base");
					GameObject _obj = Instantiate(_def.gameObject) as GameObject;
					_obj.transform.parent = _def.parent;
					_obj.transform.localScale = Vector3.one;
					_obj.transform.localPosition = new Vector3(0f, -115 - 100 * idxJewel, 0f);
					_obj.name = "Sprite(PlateJewel" + idxJewel + ")";
					_jewel = _obj.transform;
				}

				GameObject _jewelObj = _jewel.gameObject;
				_jewelObj.transform.FindChild("Label(01_Name)").gameObject.GetComponent<UILabel>().text = _fang.Name;
				Master.PassiveSkill _skill;
				Master.PassiveSkill.Dict.TryGetValue(_fang.PskillId, out _skill);
				_jewelObj.transform.FindChild("Label(02_Dscrpt)").gameObject.GetComponent<UILabel>().text = _skill.JewelDesc;

				UISprite _icon = _jewelObj.transform.FindChild("Sprite(Icon)").gameObject.GetComponent<UISprite>();
				string fang_icon_name = "fang_icon_" + _fang.Id;
				UIAtlas atlas = FangIconManager.Instance.GetAtlas(fang_icon_name);
				if (atlas != null)
				{
					_icon.atlas = atlas;
					_icon.spriteName = fang_icon_name;
				}
				_icon.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(_fang.Property, _fang.Rarity);

				// The Change button appears only in mode 0; in other modes the warning label is
				// shown instead.
				_jewelObj.transform.FindChild("Button(Change)").gameObject.SetActive((viewMode == 0));
				_jewelObj.SetActive(true);

				idxJewel++;
			}

			// The panel grows 100 units per soul: two souls give height 320 and y 420.
			int _line = fang.CustomSouls.Count();
			widgetJewel.transform.FindChild("Sprite(JewelInfo)").localPosition = new Vector3(0f, 120 + _line * 100 + 100, 0f);
			widgetJewel.transform.FindChild("Sprite(JewelInfo)").gameObject.GetComponent<UISprite>().height = 120 + _line * 100;
			widgetJewel.transform.FindChild("Sprite(JewelInfo)/Label(Warning)").gameObject.SetActive(viewMode != 0);

			widgetJewel.GetComponent<GeneralDialogManager>().OnOpen();
		}
	}

	// DS1-957 20180220 宝石変更ボタン
	public void OnJewelChangeButton()
	{
		// Needs at least one of the JewelChangeItemId stack item; otherwise a warning dialog
		// offers the shop.
		UserData userData = UserData.Instance;
		var stackItem = userData.FindStackItemById(JewelChangeItemId);
		if (stackItem.Num > 0)
		{
			// The plate number is the single character before the closing parenthesis of the
			// parent name: "Sprite(PlateJewel2)" gives 2, matching the names OnJewelInfoButton
			// gives its plates.
			string nameObj = UIButton.current.gameObject.transform.parent.gameObject.name;
			_monsterManager.ChangeJewelNo = int.Parse(nameObj.Substring(nameObj.Length - 2, 1));

			// スキル宝石変更IDを送信したいので、モード変更してから
			viewMode = 7;
			// viewMode is already 7 at this point, so CloseWindow takes the mode-7 branch after
			// the manager switches to jewel-change mode.
			_monsterManager.SetMergeFeedChangeJewelMode();
			
			CloseWindow();
		}
		else
		{
			// Choice 1 closes this window and opens the shop; choice 0 only dismisses the dialog.
			ResourceCache.CreateAsComponent<GenericDialog>("Home/DialogWarningNoChangeJeweltem").Subscribe(dialog =>
				{
					dialog.Open().Subscribe(n =>
						{
							switch (n)
							{
								case 0:
									break;
								case 1:
									CloseWindow();
									HomeManager.Instance.OpenShop();
									break;
							}
						});
				});
		}
	}

	public void OnDollDispButton()
	{
		// Acts only in the "02_Home" scene, opening the configured portal URL with "/help/"
		// appended.
		if (DfangUtil.GetSceneName() == "02_Home")
		{
			HomeManager.instance.OpenWebView(Configure.Get("Url.WebPortal", null) + "/help/", StringManager.T("System:PORTAL_MANEMANE_TARGET"), null);
		}
	}

	// DS1-957 20180220 図鑑ボタン
	public void OnCatalogButton()
	{
		// Clones one plate per catalog fang at y = 60 − 100·i, so the third plate sits at −140.
		// Each Change button shows only if the config flag (default true) is on and the user owns
		// a fang with the same CardId.
		if (widgetCatalog != null)
		{
			List<MonsterFang> _index = MonsterFang.GetFangLimitCatalog(this.fang);
			if (_index.Count() > 0)
			{
				var _i = 0;
				GameObject _default = widgetCatalog.transform.FindChild("Sprite(CatalogInfo)/CatalogView/Scroll View/ScrollPanel/Sprite(PlateFang)Base").gameObject;
				foreach (MonsterFang cfang in _index)
				{
					GameObject _plate = Instantiate(_default) as GameObject;
					_plate.transform.parent = _default.transform.parent;
					_plate.transform.localScale = Vector3.one;
					_plate.transform.localPosition = new Vector3(0f, 60 + -100 * _i, 0f);
					_plate.name = "Sprite(Fang" + cfang.Id + ")";

					_plate.transform.FindChild("Label(01_Name)").gameObject.GetComponent<UILabel>().text = cfang.Name;
					_plate.transform.FindChild("Label(02_Dscrpt)").gameObject.GetComponent<UILabel>().text = StringManager.T("System:FANG_HP_ATTACK_DEFENSE", cfang.Hp, cfang.Attack, cfang.Defense);

					UISprite _icon = _plate.transform.FindChild("Sprite(Icon)").gameObject.GetComponent<UISprite>();
					string fang_icon_name = "fang_icon_" + cfang.CardId;
					UIAtlas atlas = FangIconManager.Instance.GetAtlas(fang_icon_name);
					if (atlas != null)
					{
						_icon.atlas = atlas;
						_icon.spriteName = fang_icon_name;
					}
					_icon.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(cfang.Property, cfang.Rarity);

					if (Configure.GetBool("Home.Catalog.LimitBreakButton", true))
					{
						if (UserData.Instance.Fangs.Any(f => f.CardId == cfang.CardId))
						{
							_plate.transform.FindChild("Button(Change)").gameObject.SetActive(true);

						}
						else
						{
							_plate.transform.FindChild("Button(Change)").gameObject.SetActive(false);
						}
					}
					else
					{
						_plate.transform.FindChild("Button(Change)").gameObject.SetActive(false);
					}

					_plate.SetActive(true);
					itemsCatalog.Add(_plate);

					_i++;
				}
				// The scroll view is reset after all plates are added so the list starts at the
				// top.
				widgetCatalog.transform.FindChild("Sprite(CatalogInfo)/CatalogView/Scroll View").gameObject.GetComponent<UIScrollView>().ResetPosition();

				widgetCatalog.GetComponent<GeneralDialogManager>().OnOpen();
			}
		}
	}

	// DS1-957 20180220 究極化ボタン
	public void OnLimitBreakButton()
	{
		// Closes with the current mode's routing first, then puts the manager into limit-break
		// merge mode.
		CloseWindow();
		_monsterManager.SetMergeBaseModeLimitBreak();
	}

	// スキル宝石IDを包含するアイコンスプライトを用いる
	public void SetJewelIcon()
	{
		// Rebuilds the row of jewel icons for the current fang; Open calls it for limit-broken
		// fangs.
		if (this.widgetJewelIcons == null)
		{
			return;
		}

		GameObject _iconBack = widgetJewelIcons.transform.FindChild("Sprite(Back)").gameObject;
		GameObject _defJewelIcon = _iconBack.transform.FindChild("JewelIconBase").gameObject;

		// Also hides the jewel-info plates, one for each soul the current fang has.
		for (int i = 0; i < fang.CustomSouls.Count(); i++)
		{
			Transform _jewel = widgetJewel.transform.FindChild("Sprite(JewelInfo)/Sprite(PlateJewel" + i + ")");
			if (_jewel != null)
			{
				_jewel.gameObject.SetActive(false);
			}
		}

		// Old icons are destroyed so a second call does not leave duplicates.
		if (itemsJewelIcon.Count > 0)
		{
			foreach (var item in itemsJewelIcon) Destroy(item);
			itemsJewelIcon.Clear();
		}

		// アイコン追加
		for (int idx = 0; idx < fang.CustomSouls.Count(); idx++)
		{
			GameObject _jewelIcon = Instantiate(_defJewelIcon) as GameObject;
			_jewelIcon.transform.parent = _iconBack.transform;
			// Icons go right to left in 24-unit steps starting at x −3.
			_jewelIcon.transform.localPosition = new Vector3(-3 - 24 * idx, 0f, 1f);
			_jewelIcon.transform.localScale = Vector3.one;

			Master.PassiveSkill _skill = fang.CustomSouls[idx];

			// The skill Id is padded to four digits, so Id 12 gives "icon_jewel_0012", used as
			// atlas key and sprite name.
			string _jewelIconName = string.Format("icon_jewel_{0:0000}", _skill.Id);
			UISprite _icon = _jewelIcon.GetComponent<UISprite>();
			_icon.atlas = FangIconManager.Instance.GetAtlas(_jewelIconName);
			_icon.spriteName = _jewelIconName;
			_jewelIcon.SetActive(true);
			
			itemsJewelIcon.Add(_jewelIcon);
		}
		// The backing sprite fits the row: three souls give 30 + 24·2 = 78.
		_iconBack.GetComponent<UISprite>().width = 30 + 24 * (fang.CustomSouls.Count() - 1);
	}

	/// <summary>
	/// Shows the weapon and shield abilities for this fang, each description formatted with its
	/// level-1 value.
	/// </summary>
	public void OnAbility()
	{
		if (dialogAbility != null)
		{
			SoundManager.PlaySE("button_on");

			Armament.AppendAbilityInfo _weapon = Armament.GetAppendAbilityInfoByFang(fang, ArmKind.Weapon);
			Armament.AppendAbilityInfo _shield = Armament.GetAppendAbilityInfoByFang(fang, ArmKind.Shield);
			AbilityNameLabel.text = _weapon.Ability.Name;
			AbilityDescLabel.text = string.Format(_weapon.Ability.Desc, _weapon.Ability.NumOfLevel(1));

			Ability2NameLabel.text = _shield.Ability.Name;
			Ability2DescLabel.text = string.Format(_shield.Ability.Desc, _shield.Ability.NumOfLevel(1));
			
			dialogAbility.GetComponent<GeneralDialogManager>().OnOpen();
		}
	}

	// skill scope
	public class ScopeMap : IScopePathFinder {
		/// <summary>
		/// Scope map for the preview where every cell of the Width×Height rectangle is open floor
		/// and nothing is an aisle.
		/// </summary>
		public ScopeMap(int width, int height)
		{
			Width = width;
			Height = height;
			PathFinder = new PathFinder();
		}

		public int Width { get; private set; }
		public int Height { get; private set; }
		public PathFinder PathFinder { get; private set; }

		/// <summary>
		/// For the 9x9 preview, valid coordinates are 0 to 8 on each axis.
		/// </summary>
		public bool Available(PathFinder.P p)
		{
			return p.x >= 0 && p.x < Width && p.y >= 0 && p.y < Height;
		}
		public PathFinder.Stepable StepThrowableNow()
		{
			// Steps cost 1 inside the map and 9999 outside it; throwing and flying use the same
			// costs.
			return (_1, p) => Available(p) ? 1 : 9999;
		}
		public PathFinder.Stepable StepThrowable()
		{
			return StepThrowableNow();
		}
		public PathFinder.Stepable StepFlyable()
		{
			return StepThrowableNow();
		}

		/// <summary>
		/// No cell is treated as an aisle; flyable, anywhere and room checks all reduce to the
		/// bounds test.
		/// </summary>
		public bool FloorIsAisle(PathFinder.P p)
		{
			return false;
		}
		public bool FloorIsFlyable(PathFinder.P p)
		{
			return Available(p);
		}
		public bool FloorIsAnywhere(PathFinder.P p)
		{
			return Available(p);
		}
		public bool FloorIsRoom(PathFinder.P p)
		{
			return Available(p);
		}

		public PathFinder GetPathFinder()
		{
			return PathFinder;
		}
	}
}
