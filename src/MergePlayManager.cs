/*
 * Plays the result sequence for merging fangs into a base monster: it spawns the base and feed
 * monster sprites, animates the level and skill gauges from the stored before-values to the
 * after-values, and shows the final stats. Callers load prefabs with LoadMonster (IsLoading stays
 * true while a load runs), fill SetBeforeParam and SetAfterParam, then call SetLevel and
 * SetMonster. The other public methods play sounds, spawn effects and fill labels at points of the
 * sequence, and StartGauge starts the gauges. Update runs the level gauge first and the skill
 * gauge only after it ends, both driven by the shared now_, before_ and after_ fields. Each Close
 * call either speeds playback up, finishes the running stage, or tears the screen down.
 */
using UnityEngine;
using System.Collections.Generic;
using RogueLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FiveRocksUnity;
using UniRx;

public class MergePlayManager : MonoBehaviour
{
	public UnityEngine.GameObject effectRoot;
	public UnityEngine.GameObject magicCirclePrefab;
	public UnityEngine.GameObject levelupPrefab;
	public UnityEngine.GameObject skillLevelupPrefab;
	public UnityEngine.GameObject parameterDialog;
	public UnityEngine.GameObject feedPrefab;
	public UnityEngine.GameObject feedResultPrefab;
	public UISprite baseMonster;
	public UnityEngine.GameObject baseMonsterLimitBreak;
	public UISprite spriteSuccess;
	
	/// <summary>
	/// Level shown while the gauge runs; Update counts it up one step at a time until it reaches
	/// achieveLevel.
	/// </summary>
	private int now_level;		// ゲージ履歴用
	/// <summary>
	/// Skill level shown by the skill gauge; it is counted up toward after_skilllevel.
	/// </summary>
	private int now_skill_level;
	/// <summary>
	/// Fraction of the current skill level, from 0 to 1; once it passes 1, Update subtracts 1 and
	/// raises now_skill_level.
	/// </summary>
	private float now_skill_exp;

	/// <summary>
	/// Target level passed to SetLevel; Update stops stepping at it.
	/// </summary>
	private int achieveLevel;	// ゲージ用レベル保持
	/// <summary>
	/// How full the exp bar ends at the target level; UpdateLevelToLast uses it unless the monster
	/// is at max level.
	/// </summary>
	private float achieveExprate = 0.3f;

	// パラメーター
	public UILabel labelParamLevel;
	public UILabel labelParamHP;
	public UILabel labelParamAttack;
	public UILabel labelParamDefense;
	public UILabel labelParamExp;
	public UILabel labelParamSkillLevel;
	public UILabel labelPlusLevel;
	public UILabel labelPlusHP;
	public UILabel labelPlusAttack;
	public UILabel labelPlusDefense;
	public UILabel labelPlusSkillLevel;
	public UILabel labelFangSkillName;
	public UILabel labelFangSkillDesc;
	public UILabel labelMonsterSkillName;
	public UILabel labelStatusPlusHP;
	public UILabel labelStatusPlusAttack;
	public UILabel labelStatusPlusDefense;
	public UIProgressBar expBar;
	public UITripleProgressBar skillExpBar;
	public UnityEngine.GameObject	spriteSkillSuccess;
	
	/// <summary>
	/// While true, Update swaps resultBaseObject between sprites baseAnimeName+"1" and
	/// baseAnimeName+"2" every baseAnimeDurationTime seconds.
	/// </summary>
	private bool is_base_anime;
	/// <summary>
	/// Radius, vertical squash and vertical offset of the ellipse that makeFeedMonster places the
	/// feed monsters on.
	/// </summary>
	public  float feed_init_rad  = 340f;
	public  float feed_init_y_rate = 0.44f;
	public  float feed_init_y_adjust = 14f;
	private float baseAnimeStartTime;
	private float baseAnimeDurationTime = 0.5f;
	private int baseAnimeNo;
	private string baseAnimeName = string.Empty;
	
	private bool is_gauge_anime;
	private bool is_skill_anime;
	private float gaugeAnimeStartTime;
	private float gaugeAnimeDurationTime = 0.8f;
	/// <summary>
	/// Value the exp bar reaches at the end of the current pass: 1 for levels passed through,
	/// achieveExprate at the last level, 0 at max level.
	/// </summary>
	private float gaugeResultValue;
	private bool skillSuccess;
	
	/// <summary>
	/// When true, the next Close opens the jewel-change dialog instead of ending, then clears the
	/// flag.
	/// </summary>
	public bool is_jewel_change;
	public UILabel labelLuck;
	
	/// <summary>
	/// Mirrors Time.timeScale: 3 while playback is sped up, 1 otherwise.
	/// </summary>
	public float resultTimeScale = 1f;
	
	/// <summary>
	/// Runs on the next Close, whatever stage that call handles, and is then cleared, so it fires
	/// once.
	/// </summary>
	private System.Action callback = null;
	
	/// <summary>
	/// While true, SetSkipTimeScale does nothing; ResetSkipTimeScale sets it back to false.
	/// </summary>
	public bool IsNotSkipTimeScale = false;
	
	/// <summary>
	/// Indexed by each feed's position in mergedFangs, so SetMonster can place at most five feeds.
	/// </summary>
	private UnityEngine.GameObject 	[] resultFeedObject = new UnityEngine.GameObject[5];
	public UnityEngine.GameObject 	resultMonster;
	public UISprite					resultBaseObject;
	
	private int 	feedCount;
	
	private string fskill_name = string.Empty;
	private string fskill_desc = string.Empty;
	
	private GameObject enemyObject;
	private GameObject enemyObject2;
	/// <summary>
	/// Cache of loaded monster objects indexed by enemy number, filled by LoadMonster; SetMonster
	/// and makeFeedMonster read from it, so numbers must lie from 0 to 1023 and be loaded first.
	/// </summary>
	private GameObject[] enemyPrefab = new GameObject[1024];
	
	// 適応前パラメータ
	private int 	before_level;
	private int 	before_maxlevel;
	private int 	before_hp;
	private int 	before_attack;
	private int 	before_defense;
	/// <summary>
	/// Exp still needed to reach the next level, or 0 at max level.
	/// </summary>
	private int 	before_exp;
	private int 	before_skilllevel;
	/// <summary>
	/// Skill exp as a fraction of the current skill level's maximum.
	/// </summary>
	private float 	before_skill_exp;
	private int 	before_plus_hp;
	private int 	before_plus_attack;
	private int 	before_plus_defense;
	/// <summary>
	/// Zero when the fang has no skill; UpdateSkillGauge then blanks the label and hides the bar.
	/// </summary>
	private int 	before_skill_level_max;
	private int		before_luck;
	
	// 適応後パラメータ
	private int 	after_level;
	private int 	after_maxlevel;
	private int 	after_hp;
	private int 	after_attack;
	private int 	after_defense;
	/// <summary>
	/// Exp still needed to reach the next level after the merge, clamped at 0.
	/// </summary>
	private int 	after_exp;
	private int 	after_skilllevel;
	private float 	after_skill_exp;
	private int 	after_plus_hp;
	private int 	after_plus_attack;
	private int 	after_plus_defense;
	private int		after_luck;
	
	/// <summary>
	/// Set while a LoadMonster request is pending and cleared when its callback runs.
	/// </summary>
	public bool IsLoading = false;

	// Use this for initialization
	void Start () {
	}
	
	public void SetCallBack(System.Action cb)
	{
		this.callback = cb;
	}
	
	// ゲージ演出チェック
	void Update () {
		
		if(is_base_anime)
		{
			// The frame flips each time baseAnimeDurationTime has passed since the last flip, and
			// the timer restarts from the current time.
			if(baseAnimeStartTime + baseAnimeDurationTime < UnityEngine.Time.time )
			{
				baseAnimeNo = baseAnimeNo == 0 ? 1 : 0;
				
				baseAnimeStartTime = UnityEngine.Time.time;
				
				// フィードカット差し替え
				resultBaseObject.spriteName = baseAnimeName + (baseAnimeNo+1);
			}
		}
		
		if(is_gauge_anime)
		{
			// A pass ends after gaugeAnimeDurationTime; until then the bar fills in proportion to
			// elapsed time.
			if(gaugeAnimeStartTime + gaugeAnimeDurationTime < UnityEngine.Time.time)
			{
				if(now_level < achieveLevel)
				{
					now_level++;
					labelParamLevel.text = string.Empty + now_level;
					
					expBar.value = gaugeResultValue;
					
					MakeLevelupPrefab();
					
					gaugeAnimeStartTime = UnityEngine.Time.time;
					
					// On the last level, UpdateLevelToLast lowers gaugeResultValue to
					// achieveExprate so the final pass fills only part of the bar. Example: from
					// level 3 at 0.5 to level 5 at 0.3, the bar finishes 3, fills fully for 4,
					// then fills to 0.3 for 5. After that pass ends, the outer else turns the
					// gauge off.
					if(now_level == achieveLevel)
					{
						// 到達レベルのときだけ表示を作る
						UpdateLevelToLast();
					
					}
					else
					{
						gaugeResultValue = 1.0f;
					}
				}
				else
				{
					is_gauge_anime = false;
				}
			}
			else
			{
				// Example: with gaugeResultValue 1 and 0.4 of the 0.8 seconds elapsed, the bar
				// shows 0.5.
				expBar.value = gaugeResultValue*(UnityEngine.Time.time-gaugeAnimeStartTime)/gaugeAnimeDurationTime;
			}
			
			// From max level on, the bar is forced full every frame, which overrides the fill
			// above.
			if(now_level >= after_maxlevel)
			{
				expBar.value = 1f;
			}
			
		}
		else if (is_skill_anime)
		{
		
			// Checking activeSelf means the success sound plays once rather than every frame.
			if (this.skillSuccess && this.spriteSkillSuccess.activeSelf == false)
			{
				SoundManager.PlaySE("criticalHit");
				this.spriteSkillSuccess.SetActive(true);
			}
			
			// Exp grows by one level's worth per second of scaled time, so a time scale of 3 makes
			// it three times faster.
			now_skill_exp += 1.0f * UnityEngine.Time.deltaTime;
			
			// Finished once both the level and the exp fraction reach the after-values; the second
			// branch stops at the skill's max level.
			if(now_skill_level >= after_skilllevel && now_skill_exp >= after_skill_exp)
			{
				// 完了
				now_skill_level = after_skilllevel;
				now_skill_exp = after_skill_exp;
				is_skill_anime = false;
			}
			else if(now_skill_level >= before_skill_level_max)
			{
				// もう上がらない
				now_skill_level = after_skilllevel;
				now_skill_exp = after_skill_exp;
				is_skill_anime = false;
			}
			
			// Rolls exp past a full level into the next level. Example: from level 2 at 0.9 toward
			// level 3 at 0.4, after about 0.1 s the level becomes 3 with exp near 0, and it keeps
			// rising until it reaches 0.4.
			if(now_skill_exp > 1.0f && now_skill_level < before_skill_level_max)
			{
				now_skill_exp-=1.0f;
				now_skill_level++;
				MakeSkillLevelupPrefab();
			}
			
			UpdateSkillGauge();
		}
		
	}
	
	private void UpdateSkillGauge()
	{
		// Three displays: no skill (blank, hidden bar), max level (max text, hidden bar), or the
		// level number with a visible bar.
		if(before_skill_level_max == 0)
		{
			labelParamSkillLevel.text = string.Empty;
			skillExpBar.alpha = 0f;
		}
		else if(now_skill_level >= before_skill_level_max)
		{
			labelParamSkillLevel.text = StringManager.T("System:SKILL_LEVEL_MAX");
			skillExpBar.alpha = 0f;
		}
		else
		{
			labelParamSkillLevel.text = string.Empty + now_skill_level;
			skillExpBar.alpha = 1f;
		}
		skillExpBar.value = now_skill_exp;
	}
	
	// 強制完了する
	public void UpdateLevelToLast()
	{
		// At max level the bar ends empty and exp is blank; otherwise it ends at achieveExprate.
		if(after_level >= after_maxlevel)
		{
			gaugeResultValue = 0f;
			
			labelParamExp.text = string.Empty;
		}
		else
		{
			gaugeResultValue = achieveExprate;
			
			labelParamExp.text = string.Empty + after_exp;
		}
		labelParamLevel.text = string.Empty + after_level + "/" + after_maxlevel;
		labelParamHP.text = string.Empty + after_hp;
		labelParamAttack.text = string.Empty + after_attack;
		labelParamDefense.text = string.Empty + after_defense;
		
		// Bonus stats are shown in parentheses only when they are above zero.
		labelStatusPlusHP.text = (after_plus_hp > 0) ? "(+"+after_plus_hp+")" : string.Empty;
		labelStatusPlusAttack.text = (after_plus_attack > 0) ? "(+"+after_plus_attack+")" : string.Empty;
		labelStatusPlusDefense.text = (after_plus_defense > 0) ? "(+"+after_plus_defense+")" : string.Empty;
		
		labelLuck.text = string.Empty + after_luck;
		
		parameterDialog.SetActive(true);
	}
	
	// 演出速度アップ
	public void SetSkipTimeScale()
	{
		if (this.IsNotSkipTimeScale)
		{
			return;
		}
		// Changes Unity's global time scale, so every scaled timer and animation runs three times
		// faster until ResetSkipTimeScale.
		Time.timeScale = 3f;
		this.resultTimeScale = 3f;
		
		Transform fastforward = this.transform.FindChild("Label(FastForward)");
		if(fastforward != null)
		{
			fastforward.gameObject.SetActive(false);
		}
	}
	
	// 演出速度リセット
	public 	void ResetSkipTimeScale()
	{
		Time.timeScale = 1f;
		this.resultTimeScale = 1f;
		
		Transform fastforward = this.transform.FindChild("Label(FastForward)");
		if(fastforward != null)
		{
			fastforward.gameObject.SetActive(false);
		}
		
		this.IsNotSkipTimeScale = false;
	}
	
	// 合成完了
	public void Close()
	{
		// ベース演出が終わっているかを判定する
		bool on_phase = this.transform.FindChild("MergeAnimeBase").gameObject.GetComponent<UnityEngine.Animation>().isPlaying;
		
		if(on_phase)
		{
			SetSkipTimeScale();
			return;
		}
		else if(is_gauge_anime)
		{
			// レベルゲージが表示中の場合に反応するのでゲージを更新する
			now_level = achieveLevel;
			expBar.value = gaugeResultValue;
			UpdateLevelToLast();
		}
		else if(is_skill_anime)
		{
			// Setting the after-values meets Update's completion check, so the skill animation
			// stops on the next frame.
			now_skill_level = after_skilllevel;
			now_skill_exp = after_skill_exp;
			
			UpdateSkillGauge();
		}
		else if(is_jewel_change)
		{
			MakeDialogJewelChange();
			
			is_jewel_change = false;
		}
		else
		{
			ResetSkipTimeScale();

			MonoSingleton<HomeManager>.instance.PushMonsterMergeEnd();

			// 一応すべてを破棄するが、実際はそうイベントを発生させないといけないかも
			Destroy(this.enemyObject);
			Destroy(this.gameObject);
		}

		if (this.callback != null)
		{
			this.callback();
			this.callback = null;
		}
		
		// Runs after every stage, not only after the final close.
		MonoSingleton<HomeManager>.instance.SetActiveAnchorUI(true);
	}
	
	// ゲージアニメーション開始
	public void StartGauge()
	{
		// Both flags are set together, but Update's else-if runs the skill gauge only after the
		// level gauge ends.
		is_gauge_anime = true;
		is_skill_anime = true;
		gaugeAnimeStartTime = UnityEngine.Time.time;
		
		// 途中までゲージが貯まっていた時の修正
		gaugeAnimeStartTime -= this.gaugeAnimeDurationTime * this.expBar.value;
	}
	
	// 成功レートを画像適応テスト
	public void SetSuccess(float success_rate)
	{
		// Example: a rate of 1.7 picks success_2; 2.0 and above picks success_3; below 1.5 picks
		// success_1.
		if(success_rate >= 2.0f)
		{
			spriteSuccess.spriteName = "success_3";
		}
		else if(success_rate >= 1.5f)
		{
			spriteSuccess.spriteName = "success_2";
		}
		else
		{
			spriteSuccess.spriteName = "success_1";
		}

		spriteSuccess.MakePixelPerfect();
	}
	
	// レベルを計算する
	public void SetLevel(int base_level,float base_exprate,int achieve_level,float achieve_exprate, bool skill_success)
	{
		// Reads the before_ and after_ fields, so SetBeforeParam and SetAfterParam must run first.
		// If achieve_level is below base_level, neither branch below runs and now_level keeps its
		// old value.
		achieveLevel = achieve_level;
		achieveExprate = achieve_exprate;
		
		// No level gain: the bar starts at base_exprate and fills to achieve_exprate in a single
		// pass.
		if(base_level == achieve_level)
		{
			now_level = base_level;

			if(before_level >= before_maxlevel)
			{
				labelParamExp.text = string.Empty;
				expBar.value = 0f;
				gaugeResultValue = achieve_exprate;
			}
			else
			{
				labelParamExp.text = string.Empty + after_exp;
				expBar.value = base_exprate;
				gaugeResultValue = achieve_exprate;
			}
		}
		
		// Levels gained: each pass fills to 1 until Update reaches the last level; a base already
		// at max starts and stays empty.
		if(achieve_level > base_level)
		{
			if(before_level >= before_maxlevel)
			{
				labelParamExp.text = string.Empty;
				expBar.value = 0;
				gaugeResultValue = 0f;
			}
			else
			{
				labelParamExp.text = string.Empty + before_exp;
				expBar.value = base_exprate;
				gaugeResultValue = 1f;
			}
			now_level = base_level;
		}
		
		this.now_skill_level = this.before_skilllevel;
		this.now_skill_exp = this.before_skill_exp;
		
		this.skillSuccess = skill_success;
		UpdateSkillGauge();

		// ゲージに関して最大であれば強制的にMax表示させておく
		if(base_level >= after_maxlevel)
		{
			expBar.value = 1f;
		}
	}
	
	// モンスターの画像及び、欠片のモンスターの画像を作る
	public void SetMonster(int base_no,System.Collections.Generic.List<MonsterFang> mergedFangs)
	{
		
		// A base number of 0 or less hides the base monster; the feeds are still created.
		if(base_no > 0)
		{
			Vector3 position = new Vector3(0.0f, -40f, 0.0f);
			// Needs the prefab cached by LoadMonster for this number.
			GameObject enemyPrefab = this.enemyPrefab[base_no];
			enemyObject = (GameObject)UnityEngine.Object.Instantiate(enemyPrefab, position, Quaternion.identity);
			enemyObject.transform.parent = this.baseMonster.transform;
			enemyObject.transform.localPosition = position;
			
			EnemyManager enemyManager = enemyObject.GetComponent<EnemyManager>();
			enemyManager.SetHomeMode();
			enemyManager.SetPauseImage(55);
			enemyManager.ApplyAtlasScale(1f);
			enemyManager.ApplyAtlasScale(1.3f);
			enemyObject.SetActive(true);
			
			// 限界突破用
			
			this.enemyObject2 = (GameObject)UnityEngine.Object.Instantiate(enemyPrefab, position, Quaternion.identity);
			this.enemyObject2.transform.parent = this.baseMonsterLimitBreak.transform;
			this.enemyObject2.transform.localPosition = new Vector3(0f, enemyPrefab.GetComponent<EnemyManager>().GetAdjustHeight(), 0f);
			this.enemyObject2.transform.localScale = Vector3.one;
			
			EnemyManager enemyManager2 = this.enemyObject2.GetComponent<EnemyManager>();
			enemyManager2.SetHomeMode();
			enemyManager2.SetPauseImage(55);
			enemyManager2.ApplyAtlasScale(1.5f);
			this.enemyObject2.SetActive(true);

		}
		else
		{
			this.baseMonster.gameObject.SetActive(false);
		}
		
		feedCount = 0;
		foreach(MonsterFang fang in mergedFangs)
		{
			makeFeedMonster(feedCount,fang.EnemyNo,mergedFangs.Count,(feedCount*0.2f + 1.5f));
			feedCount++;
		}
		
		
		this.ResetSkipTimeScale();
		
		SetBaseUpStart();
	}
	
	private void makeFeedMonster(int no,int enemy_no,int enemy_count,float wait)
	{
		float radian = this.feed_init_rad;
		float height = this.feed_init_y_rate;
		float base_height = this.feed_init_y_adjust;
		// Spreads the feeds evenly around the ellipse, starting at 60 degrees. Example with three
		// feeds and the default fields: 60° gives (170, 143.6), 180° gives (-340, 14), and 300°
		// gives (170, -115.6).
		float degree = (360f/enemy_count) * no + 60f;		// 出現位置調整用
		float xx = radian * Mathf.Cos(Mathf.PI / 180f *  degree);
		float yy = radian * Mathf.Sin(Mathf.PI / 180f *  degree) * height + base_height;
		Vector3 v = new Vector3(xx,yy,0.0f);
		GameObject obj0 = (GameObject)Instantiate(feedPrefab,v,Quaternion.identity);
		obj0.transform.parent = transform;
		obj0.transform.localPosition = v;
		obj0.transform.localScale = Vector3.one;
		obj0.SetActive(true);
		
		resultFeedObject[no] = obj0;
		
		// 描画デプス設定
		int depth = 45;
		// Feeds placed low on the ellipse get depth 65 instead of 45, so they draw in front of the
		// upper ones.
		if(yy < 15f)
		{
			depth = 65;
		}
		
		// 欠片のモンスターを作る
		Vector3 vv = new Vector3(0f,-40f,0.0f);
		GameObject enemyPrefab = this.enemyPrefab[enemy_no];
		GameObject enemyObject = (GameObject)UnityEngine.Object.Instantiate(enemyPrefab,vv,Quaternion.identity);
		// The monster must go under this child path of the feed prefab; Find returns null if the
		// path is missing.
		enemyObject.transform.parent = obj0.transform.Find("Container(Feeds)/Feeds");
		enemyObject.transform.localPosition = vv;
		enemyObject.transform.localScale = Vector3.one;
		
		EnemyManager enemyManager = enemyObject.GetComponent<EnemyManager>();
		enemyManager.SetHomeMode();
		enemyManager.SetPauseImage(depth);
		enemyManager.ApplyAtlasScale(1.0f);
		enemyObject.SetActive(true);
		
		GameObject flightLight = obj0.transform.Find("Container(Feeds)/FeedsLight(Vertical)").gameObject;
		// The lights are drawn at depth+2 and depth+3, so they always draw above that feed's
		// monster.
		flightLight.GetComponent<UISprite>().depth = depth+2;
		
		GameObject flightLightSphere = obj0.transform.Find("Container(Feeds)/FeedsLight(Sphere)").gameObject;
		flightLightSphere.GetComponent<UISprite>().depth = depth+3;
		
	}
	
	public void PlayCollision()
	{
		SoundManager.PlaySE("mergecollision");
	}
	
	// 魔法位置でプレハブをつくる
	public void MakeMagicPrefab()
	{
		SoundManager.PlaySE("mergecollision");
		
		Vector3 v = new Vector3(0f, 0f, 0.0f);
		GameObject obj0 = (GameObject)UnityEngine.Object.Instantiate(magicCirclePrefab,v,Quaternion.identity);
		obj0.transform.parent = effectRoot.transform;
		obj0.transform.localPosition = v;
		obj0.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
	}
	
	public void PlayGachaPlay()
	{
		SoundManager.PlaySE("gachaplay");
	}
	
	public void PlayResult()
	{
		SoundManager.PlaySE("mergeresult");
	}
	
	// レベルアップロゴを作る
	public void MakeLevelupPrefab(string sp_name = "")
	{
		SoundManager.PlaySE("playerLevelup");
		Vector3 v = new Vector3(0f, -500f, 0.0f);
		GameObject obj0 = (GameObject)Instantiate(levelupPrefab,v,Quaternion.identity);
		obj0.transform.parent = transform;
		obj0.transform.localPosition = v;
		obj0.transform.localScale = Vector3.one;
		obj0.SetActive(true);
		
		// The logo removes itself two seconds after it is made, so repeated level-ups don't pile
		// up.
		Destroy(obj0,2.0f);
		
		// With the default empty name, the prefab keeps its own sprite.
		if(sp_name != string.Empty)
		{
			UISprite sprite = obj0.GetComponent<UISprite>();
			sprite.spriteName = sp_name;
			sprite.MakePixelPerfect();
		}
	}
	
	// スキルレベルアップロゴを作る
	public void MakeSkillLevelupPrefab()
	{
		SoundManager.PlaySE("skillLvUp");
		Vector3 v = new Vector3(0f, -500f, 0.0f);
		GameObject obj0 = (GameObject)Instantiate(skillLevelupPrefab,v,Quaternion.identity);
		obj0.transform.parent = transform;
		obj0.transform.localPosition = v;
		obj0.transform.localScale = Vector3.one;
		obj0.SetActive(true);
		
		Destroy(obj0,2.0f);
	}
	
	// パラメーター設定（前）
	public void SetBeforeParam(MonsterFang fang)
	{
		this.before_level = fang.Level;
		this.before_maxlevel = fang.MaxLevel;
		this.before_hp = fang.Hp;
		this.before_attack = fang.Attack;
		this.before_defense = fang.Defense;
		this.before_plus_hp = fang.PlusHp;
		this.before_plus_attack = fang.PlusAttack;
		this.before_plus_defense = fang.PlusDefense;
		this.before_luck = fang.Luck;

		// Example: ExpNextLevel 500 and Exp 320 give 180 exp still needed; Math.Max keeps the
		// value from going negative.
		if(before_level >= before_maxlevel)
		{
			before_exp = 0;
		}
		else
		{
			before_exp = System.Math.Max(fang.ExpNextLevel-fang.Exp,0);
		}


		// Without a skill, the skill fields keep whatever values they already had.
		if(fang.Skill != null)
		{
			this.before_skilllevel = fang.SkillLevel;
			this.before_skill_level_max = fang.Skill.LevelMax;
			// Example: 30 exp of a 120 maximum gives 0.25.
			this.before_skill_exp = (1f*fang.SkillExp) / fang.Skill.GetExpMax(fang.SkillLevel);
			
			this.fskill_name = fang.Skill.Name;
			this.fskill_desc = fang.Skill.Desc;
		}

	}
	
	// パレメーター設定（後）
	public void SetAfterParam(MonsterFang fang)
	{
		this.after_level = fang.Level;
		this.after_maxlevel = fang.MaxLevel;
		this.after_hp = fang.Hp;
		this.after_attack = fang.Attack;
		this.after_defense = fang.Defense;
		this.after_plus_hp = fang.PlusHp;
		this.after_plus_attack = fang.PlusAttack;
		this.after_plus_defense = fang.PlusDefense;
		this.after_luck = fang.Luck;
		
		this.after_exp = System.Math.Max(fang.ExpNextLevel-fang.Exp,0);

		if(fang.Skill != null)
		{
			this.after_skilllevel = fang.SkillLevel;
			this.after_skill_exp = (1f*fang.SkillExp) / fang.Skill.GetExpMax(fang.SkillLevel);
		}
		
		// A changed max level, such as after a limit break, empties the bar before the gauge
		// starts.
		if(this.after_maxlevel != this.before_maxlevel )
		{
			expBar.value = 0f;
		}

	}
	
	// ベース演出開始
	public void SetRotateFeed()
	{
		SoundManager.PlaySE("gachaplay");
	}
	
	// ベースの強化の演出開始
	public void SetBaseUpStart()
	{
		MonsterManager monsterManager = MonoSingleton<HomeManager>.instance._monsterManager;
		// Limit-break merges skip the base-up sound.
		if (monsterManager.IsLimitBreakMerge)
		{
			return;
		}

		SoundManager.PlaySE("mergeBaseUp");
	}
	
	public void SetBaseUpStop()
	{
		SoundManager.PlaySE("item_wall");
	}
	
	// 結果モンスターをアニメ方向に向ける
	public void SetAnimateResultMonster()
	{
		// Uses the base monster made by SetMonster, so it needs a positive base number there.
		EnemyManager em = this.enemyObject.GetComponent<EnemyManager>();
		em.SetStop(false);
		em.SetDirection(DIRECTION.SOUTH, false);
		
		// Shows the before-values against the new max level while the gauge animates toward the
		// after-values.
		this.labelParamLevel.text = string.Empty + this.before_level + "/" + this.after_maxlevel;
		this.labelParamHP.text = string.Empty + this.before_hp;
		this.labelParamAttack.text = string.Empty + this.before_attack;
		this.labelParamDefense.text = string.Empty + this.before_defense;
		this.labelLuck.text = string.Empty + this.before_luck;
		
		this.skillExpBar.value = (this.fskill_name != string.Empty) ? this.before_skill_exp : 0f;
		
		labelStatusPlusHP.text = (before_plus_hp > 0) ? "(+"+before_plus_hp+")" : string.Empty;
		labelStatusPlusAttack.text = (before_plus_attack > 0) ? "(+"+before_plus_attack+")" : string.Empty;
		labelStatusPlusDefense.text = (before_plus_defense > 0) ? "(+"+before_plus_defense+")" : string.Empty;
		
		// When no level is gained, the final bonus stats and luck show now, and any luck gain is
		// shown in green.
		if (now_level == achieveLevel)
		{
			labelStatusPlusHP.text = (after_plus_hp > 0) ? "(+"+after_plus_hp+")" : string.Empty;
			labelStatusPlusAttack.text = (after_plus_attack > 0) ? "(+"+after_plus_attack+")" : string.Empty;
			labelStatusPlusDefense.text = (after_plus_defense > 0) ? "(+"+after_plus_defense+")" : string.Empty;
			
			if(after_luck > before_luck)
			{
				labelLuck.text = string.Empty + after_luck + " [00FF00](+" + (after_luck-before_luck) + ")";
			}
			else
			{
				labelLuck.text = string.Empty + after_luck;
			}
		}
		
		this.labelPlusHP.text = string.Empty;
		this.labelPlusAttack.text = string.Empty;
		this.labelPlusDefense.text = string.Empty;
		
		// Growth without the bonus part. Example: HP going from 100 to 150 while the bonus HP goes
		// from 10 to 20 shows +40.
		int hp_up = after_hp - before_hp - (after_plus_hp - before_plus_hp);
		int atk_up = after_attack - before_attack - (after_plus_attack - before_plus_attack);
		int def_up = after_defense - before_defense - (after_plus_defense - before_plus_defense);
		
		this.labelPlusHP.text = (hp_up > 0) ? "+" + hp_up : string.Empty;
		this.labelPlusAttack.text = (atk_up > 0) ? "+" + atk_up : string.Empty;
		this.labelPlusDefense.text = (def_up > 0) ? "+" + def_up : string.Empty;
		
		this.labelFangSkillName.text = fskill_name;
		this.labelFangSkillDesc.text = fskill_desc;
	}
	
	public void LoadMonster(int enemy_no)
	{
		// A cached number returns at once without touching IsLoading.
		if(enemyPrefab[enemy_no] != null)
		{
			return;
		}

		this.IsLoading = true;
		EnemyManager.LoadAsync(enemy_no, delegate(UnityEngine.GameObject eo)
		{
			if (eo != null)
			{
				// The loaded object is kept under this manager at zero scale and is used only as a
				// template for Instantiate.
				eo.GetComponent<EnemyManager>().SetHomeMode();
				eo.transform.parent = this.transform;
				eo.transform.localScale = Vector3.zero;
				eo.transform.localPosition = Vector3.zero;
				enemyPrefab[enemy_no] = eo;
			}
			// Cleared even when the load returned null, in which case the cache slot stays empty.
			this.IsLoading = false;
		});
	}
	
	// 真成完了してジュエルが変化した
	public void MakeDialogJewelChange()
	{
		// Creates the dialog asynchronously and opens it once it exists; the value the dialog
		// returns is ignored.
		ResourceCache.CreateAsComponent<GenericDialog>("Home/DialogCompleteChangeJewel").Subscribe(delegate(GenericDialog dialog)
		{
			dialog.Open().Subscribe(delegate(int n)
			{
			});
		});
	}
}
