/*
 * Shows a detail window for one MonsterFang. Open fills labels, icons, rarity sprites, skill
 * texts, a 9×9 skill-scope preview and PVP attribute buttons from the fang. Unless the mode is 2,
 * it also loads a monster model asynchronously into FangContainer and picks an aura effect by
 * rarity, limit-break count and property. While the model is shown, Update turns it to a random
 * one of eight directions at fixed intervals when auto-direction is on, and OnEnemyAttack plays
 * random attack, hit or special animations. CloseWindow undoes what Open built, sends a changed
 * protect flag or an opened flag to the web API, and returns control according to viewMode, which
 * Open stores and most other methods read. isLoading and isOpening block reentry, and the nested
 * ScopeMap gives the skill scope calculation a bounded, open grid.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Master;
using RogueLib;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using RenriRia.CS;
using UniRx;
using SLua;


/// <summary>
/// Exposed to Lua through SLua; Open and CloseWindow also call named ScriptMachine hooks, passing
/// this instance.
/// </summary>
[CustomLuaClass]
public class FangDetailManager : MonoBehaviour
{
	// Open's modes: PREVIEW opens without the button sound or auto-rotation (the caller plays its
	// own sound); REWARD, for a fang just obtained, adds the white fade-in.
	public enum dispMode { PREVIEW = 1, REWARD = 4 }

	public UILabel labelName;

	public UILabel labelHP;
	public UILabel labelAttack;
	public UILabel labelDefense;
	/// <summary>
	/// The three bonus labels are filled only when the bonus is positive, as "(+n)", and are
	/// emptied otherwise.
	/// </summary>
	public UILabel labelPlusHP;
	public UILabel labelPlusAttack;
	public UILabel labelPlusDefense;
	public UILabel labelLevel;
	public UILabel labelCost;
	public UILabel labelExp;
	/// <summary>
	/// Shows the experience still needed, ExpNextLevel minus Exp; it is empty at max level.
	/// </summary>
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

	/// <summary>
	/// Full (1) at max level, otherwise ExpRate.
	/// </summary>
	public UIProgressBar barExpNext;
	/// <summary>
	/// Hidden by alpha 0 unless the fang has a skill below its max level.
	/// </summary>
	public UIProgressBar barSkillExp;
	/// <summary>
	/// Indexed by viewMode: Open activates only the element whose index equals the mode, so with
	/// four entries modes 4 and above show no background.
	/// </summary>
	public UISprite[] bgObject = new UISprite[4];
	/// <summary>
	/// Atlas scale applied to the loaded monster model.
	/// </summary>
	private const float monster_scale = 1.76f;

	/// <summary>
	/// Reassigned by Open to one of effectAuraObjects, then tinted and activated.
	/// </summary>
	public ParticleSystem effectAura;
	/// <summary>
	/// Entries 0–2 are chosen by (Rarity-1)/2; an optional fourth entry takes over from limit-break
	/// count 5.
	/// </summary>
	public ParticleSystem[] effectAuraObjects = new ParticleSystem[3];

	public UISprite[] customSoulSprite;

	public UILabel labelBrave;
	/// <summary>
	/// Panel shown or hidden by ShowLimitBreakDollCount.
	/// </summary>
	public GameObject LimitBreakDollCount;

	// PVP
	public GameObject plateDuel;
	public UILabel labelDSkill;
	public UILabel labelDSkillTurn;
	public UILabel labelDSkillDscrpt;
	public UILabel labelDSkillDscrpt2;
	public UILabel labelDSoul;
	public UILabel labelDSoulDscrpt;
	public UILabel labelDSoulDscrpt2;
	/// <summary>
	/// Whether the duel plate replaces the fang skill header. Open sets it when is_pvp is true and
	/// clears it in modes 1 and 4; OnPVPInfo flips it. No other path clears it, so it carries over
	/// between openings.
	/// </summary>
	bool is_pvp_info = false;
	public GameObject spriteArrow;

	public UIButton buttonPVP;
	public GameObject dialogAttribute;
	public GameObject fangSkillHeader;

	public UILabel labelMVP;

	public GameObject dialogAbility;
	public UILabel AbilityNameLabel;
	public UILabel AbilityDescLabel;
	public UILabel Ability2NameLabel;
	public UILabel Ability2DescLabel;

	public GameObject FangContainer;
	public GameObject skillDetailPopUp;
	public Animation FanDetailAnimation;
	public UISprite spriteIcon;
	/// <summary>
	/// Protected value captured at Open; CloseWindow sends a request only if the current value
	/// differs.
	/// </summary>
	private bool is_protect_init = false;
	public UISprite spriteButtonProtect;
	/// <summary>
	/// Model loaded by Open's callback; CloseWindow destroys it and sets this to null.
	/// </summary>
	private GameObject enemyObject = null;
	public GameObject generalWindow;
	public FangMenuManager _monsterManager;
	private long unique_id = 0;
	public MonsterFang fang = null;

	// rarity
	[Header("Rarity Icons")]
	public UISprite spriteGachaRarity;
	public UISprite GachaRarity;
	/// <summary>
	/// Rarity 1–6 to sprite names; Open uses TryGetValue, so another rarity leaves GachaRarity
	/// untouched.
	/// </summary>
	private Dictionary<int, string> RaritySpriteNameDict = new Dictionary<int, string> {
		{ 1, "Normal_ico" },
		{ 2, "Normal+_ico" },
		{ 3, "Rare_ico" },
		{ 4, "Rare+_ico" },
		{ 5, "SR_ico" },
		{ 6, "SR+_ico" }
	};
	/// <summary>
	/// Open reads this with the indexer, so a rarity missing here makes that lookup throw; a "_jp"
	/// suffix is appended when the language is Japanese.
	/// </summary>
	public static Dictionary<int, string> EmblemSpriteDict = new Dictionary<int, string> {
		{ 1, "text_rarelity_normal" },
		{ 2, "text_rarelity_normal+" },
		{ 3, "text_rarelity_rare" },
		{ 4, "text_rarelity_rare+" },
		{ 5, "text_rarelity_superrare" },
		{ 6, "text_rarelity_superrare+" }
	};

	[Space]
	public bool is_burst = false;
	public GameObject labelLoading;
	/// <summary>
	/// Mode passed to Open; it chooses the background, the close behaviour, and whether the
	/// protect, doll and jewel-change buttons show. OnJewelChangeButton sets it to 7 just before
	/// closing.
	/// </summary>
	private int viewMode;
	/// <summary>
	/// True from the start of the model load until its callback runs; Open, CloseWindow and
	/// OnEnemyAttack return early meanwhile.
	/// </summary>
	private bool isLoading = false;
	public GameObject ParenetContainer;
	public bool IsOpening { get { return isOpening; } }
	/// <summary>
	/// True only during Open's synchronous body, so a nested Open or OnEnemyAttack is ignored.
	/// </summary>
	private bool isOpening = false;
	public bool IsShow { get { return isShow; } }
	private bool isShow = false;
	public Animation PlayerDetailAnimation;

	/// <summary>
	/// Auto-direction flag: the load callback sets it (false for modes 1 and 4), SetAutoDir flips
	/// it, and Update reads it.
	/// </summary>
	private bool is_active_animation = false;
	/// <summary>
	/// Seconds between the random turns done in Update.
	/// </summary>
	private float animeDurationTime = 3.0f;
	private float animeStartTime = 0.0f;
	public SkillScopeGridManager scopeGrid;
	public UISprite spriteButtonAutoDir;
	/// <summary>
	/// Sound for a successful special in OnEnemyAttack: monsterSkillAttack for any active skill,
	/// replaced by the parameter's skill_sound, and empty when there is no skill.
	/// </summary>
	private string skill_se_name = string.Empty;

	public GameObject buttonAttrBase;
	/// <summary>
	/// Clones of buttonAttrBase, one per PVP attribute, made by Open and destroyed by CloseWindow.
	/// </summary>
	private List<GameObject> buttonAttr = new List<GameObject>();

	public GameObject widgetJewel;
	public GameObject buttonDoll;
	public GameObject widgetCatalog;
	/// <summary>
	/// Catalog plate clones from OnCatalogButton; CloseWindow destroys them.
	/// </summary>
	private List<GameObject> itemsCatalog = new List<GameObject>();
	public UILabel labelSpecies;
	/// <summary>
	/// Indexed by the integer value of fang.Species when the language is Japanese; index 0 is
	/// empty.
	/// </summary>
	public string[] strSpeciesJP = { string.Empty, "魔族", "神族", "竜族", "精霊族", "亜人族" };

	public GameObject widgetJewelIcons;
	/// <summary>
	/// Icon clones from SetJewelIcon, destroyed there on rebuild and in CloseWindow.
	/// </summary>
	private List<GameObject> itemsJewelIcon = new List<GameObject>();
	/// <summary>
	/// Invoked by CloseWindow after its own teardown; each Open overwrites it, with null when no
	/// action is given.
	/// </summary>
	private System.Action closeAction;
	/// <summary>
	/// Stack item id that OnJewelChangeButton requires the user to hold.
	/// </summary>
	private const int JewelChangeItemId = 1012;

	/// <summary>
	/// This check runs every frame. Once animeDurationTime has passed since animeStartTime, with a
	/// model present, mode not 2 and auto-direction on, the model turns to a random direction, the
	/// button arrow follows and the timer restarts. Example: with 3 s and a start at 10.0, the
	/// first turn comes on the first frame after 13.0.
	/// </summary>
	void Update()
	{
		// Toggle AutoDirection
		if (enemyObject != null
			&& viewMode != 2
			&& is_active_animation == true
			&& (animeStartTime + animeDurationTime) < Time.time)
		{
			// The int overload excludes the upper bound, so 0–7 indexes the eight directions.
			int rand = Random.Range(0, 8);
			DIRECTION dir = DirectionHelper.dir8[rand];
			enemyObject.GetComponent<EnemyManager>().SetDirection(dir);
			update_autodir_button(dir);
			animeStartTime = Time.time;
		}
	}

	/// <summary>
	/// Fills the window for _fang. mode selects the background and CloseWindow's branch. The guards
	/// come first, then the protect state and labels, then an async model load whose callback
	/// clears isLoading, then the aura, skills, PVP data, rarity, background, extras and the Lua
	/// hooks. A second Open before the model arrives does nothing.
	/// </summary>
	public void Open(MonsterFang _fang, int mode = 0, bool is_pvp = false, System.Action onCloseAction = null)
	{
		if (isLoading == true) { return; }
		if (isOpening == true) { return; }

		if (ParenetContainer != null)
		{
			ParenetContainer.SetActive(true);
		}

		isOpening = true;
		isShow = true;

		// This hook runs before any field is filled, so it still sees the previous fang.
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
		// Snapshot compared by CloseWindow to decide whether to sync the protect flag.
		is_protect_init = fang.Protected;
		update_protect_button();
		unique_id = fang.Id;

		// SEの設定
		skill_se_name = string.Empty;

		if (is_pvp == true)
		{
			is_pvp_info = true;
		}

		if (onCloseAction != null)
		{
			closeAction = onCloseAction;
		}
		else
		{
			closeAction = null;
		}

		if (_monsterManager != null)
		{
			_monsterManager.SetDetailUID(unique_id);
		}

		labelName.text = fang.Name;
		// At or above max level only the max shows, in yellow markup, and the bar is full;
		// otherwise it shows "Level/MaxLevel", e.g. 12/40, with ExpRate on the bar.
		if (fang.Level >= fang.MaxLevel)
		{
			labelLevel.text = "[FFE600]" + fang.MaxLevel + "[FFFFFF]";
			barExpNext.value = 1f;
		}
		else
		{
			labelLevel.text = "" + fang.Level + "/" + fang.MaxLevel;
			barExpNext.value = fang.ExpRate;
		}

		// The limit-break badge is visible only for a count above 0, and its child label gets the
		// count; the jewel strip is refreshed only in that case.
		labelLevel.transform.FindChild("Sprite(ToppaIcon)").gameObject.SetActive(fang.LimitBreakCount > 0);
		if (fang.LimitBreakCount > 0)
		{
			labelLevel.transform.FindChild("Sprite(ToppaIcon)/Label").gameObject.GetComponent<UILabel>().text = "" + fang.LimitBreakCount;
			// The result shifts the jewel strip: x 0 when the doll panel shows, x 64 when it does
			// not.
			bool IsShowLimitBreakDollCount = ShowLimitBreakDollCount(viewMode, fang.LimitBreakDollCount);
			if (widgetJewelIcons != null)
			{
				SetJewelIcon();
				// The strip is activated only if SetJewelIcon made at least one clone; Unity names
				// clones after the base with "(Clone)" appended.
				if (widgetJewelIcons.transform.FindChild("Sprite(Back)/JewelIconBase(Clone)") != null)
				{
					widgetJewelIcons.SetActive(true);
				}
				if (IsShowLimitBreakDollCount)
				{
					widgetJewelIcons.transform.FindChild("Sprite(Back)").localPosition = new Vector2(0, 0);
				}
				else
				{
					widgetJewelIcons.transform.FindChild("Sprite(Back)").localPosition = new Vector2(64, 0);
				}
			}
		}
		labelCost.text = "" + fang.Cost;
		labelExp.text = "" + fang.Exp;
		if (fang.Level < fang.MaxLevel)
		{
			// Remaining experience, e.g. ExpNextLevel 500 and Exp 320 show 180.
			labelExpNext.text = "" + (fang.ExpNextLevel - fang.Exp);
		}
		else
		{
			labelExpNext.text = "";
		}

		labelHP.text = "" + fang.Hp;
		labelAttack.text = "" + fang.Attack;
		labelDefense.text = "" + fang.Defense;

		labelPlusHP.text = (fang.PlusHp > 0 ? "(+" + fang.PlusHp + ")" : "");
		labelPlusAttack.text = (fang.PlusAttack > 0 ? "(+" + fang.PlusAttack + ")" : "");
		labelPlusDefense.text = (fang.PlusDefense > 0 ? "(+" + fang.PlusDefense + ")" : "");

		if (labelBrave != null)
		{
			labelBrave.text = "" + fang.BraveGuage;
		}

		// Turns literal backslash-n sequences from the data into line breaks, as is done for all
		// descriptions below.
		labelSerif.text = fang.Serif.Replace("\\n", "\n");
		if (labelSpecialText != null)
		{
			// Without special text its plate hides and the serif's background sprite is enabled;
			// with it, the text shows and that background is disabled.
			if (string.IsNullOrEmpty(fang.SpecialText) == true)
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

		// The icon sprite is named after CardId; if no atlas holds it, the sprite keeps its
		// previous atlas and name.
		var icon_sprite_name = "fang_icon_" + fang.CardId;
		var icon_atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(icon_sprite_name);
		if (icon_atlas != null) {
			spriteIcon.atlas = icon_atlas;
			spriteIcon.spriteName = icon_sprite_name;
		}
		spriteIcon.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName(fang.Property, fang.Rarity);

		// Mode 2 leaves the model, aura and backgrounds as they are.
		if (mode != 2)
		{
			isLoading = true;
			// Children are destroyed back to front so the indices stay valid during the loop.
			for (int i = FangContainer.transform.childCount - 1; i >= 0; i--)
			{
				Transform child = FangContainer.transform.GetChild(i);
				GameObject.Destroy(child.gameObject);
			}
			// A null model still hides the loading label and clears isLoading, but enemyObject
			// keeps its previous value.
			EnemyManager.LoadAsync(fang.EnemyNo, delegate(GameObject eo) {
				if (eo != null)
				{
					enemyObject = eo;
					// The same point is used for the world position, the local position and both
					// tween ends, so the tween leaves the model at (0, 80, 0) in the container.
					var container_pos = new Vector3(0f, 80f, 0f);
					enemyObject.transform.parent = FangContainer.transform;
					enemyObject.transform.position = container_pos;
					enemyObject.transform.localPosition = container_pos;
					TweenPosition tpos = enemyObject.GetComponent<TweenPosition>();
					tpos.from = container_pos;
					tpos.to = container_pos;
					EnemyManager em = enemyObject.GetComponent<EnemyManager>();
					em.ApplyAtlasScale(monster_scale);
					em.SetHomeMode();
					em.SetPriority(75);
					em.SetDirection(RogueLib.DIRECTION.SOUTHWEST);
					// Restarts the auto-direction timer from the moment the model appears.
					animeStartTime = Time.time;
				}
				if (labelLoading != null)
				{
					labelLoading.gameObject.SetActive(false);
				}
				// Modes 1 and 4 start with auto-direction off and the button hidden; the other
				// modes start with it on and show ButtonPlate.
				is_active_animation = (mode == 1 || mode == 4) ? false : true;
				if (spriteButtonAutoDir != null)
				{
					spriteButtonAutoDir.transform.parent.gameObject.SetActive(is_active_animation);
					if (is_active_animation == true)
					{
						update_autodir_button();
						generalWindow.transform.FindChild("ButtonPlate").gameObject.SetActive(true);
					}
					else
					{
						generalWindow.transform.FindChild("ButtonPlate").gameObject.SetActive(false);
					}
				}
				isLoading = false;
			});

			effectAuraObjects[0].gameObject.SetActive(false);
			effectAuraObjects[1].gameObject.SetActive(false);
			effectAuraObjects[2].gameObject.SetActive(false);

			// Two rarities share an aura: 1–2 give 0, 3–4 give 1, 5–6 give 2. An index out of
			// range leaves effectAura as it was.
			int aura_index = (fang.Rarity - 1) / 2;
			if (aura_index < effectAuraObjects.Length)
			{
				effectAura = effectAuraObjects[aura_index];
			}

			// When a fourth aura exists, it replaces the rarity aura from limit-break count 5.
			if (effectAuraObjects.Length >= 4 && effectAuraObjects[3] != null)
			{
				effectAuraObjects[3].gameObject.SetActive(false);
				if (fang.LimitBreakCount >= 5)
				{
					effectAura = effectAuraObjects[3];
				}
			}

			// Tints the aura by property at half alpha; an unlisted property keeps the current
			// start color.
			switch (fang.Property)
			{
				case "FIRE":
					effectAura.startColor = new UnityEngine.Color(200 / 255f, 60 / 255f, 0 / 255f, 128 / 255f);
					break;
				case "WATER":
					effectAura.startColor = new UnityEngine.Color(0 / 255f, 100 / 255f, 255 / 255f, 128 / 255f);
					break;
				case "TREE":
					effectAura.startColor = new UnityEngine.Color(40 / 255f, 150 / 255f, 0 / 255f, 128 / 255f);
					break;
				case "NONE":
					effectAura.startColor = new UnityEngine.Color(128 / 255f, 128 / 255f, 128 / 255f, 128 / 255f);
					break;
				case "LIGHT":
					effectAura.startColor = new UnityEngine.Color(100 / 255f, 100 / 255f, 0 / 255f, 128 / 255f);
					break;
				case "DARK":
					effectAura.startColor = new UnityEngine.Color(60 / 255f, 0 / 255f, 230 / 255f, 128 / 255f);
					break;
			}
			effectAura.gameObject.SetActive(true);

			// カラーリング
			var MagicCircle = effectAura.gameObject.transform.FindChild("Container(MagicCircle)");
			// The rings get the same RGB at full alpha; for an unlisted property paintColor stays
			// default(Color), all components zero.
			if (MagicCircle != null)
			{
				var paintColor = new Color();
				switch (fang.Property)
				{
					case "FIRE":
						paintColor = new UnityEngine.Color(200 / 255f, 60 / 255f, 0 / 255f, 255 / 255f);
						break;
					case "WATER":
						paintColor = new UnityEngine.Color(0 / 255f, 100 / 255f, 255 / 255f, 255 / 255f);
						break;
					case "TREE":
						paintColor = new UnityEngine.Color(40 / 255f, 150 / 255f, 0 / 255f, 255 / 255f);
						break;
					case "NONE":
						paintColor = new UnityEngine.Color(128 / 255f, 128 / 255f, 128 / 255f, 255 / 255f);
						break;
					case "LIGHT":
						paintColor = new UnityEngine.Color(100 / 255f, 100 / 255f, 0 / 255f, 255 / 255f);
						break;
					case "DARK":
						paintColor = new UnityEngine.Color(60 / 255f, 0 / 255f, 230 / 255f, 255 / 255f);
						break;
				}
				MagicCircle.FindChild("MagicRing(Inner)").gameObject.GetComponent<UISprite>().color = paintColor;
				MagicCircle.FindChild("MagicRing(Outer)").gameObject.GetComponent<UISprite>().color = paintColor;
			}
		}

		// fang skill
		ActionSkill skill = fang.Skill;
		// Hidden by default; shown below only for a skill below its max level.
		barSkillExp.alpha = 0;
		if (skill != null)
		{
			string skillParameter = string.Empty;

			// SE設定
			skill_se_name = "monsterSkillAttack";
			labelFangSkill.text = skill.Name;
			// At max skill level a localized text replaces the number.
			if (fang.SkillLevel >= skill.LevelMax)
			{
				labelFangSkillLevel.text = StringManager.T("System:SKILL_LEVEL_MAX");
			}
			else
			{
				barSkillExp.alpha = 1;
				labelFangSkillLevel.text = "" + fang.SkillLevel;
			}
			labelFangSkillTurn.text = "" + fang.Skill.GetTurn(fang.SkillLevel);
			if (is_burst)
			{
				labelFangSkillDscrpt.text = skill.BurstDesc.Replace("\\n", "\n");
				labelFangSkillDscrpt2.text = "[431C00]" + skill.BurstDesc2.Replace("\\n", "\n");
				skillParameter = skill.BurstParam;
			}
			else
			{
				labelFangSkillDscrpt.text = skill.Desc.Replace("\\n", "\n");
				labelFangSkillDscrpt2.text = "[431C00]" + skill.Desc2.Replace("\\n", "\n");
				skillParameter = skill.Param;
			}
			// Multiplying by 1f forces float division, e.g. SkillExp 3 over GetExpMax 4 gives
			// 0.75.
			barSkillExp.value = (1f * fang.SkillExp / fang.Skill.GetExpMax(fang.SkillLevel));
			if (scopeGrid != null)
			{
				// The chosen parameter, normal or burst, is parsed as JSON; scope_image, when
				// present, takes precedence over computing a grid.
				JObject paramObject = JsonConvert.DeserializeObject<JObject>(skillParameter);

				if (paramObject["scope_image"] != null)
				{
					string scopeImageStr = (string)paramObject["scope_image"];
					scopeGrid.SetSkillScopeImage(scopeImageStr);
				}
				else
				{

					string element = "NONE";

					// With the configured flag on, the fang resolves the element itself; otherwise
					// it comes from the parameter's element key, defaulting to NONE.
					if (Configure.GetBool("DF-5034", false))
					{
						element = fang.GetSkillElement(paramObject);
					}
					else
					{
						if (paramObject["element"] != null)
						{
							element = (string)paramObject["element"];
						}
					}

					// Runs the scope on a 9×9 open board with the user at the centre (4,4) facing
					// north. It keeps points on the board and turns them into centre offsets with
					// y flipped so up is positive: path point (5,3) becomes (1,1).
					var scopeMap = new ScopeMap(9, 9);
					var scope = new RogueLib.SpecialScope(scopeMap, JToken.Parse(skillParameter), SpecialScope.TargetType.BOTH);
					scope.FindTargets(new POINT(4, 4), DIRECTION.NORTH);

					var tips = scope.Path.Where(p => scopeMap.Available((PathFinder.P)p)).Select(p => new POINT(p.x - 4, -p.y + 4)).ToList();

					scopeGrid.SetSkillScopeGrid(tips, element);
				}

				// A skill_sound in the parameter overrides the default special sound.
				if (paramObject["skill_sound"] != null)
				{
					// SE設定
					skill_se_name = (string)paramObject["skill_sound"];
				}
			}
		}
		else
		{
			// Without an active skill, every skill label and the scope grid are cleared, and no
			// special sound is set.
			labelFangSkill.text = string.Empty;
			labelFangSkillDscrpt.text = string.Empty;
			labelFangSkillDscrpt2.text = string.Empty;
			labelFangSkillLevel.text = string.Empty;
			labelFangSkillTurn.text = string.Empty;
			if (scopeGrid != null)
			{
				scopeGrid.ClearSkillScopeGrid();
			}
			// SEクリア
			skill_se_name = string.Empty;
		}

		// monster skill
		PassiveSkill mskill = fang.PSkill;
		if (mskill != null)
		{
			labelMonsSkill.text = mskill.Name;
			if (is_burst)
			{
				labelMonsSkillDscrpt.text = mskill.BurstDesc.Replace("\\n", "\n");
				labelMonsSkillDscrpt2.text = "[431C00]" + mskill.BurstDesc2.Replace("\\n", "\n");
			}
			else
			{
				labelMonsSkillDscrpt.text = mskill.Desc.Replace("\\n", "\n");
				labelMonsSkillDscrpt2.text = "[431C00]" + mskill.Desc2.Replace("\\n", "\n");
			}
		}
		else
		{
			labelMonsSkill.text = string.Empty;
			labelMonsSkillDscrpt.text = string.Empty;
			labelMonsSkillDscrpt2.text = string.Empty;
		}

		// PVPSKILL
		PvpSkill dskill = fang.PvpSkill;
		// Filled only when the layout has these labels; labelDSkillDscrpt2 and labelDSkillTurn are
		// then expected too.
		if (labelDSkill != null && labelDSkillDscrpt != null)
		{
			if (dskill != null)
			{
				labelDSkill.text = dskill.Name;
				labelDSkillDscrpt.text = dskill.Desc.Replace("\\n", "\n");
				labelDSkillDscrpt2.text = "[431C00]" + dskill.Desc2.Replace("\\n", "\n");
				labelDSkillTurn.text = "" + dskill.ChargeTurn;
			}
			else
			{
				labelDSkill.text = string.Empty;
				labelDSkillDscrpt.text = string.Empty;
				labelDSkillDscrpt2.text = string.Empty;
				labelDSkillTurn.text = string.Empty;
			}
		}

		// PvpSoul
		PvpSoul dsoul = fang.PvpSouls[0];
		if (labelDSoul != null && labelDSoulDscrpt != null)
		{
			if (dsoul != null)
			{
				labelDSoul.text = dsoul.Name;
				labelDSoulDscrpt.text = dsoul.Desc.Replace("\\n", "\n");
				labelDSoulDscrpt2.text = "[431C00]" + dsoul.Desc.Replace("\\n", "\n");
			}
			else
			{
				labelDSoul.text = string.Empty;
				labelDSoulDscrpt.text = string.Empty;
				labelDSoulDscrpt2.text = string.Empty;
			}
		}

		// PvpAttribute
		var dattrs = fang.PvpAttributes;
		int attrIns = 0;

		// Makes one icon per PVP attribute, 48 units apart from x −110, so the third sits at −14.
		// Each clone is named with the attribute Id, which OnPVPAttributeInfo matches against the
		// pressed button.
		if (buttonAttrBase != null)
		{
			foreach (var dattr in dattrs)
			{
				var AttrIconInst = GameObject.Instantiate(buttonAttrBase) as GameObject;
				AttrIconInst.transform.parent = buttonAttrBase.transform.parent;
				AttrIconInst.transform.localPosition = new Vector3(-110.0f + 48 * attrIns, 0, 0);
				AttrIconInst.transform.localScale = Vector3.one;
				AttrIconInst.name = dattr.Id;
				AttrIconInst.SetActive(true);
				// Image names carry a .png extension; the sprite and atlas lookups use the bare
				// name.
				var sprite_name = dattr.Image.Replace(".png", string.Empty);
				UISprite AttrSprite = AttrIconInst.GetComponent<UISprite>();
				AttrSprite.atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(sprite_name);
				AttrSprite.spriteName = sprite_name;
				buttonAttr.Add(AttrIconInst);
				attrIns++;
			}
		}

		if (labelLuck != null)
		{
			labelLuck.text = "" + fang.Luck;
		}

		if (spriteGachaRarity != null)
		{
			string koeffix = I2.Loc.LocalizationManager.CurrentLanguage == "Japanese" ? "_jp" : string.Empty;
			spriteGachaRarity.spriteName = EmblemSpriteDict[fang.Rarity] + koeffix;
		}

		if (GachaRarity != null)
		{
			string spriteName = string.Empty;
			if (RaritySpriteNameDict.TryGetValue(fang.Rarity, out spriteName))
			{
				GachaRarity.gameObject.SetActive(true);
				GachaRarity.spriteName = spriteName;
			}
		}

		// The parent is activated too, since CloseWindow hides it in most modes.
		transform.parent.gameObject.SetActive(true);
		gameObject.SetActive(true);

		// Shows only the background whose index equals viewMode.
		if (mode != 2)
		{
			for (int i = 0; i < bgObject.Length; i++)
			{
				bgObject[i].gameObject.SetActive(false);
			}
			for (int i = 0; i < bgObject.Length; i++)
			{
				if (i == viewMode)
				{
					bgObject[i].gameObject.SetActive(true);
				}
			}
		}

		// Mode 4 replays the white fade from its beginning.
		if (mode == 4)
		{
			TweenAlpha ta = transform.FindChild("Sprite(00_WhiteFade)").gameObject.GetComponent<TweenAlpha>();
			ta.ResetToBeginning();
			ta.PlayForward();
		}

		if (mode == 1 || mode == 4)
		{
			is_pvp_info = false;
		}

		// Applies is_pvp_info, now final for this opening, to the plate, header and MVP badge.
		updatePvpInfo();

		// Cleared before the extras and the closing hook, which therefore run with Open no longer
		// guarded.
		isOpening = false;

		/**
		 *	ここから独自追加処理
		 **/
		if (buttonDoll == null)
		{
			buttonDoll = Util.FindName(this.gameObject, "04_Button(LimitBreakDoll)");
		}
		if (buttonDoll != null)
		{
			buttonDoll.SetActive(false);
			if (fang.LimitBreakItem == 3 && viewMode != 6)
			{
				buttonDoll.SetActive(true);
			}
		}
		if (labelSpecies == null)
		{
			var labelSpeciesObj = Util.FindName(this.gameObject, "Label(Species)");
			if (labelSpeciesObj != null)
			{
				labelSpecies = labelSpeciesObj.GetComponent<UILabel>();
			}
		}
		if (labelSpecies != null)
		{
			// Japanese uses the array; other languages show the Species enum member name for the
			// value.
			switch (I2.Loc.LocalizationManager.CurrentLanguage)
			{
				case "Japanese":
					labelSpecies.text = strSpeciesJP[(int)fang.Species];
					break;
				default:
					labelSpecies.text = System.Enum.GetName(typeof(Species), (int)fang.Species);
					break;
			}
		}

		// Shows the ability dialog when present, which also plays a button sound.
		UpdateAbilityInfo();

		// ScriptMachine を使った拡張
		ScriptMachine.Instance.ExecuteSafe("Hooks.OpenMonsterDetail", this);
	}

	/// <summary>
	/// Returns whether the doll-count panel is shown. Modes 2 and 6 and a count of 0 hide it.
	/// Otherwise it gets the count and an icon whose atlas and sprite names use the lower-cased
	/// property, e.g. FIRE gives icon_manemane_fire. It reads the fang field, so Open sets that
	/// first.
	/// </summary>
	private bool ShowLimitBreakDollCount(int viewMode, int useLimitBreakDollCount)
	{
		if (LimitBreakDollCount == null)
		{
			return false;
		}

		var insufficient_level = 2;
		var doll_eq_lv8 = 6;

		if (viewMode == insufficient_level || viewMode == doll_eq_lv8 || useLimitBreakDollCount == 0)
		{
			LimitBreakDollCount.SetActive(false);
			return false;
		}

		// ドール数の取得
		LimitBreakDollCount.transform.FindChild("Sprite(Back)/Label").GetComponent<UILabel>().text = useLimitBreakDollCount.ToString();

		// アイコンの取得
		string property = fang.Property.ToLower();
		LimitBreakDollCount.transform.FindChild("Sprite(Back)/Sprite(Icon)").GetComponent<UISprite>().atlas = MonoImortalSingleton<FangIconManager>.instance.GetAtlas(string.Format("icon_manemane_{0}", property));
		LimitBreakDollCount.transform.FindChild("Sprite(Back)/Sprite(Icon)").GetComponent<UISprite>().spriteName = string.Format("icon_manemane_{0}", property);

		LimitBreakDollCount.SetActive(true);

		return true;
	}

	/// <summary>
	/// Toggles the skill detail popup on each click.
	/// </summary>
	public void ClickSkillDialog()
	{
		skillDetailPopUp.gameObject.SetActive(!skillDetailPopUp.activeSelf);
	}

	/// <summary>
	/// Tears down what Open built and returns to the place viewMode selects. It is ignored while
	/// the model loads and, outside mode 2, while FanDetailAnimation plays. closeAction and the Lua
	/// hook run after all teardown, and ParenetContainer is hidden last.
	/// </summary>
	public void CloseWindow()
	{
		if (isLoading == true) { return; }
		if (viewMode != 2 && FanDetailAnimation != null && FanDetailAnimation.isPlaying == true) { return; }
		SoundManager.PlaySE("cancel");

		if (enemyObject != null)
		{
			GameObject.Destroy(enemyObject);
			enemyObject = null;
		}

		if (buttonDoll != null)
		{
			buttonDoll.SetActive(false);
		}
		if (buttonAttr.Count > 0)
		{
			foreach (var AttrButton in buttonAttr)
			{
				GameObject.Destroy(AttrButton);
			}
			buttonAttr.Clear();
		}

		isShow = false;

		switch (viewMode)
		{
			// Mode 0 hides the window and its parent. For an unopened fang with a positive id it
			// posts /fangs/open, ignoring the response, and clears Unopen on the user's stored
			// fang before the menu returns to its previous mode.
			case 0:
				transform.parent.gameObject.SetActive(false);
				gameObject.SetActive(false);
				if (_monsterManager != null)
				{
					if (fang.Unopen == true && fang.Id > 0)
					{
						var sendData = new JObject();
						sendData["id"] = fang.Id;
						MonoAutoSingleton<WebApiManager>.Instance.Request("/fangs/open", sendData, delegate (JToken res) { });
						RenriRia.CS.Singleton<UserData>.Instance.FindFangById(fang.Id).Unopen = false;
					}
					_monsterManager.OpenPreviousMode();
				}
				break;
			// Mode 1 during friend gacha refreshes user data, resumes home BGM and clears the
			// gacha flag once the index reaches the list count; the modal closes in any case.
			// Outside friend gacha it refreshes, checks special cut-ins and restores BGM before
			// closing.
			case 1:
				transform.parent.gameObject.SetActive(false);
				if (MonoSingleton<HomeManager>.instance.now_friend_gacha_play == true)
				{
					if (MonoSingleton<HomeManager>.instance.friendGachaFangs.Count <= MonoSingleton<HomeManager>.instance.friendGachaFangsIndex)
					{
						MonoSingleton<HomeManager>.instance.UpdateUserAllForce(null);
						SoundManager.PlayBGM("bgm_home");
						MonoSingleton<HomeManager>.instance.now_friend_gacha_play = false;
					}
					MonoSingleton<HomeManager>.Instance.panelManager.CloseModal();
				}
				else
				{
					MonoSingleton<HomeManager>.instance.UpdateUserAllForce();
					MonoSingleton<HomeManager>.instance.StartCheckSpecialCutin();
					SoundManager.PlayBGM("bgm_home");
					MonoSingleton<HomeManager>.Instance.panelManager.CloseModal();
				}
				break;
			// Mode 2 deactivates only this object; the parent stays visible.
			case 2:
				gameObject.SetActive(false);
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
			case 7:
				transform.parent.gameObject.SetActive(false);
				break;
		}

		// Sent only if the flag differs from the value at Open, so toggling twice sends nothing.
		// The response is ignored, and the stored fang is updated locally at once.
		if (is_protect_init != fang.Protected)
		{
			var sendData = new JObject();
			sendData["id"] = fang.Id;
			sendData["value"] = fang.Protected;
			MonoAutoSingleton<WebApiManager>.Instance.Request("/fangs/protect", sendData, delegate (JToken res) {});
			RenriRia.CS.Singleton<UserData>.Instance.FindFangById(fang.Id).Protected = fang.Protected;
		}

		if (dialogAttribute != null)
		{
			dialogAttribute.SetActive(false);
		}

		if (widgetJewel != null)
		{
			widgetJewel.SetActive(false);
		}

		if (dialogAbility != null)
		{
			dialogAbility.SetActive(false);
		}

		// Catalog and jewel-icon clones are destroyed and their lists cleared so the next opening
		// starts empty.
		if (widgetCatalog != null)
		{
			widgetCatalog.SetActive(false);
			if (itemsCatalog.Count > 0)
			{
				foreach (GameObject lsitem in itemsCatalog)
				{
					GameObject.Destroy(lsitem);
				}
				itemsCatalog.Clear();
			}
		}

		if (widgetJewelIcons != null)
		{
			widgetJewelIcons.SetActive(false);
			if (itemsJewelIcon.Count > 0)
			{
				foreach (GameObject lsitem in itemsJewelIcon)
				{
					GameObject.Destroy(lsitem);
				}
				itemsJewelIcon.Clear();
			}
		}

		if (closeAction != null)
		{
			closeAction();
		}

		ScriptMachine.Instance.ExecuteSafe("Hooks.CloseMonsterDetail", this);

		if (ParenetContainer != null)
		{
			ParenetContainer.SetActive(false);
		}
	}

	/// <summary>
	/// Hides the parent and resets its panel alpha to 1, so the next show starts opaque.
	/// </summary>
	public void onFinishTweenAlpha()
	{
		transform.parent.gameObject.SetActive(false);
		transform.parent.gameObject.GetComponent<UIPanel>().alpha = 1f;
	}

	/// <summary>
	/// Changes the flag only locally; CloseWindow sends it to the server.
	/// </summary>
	public void ProtectMonster()
	{
		SoundManager.PlaySE("button_on");
		fang.Protected = !fang.Protected;
		update_protect_button();
	}

	/// <summary>
	/// Hidden in mode 6, otherwise shows the locked or unlocked sprite. The button's normal sprite
	/// is set to the same name so its idle state shows it.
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

		UIButton ub = spriteButtonProtect.GetComponent<UIButton>();
		if (ub != null)
		{
			ub.normalSprite = spriteButtonProtect.spriteName;
		}
	}
		
	/// <summary>
	/// Plays the status-open clip from time 0 at double speed; the sound name comes from
	/// configuration, with button_on as the default.
	/// </summary>
	public void OnOpenDetailStatus()
	{
		SoundManager.PlaySE(Configure.Get("Home.OpenDetailStatusSound", "button_on"));
		PlayerDetailAnimation["AnimationMonsterDetailStatusOpen"].time = 0;
		PlayerDetailAnimation["AnimationMonsterDetailStatusOpen"].speed = 2;
		this.PlayerDetailAnimation.Play();
	}

	// For monster status
	public void OnEnemyAttack()
	{
		if (isLoading == true) { return; }
		if (isOpening == true) { return; }
		if (viewMode != 2 && enemyObject.GetComponent<EnemyManager>().IsDemo() == false)
		{
			int rand = Random.Range(0, 100);
			if (rand < 10)
			{
				if (enemyObject.GetComponent<EnemyManager>().SetSpecial() == true)
				{
					if (!string.IsNullOrEmpty(skill_se_name))
					{
						SoundManager.PlaySE(skill_se_name);
					}
				}
				else
				{
					enemyObject.GetComponent<EnemyManager>().SetAttack();
					SoundManager.PlaySE("damage1");
				}
			}
			else if (rand < 30)
			{
				enemyObject.GetComponent<EnemyManager>().SetHit();
				SoundManager.PlaySE("playerAttackWeapon");
			}
			else
			{
				enemyObject.GetComponent<EnemyManager>().SetAttack();
				SoundManager.PlaySE("damage1");
			}
		}

	}



	/// <summary>
	/// Flips auto-direction and redraws the button for the model's current facing. animeStartTime
	/// is not reset, so after a long pause the first turn can come on the next frame.
	/// </summary>
	public void SetAutoDir()
	{
		SoundManager.PlaySE("button_on");
		is_active_animation ^= true;
		DIRECTION dir = DIRECTION.SOUTHWEST;
		if (enemyObject != null)
		{
			dir = enemyObject.GetComponent<EnemyManager>().GetDirection();
		}
		update_autodir_button(dir);
	}

	/// <summary>
	/// When active, the arrow is opaque and rotated with north at 0° and each step 45°
	/// counterclockwise (west 90, south 180, east 270), and the lock label hides. When inactive,
	/// the arrow is half transparent with the lock label. The button's default color copies the
	/// sprite's so the button keeps it.
	/// </summary>
	private void update_autodir_button(DIRECTION _dir = DIRECTION.SOUTHWEST)
	{
		if (is_active_animation == true)
		{
			spriteButtonAutoDir.color = new Color(1, 1, 1, 1);
			switch (_dir)
			{
				case DIRECTION.NORTH:
					spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0, 0, 0);
					break;
				case DIRECTION.SOUTH:
					spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0, 0, 180);
					break;
				case DIRECTION.WEST:
					spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0, 0, 90);
					break;
				case DIRECTION.EAST:
					spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0, 0, 270);
					break;
				case DIRECTION.NORTHWEST:
					spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0, 0, 45);
					break;
				case DIRECTION.SOUTHWEST:
					spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0, 0, 135);
					break;
				case DIRECTION.NORTHEAST:
					spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0, 0, 315);
					break;
				case DIRECTION.SOUTHEAST:
					spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0, 0, 225);
					break;
			}
			spriteButtonAutoDir.transform.parent.FindChild("Label(Lock)").gameObject.SetActive(false);
		}
		else
		{
			spriteButtonAutoDir.color = new Color(1, 1, 1, 0.5f);
			spriteButtonAutoDir.transform.parent.FindChild("Label(Lock)").gameObject.SetActive(true);
		}
		spriteButtonAutoDir.transform.parent.gameObject.GetComponent<UIButton>().defaultColor = spriteButtonAutoDir.color;
	}

	/// <summary>
	/// Requires all three references; XOR with true flips is_pvp_info before the view is redrawn.
	/// </summary>
	public void OnPVPInfo()
	{
		bool is_dialog_close = true;
		if (buttonPVP == null || plateDuel == null || spriteArrow == null) { return; }

		SoundManager.PlaySE("button_on");
		is_pvp_info ^= is_dialog_close;

		updatePvpInfo();
	}

	/// <summary>
	/// In the PVP view the duel plate replaces the skill header, the button is opaque, and the MVP
	/// count shows only when positive outside mode 2. Otherwise the header and scope grid return,
	/// the button dims to alpha 160/255, and the badge hides.
	/// </summary>
	private void updatePvpInfo()
	{
		if (plateDuel != null && labelMVP != null)
		{
			if (is_pvp_info)
			{
				plateDuel.SetActive(true);
				fangSkillHeader.SetActive(false);
				buttonPVP.defaultColor = new Color(1, 1, 1, 255 / 255f);
				if (fang.MvpCount > 0 && viewMode != 2) {
					labelMVP.gameObject.transform.parent.gameObject.SetActive(true);
					labelMVP.text = "" + fang.MvpCount;
				} else {
					labelMVP.gameObject.transform.parent.gameObject.SetActive(false);
					labelMVP.text = string.Empty;
				}
			}
			else
			{
				plateDuel.SetActive(false);
				fangSkillHeader.SetActive(true);
				scopeGrid.gameObject.SetActive(true);
				buttonPVP.defaultColor = new Color(1, 1, 1, 160 / 255f);
				labelMVP.transform.parent.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// UIButton.current is the pressed attribute clone, whose name is the attribute Id set in Open;
	/// if no Id matches, name and description stay empty. The dialog icon copies the button's
	/// sprite and finds the atlas by that name.
	/// </summary>
	public void OnPVPAttributeInfo()
	{
		if (dialogAttribute == null) { return; }

		SoundManager.PlaySE("button_on");

		string dattrName = string.Empty;
		string dattrDesc = string.Empty;
		var dattrs = fang.PvpAttributes;
		foreach (var dattr in dattrs)
		{
			if (dattr.Id == UIButton.current.name) { dattrName = dattr.Name; dattrDesc = dattr.Desc; }
		}
		dialogAttribute.transform.FindChild("Sprite(AttrInfoIconBase)").gameObject.GetComponent<UISprite>().spriteName = UIButton.current.GetComponent<UISprite>().spriteName;
		dialogAttribute.transform.FindChild("Sprite(AttrInfoIconBase)").gameObject.GetComponent<UISprite>().atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(UIButton.current.GetComponent<UISprite>().spriteName);
		dialogAttribute.transform.FindChild("Sprite(AttrInfoIconBase)/Label(AttrName)").gameObject.GetComponent<UILabel>().text = dattrName;
		dialogAttribute.transform.FindChild("Sprite(AttrInfoIconBase)/Label(AttrDesc)").gameObject.GetComponent<UILabel>().text = dattrDesc;

		dialogAttribute.SetActive(true);
	}

	/// <summary>
	/// Lists each custom soul in widgetJewel. Plates 0–4 are hidden first. Each soul reuses the
	/// plate with its index, or clones the base plate 100 units lower each time starting at −115.
	/// The panel then grows with the count: three souls give height 420 and y 520.
	/// </summary>
	public void OnJewelInfoButton()
	{
		if (widgetJewel == null) { return; }
		// Nothing is shown for a fang without custom souls.
		if (fang.CustomSouls.Count() == 0) { return; }

		// jewelクリア
		for (int jewelIdx = 0; jewelIdx < 5; jewelIdx++)
		{
			Transform jewelObjPart = widgetJewel.transform.FindChild("Sprite(JewelInfo)/Sprite(PlateJewel" + jewelIdx + ")");
			if (jewelObjPart != null)
			{
				jewelObjPart.gameObject.SetActive(false);
			}
		}

		int ismj = 0;
		// カスタムソウル数だけarmament生成
		foreach (int customSoulId in fang.CustomSoulIds)
		{
			var df = MasterDataManager.Instance.GetFangDataBySoul(customSoulId);
			Transform jewelRoot = widgetJewel.transform.FindChild("Sprite(JewelInfo)/Sprite(PlateJewel" + ismj + ")");

			if (jewelRoot == null)
			{
				Transform jewelBase = widgetJewel.transform.FindChild("Sprite(JewelInfo)/Sprite(PlateJewel)Base");
				GameObject jewelInst = GameObject.Instantiate(jewelBase.gameObject) as GameObject;
				jewelInst.transform.parent = jewelBase.parent;
				jewelInst.transform.localScale = Vector3.one;
				jewelInst.transform.localPosition = new Vector3(0, 0 - 115 - 100 * ismj, 0);
				jewelInst.name = "Sprite(PlateJewel" + ismj + ")";
				jewelRoot = jewelInst.transform;
			}

			GameObject jewelObj = jewelRoot.gameObject;
			jewelObj.transform.FindChild("Label(01_Name)").gameObject.GetComponent<UILabel>().text = df.Name;
			PassiveSkill pskill = null;
			PassiveSkill.Dict.TryGetValue(df.PskillId, out pskill);
			jewelObj.transform.FindChild("Label(02_Dscrpt)").gameObject.GetComponent<UILabel>().text = pskill.JewelDesc;
			UISprite fangIconSprite = jewelObj.transform.FindChild("Sprite(Icon)").GetComponent<UISprite>();
			var icon_sprite_name = "fang_icon_" + df.Id;
			var backIconSprite = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(icon_sprite_name);
			UnityEngine.Debug.Log("set fang");
			if (backIconSprite != null)
			{
				fangIconSprite.atlas = backIconSprite;
				fangIconSprite.spriteName = icon_sprite_name;
			}
			fangIconSprite.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName(df.Property, df.Rarity);
			// Each plate's Change button, like the warning label below, depends on mode 0.
			jewelObj.transform.FindChild("Button(Change)").gameObject.SetActive(viewMode == 0);
			jewelObj.SetActive(true);
			ismj++;
		}
		var jewelTotalCount = fang.CustomSouls.Count();
		widgetJewel.transform.FindChild("Sprite(JewelInfo)").localPosition = new Vector3(0, 120 + jewelTotalCount * 100 + 100, 0);
		widgetJewel.transform.FindChild("Sprite(JewelInfo)").gameObject.GetComponent<UISprite>().height = 120 + jewelTotalCount * 100;
		widgetJewel.transform.FindChild("Sprite(JewelInfo)/Label(Warning)").gameObject.SetActive(!(viewMode == 0));
		widgetJewel.GetComponent<GeneralDialogManager>().OnOpen();
	}

	/// <summary>
	/// With at least one of the item, it takes the plate index from the button parent's name,
	/// switches the menu to jewel change, sets mode 7 so CloseWindow takes that branch, then
	/// closes. Without the item, a warning dialog returns 1 to close and open the shop, or 0 to do
	/// nothing.
	/// </summary>
	public void OnJewelChangeButton()
	{
		UserData isv = RenriRia.CS.Singleton<UserData>.Instance;
		UserData.StackItem TransChgJewel = isv.FindStackItemById(JewelChangeItemId);
		if (TransChgJewel.Num > 0)
		{
			string currjewel = UIButton.current.transform.parent.gameObject.name;
			// Takes the character second from the end: Sprite(PlateJewel2) gives 2; only one digit
			// is read.
			_monsterManager.ChangeJewelNo = int.Parse(currjewel.Substring(currjewel.Length - 2, 1));
			viewMode = 7;
			_monsterManager.SetMergeFeedChangeJewelMode();
			CloseWindow();
		}
		else
		{
			ResourceCache.CreateAsComponent<GenericDialog>("Home/DialogWarningNoChangeJeweltem")
				.Subscribe(dialog =>
				{
					dialog.Open().Subscribe(n =>
					{
						switch (n)
						{
							case 0:
								break;
							case 1:
								CloseWindow();
								MonoSingleton<HomeManager>.Instance.OpenShop();
								break;
						}
					});
				}
			);
		}
	}

	/// <summary>
	/// Acts only in the home scene, opening a web view on the configured portal URL plus a help
	/// path, with a localized title.
	/// </summary>
	public void OnDollDispButton()
	{
		if (DfangUtil.GetSceneName() == "02_Home")
		{
			MonoSingleton<HomeManager>.instance.OpenWebView(Configure.Get("Url.WebPortal", null) + "/help/", StringManager.T("System:PORTAL_MANEMANE_TARGET", new object[0]), null);
		}
	}

	/// <summary>
	/// Clones the catalog base plate per limit-catalog entry, 100 units apart from y 60 (the third
	/// at −140), named after the entry Id and tracked for CloseWindow. The Change button shows only
	/// if the configuration flag is on (default true) and the user owns a fang with that CardId.
	/// </summary>
	public void OnCatalogButton()
	{
		if (widgetCatalog == null) { return; }

		var limitCatalogs = MonsterFang.GetFangLimitCatalog(fang);
		if (limitCatalogs.Count() == 0) { return; }

		// 図鑑数だけ戦力生成
		int lcntIdx = 0;
		GameObject catalogBase = widgetCatalog.transform.FindChild("Sprite(CatalogInfo)/CatalogView/Scroll View/ScrollPanel/Sprite(PlateFang)Base").gameObject;
		foreach (var lcat in limitCatalogs)
		{
			GameObject catalogObj = GameObject.Instantiate(catalogBase) as GameObject;
			catalogObj.transform.parent = catalogBase.transform.parent;
			catalogObj.transform.localScale = Vector3.one;
			catalogObj.transform.localPosition = new Vector3(0, 60 - 100 * lcntIdx, 0);
			catalogObj.name = "Sprite(Fang" + lcat.Id + ")";

			// reflect to gameObject
			catalogObj.transform.FindChild("Label(01_Name)").gameObject.GetComponent<UILabel>().text = lcat.Name;
			catalogObj.transform.FindChild("Label(02_Dscrpt)").gameObject.GetComponent<UILabel>().text = StringManager.T("System:FANG_HP_ATTACK_DEFENSE", lcat.Hp, lcat.Attack, lcat.Defense);
			UISprite fangIconSprite = catalogObj.transform.FindChild("Sprite(Icon)").GetComponent<UISprite>();
			var icon_sprite_name = "fang_icon_" + lcat.CardId;
			var backIconSprite = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(icon_sprite_name);
			if (backIconSprite != null)
			{
				fangIconSprite.atlas = backIconSprite;
				fangIconSprite.spriteName = icon_sprite_name;
			}
			fangIconSprite.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName(lcat.Property, lcat.Rarity);

			if (Configure.GetBool("Home.Catalog.LimitBreakButton", true))
			{
				if (RenriRia.CS.Singleton<UserData>.Instance.Fangs.Any(f => f.CardId == lcat.CardId))
				{
					catalogObj.transform.FindChild("Button(Change)").gameObject.SetActive(true);
				}
				else
				{
					catalogObj.transform.FindChild("Button(Change)").gameObject.SetActive(false);
				}
			}
			else
			{
				catalogObj.transform.FindChild("Button(Change)").gameObject.SetActive(false);
			}

			catalogObj.SetActive(true);
			itemsCatalog.Add(catalogObj);
			lcntIdx++;
		}

		// The scroll view is reset after the plates are added and before the dialog opens.
		widgetCatalog.transform.FindChild("Sprite(CatalogInfo)/CatalogView/Scroll View").gameObject.GetComponent<UIScrollView>().ResetPosition();
		widgetCatalog.GetComponent<GeneralDialogManager>().OnOpen();
	}

	/// <summary>
	/// CloseWindow runs first, including closeAction, and then the menu switches to limit-break
	/// base mode.
	/// </summary>
	public void OnLimitBreakButton()
	{
		CloseWindow();
		_monsterManager.SetMergeBaseModeLimitBreak();
	}

	/// <summary>
	/// Rebuilds the jewel icon strip. It hides matching plates in widgetJewel, destroys earlier
	/// clones, and clones JewelIconBase per custom soul 24 units further left from x −3. Three
	/// souls sit at −3, −27 and −51 on a backing 30 + 24·2 = 78 wide. Names pad the soul id to four
	/// digits, e.g. 7 gives icon_jewel_0007.
	/// </summary>
	public void SetJewelIcon()
	{
		if (widgetJewelIcons == null) { return; }

		GameObject modalArea = widgetJewelIcons.transform.FindChild("Sprite(Back)").gameObject;
		GameObject Jeweliconbase = widgetJewelIcons.transform.FindChild("Sprite(Back)/JewelIconBase").gameObject;

		// Widgetの表示非表示
		for (int jewelIdx = 0; jewelIdx < fang.CustomSouls.Count(); jewelIdx++)
		{
			Transform jewelObjPart = widgetJewel.transform.FindChild("Sprite(JewelInfo)/Sprite(PlateJewel" + jewelIdx + ")");
			if (jewelObjPart != null)
			{
				jewelObjPart.gameObject.SetActive(false);
			}
		}

		// オブジェクトの削除
		if (itemsJewelIcon.Count > 0)
		{
			foreach (GameObject lsitem in itemsJewelIcon)
			{
				GameObject.Destroy(lsitem);
			}
			itemsJewelIcon.Clear();
		}

		// Widgetの生成
		for (int jewelIdx = 0; jewelIdx < fang.CustomSouls.Count(); jewelIdx++)
		{
			GameObject lInst = GameObject.Instantiate(Jeweliconbase) as GameObject;
			lInst.transform.parent = modalArea.transform;
			lInst.transform.localPosition = new Vector3(-3 - 24 * jewelIdx, 0, 1);
			lInst.transform.localScale = Vector3.one;

			PassiveSkill curJewel = fang.CustomSouls[jewelIdx];
			string atlasName = string.Format("icon_jewel_{0:0000}", curJewel.Id);
			UISprite mjatlas = lInst.GetComponent<UISprite>();
			mjatlas.atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(atlasName);
			mjatlas.spriteName = atlasName;
			lInst.SetActive(true);
			itemsJewelIcon.Add(lInst);
		}
		modalArea.GetComponent<UISprite>().width = 30 + 24 * (fang.CustomSouls.Count() - 1);
	}

	/// <summary>
	/// Runs only when dialogAbility exists: it shows the dialog, plays a sound and fills the weapon
	/// and shield abilities; each Desc is a format string filled with NumOfLevel(1).
	/// </summary>
	private void UpdateAbilityInfo()
	{
		if (dialogAbility != null) {
			dialogAbility.SetActive (true);

			SoundManager.PlaySE ("button_on");

			var weapon = Armament.GetAppendAbilityInfoByFang (fang, ArmKind.Weapon);

			AbilityNameLabel.text = weapon.Ability.Name;
			AbilityDescLabel.text = string.Format(weapon.Ability.Desc, weapon.Ability.NumOfLevel(1));

			var shield = Armament.GetAppendAbilityInfoByFang (fang, ArmKind.Shield);
			Ability2NameLabel.text = shield.Ability.Name;
			Ability2DescLabel.text = string.Format(shield.Ability.Desc, shield.Ability.NumOfLevel(1));
		}
	}

	/// <summary>
	/// Iterating an Animation yields its AnimationStates, so every clip gets the new speed.
	/// </summary>
	public void ChangeSpeed(float speed)
	{
		foreach (AnimationState state in FanDetailAnimation) state.speed = speed;
	}

	public void PlayAnimation()
	{
		if (FanDetailAnimation != null) FanDetailAnimation.Play();
	}

	/// <summary>
	/// A minimal board for SpecialScope in Open: every cell inside Width×Height counts as floor,
	/// room and flyable, none as aisle. A step costs 1 on the board and 9999 off it, so searches
	/// stay on the board.
	/// </summary>
	public class ScopeMap : IScopePathFinder
	{
		public ScopeMap(int width, int height)
		{
			Width = width;
			Height = height;
			PathFinder = new PathFinder();
		}

		public int Width
		{
			get;
			private set;
		}

		public int Height
		{
			get;
			private set;
		}

		public PathFinder PathFinder
		{
			get;
			private set;
		}

		/// <summary>
		/// Half-open bounds: on the 9×9 map both coordinates run 0–8.
		/// </summary>
		public bool Available(PathFinder.P p)
		{
			return 0 <= p.x && p.x < Width
				&& 0 <= p.y && p.y < Height
				&& true;
		}

		public PathFinder.Stepable StepThrowableNow()
		{
			// The first argument is ignored; only the target cell sets the cost.
			return (_, p) => Available(p) ? 1 : 9999;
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
		/// No cell is an aisle on this board.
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
