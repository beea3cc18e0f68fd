/*
 * Drives the player character's on-screen look: its body sprite, the sword and shield overlays,
 * hit and damage effects, status effects, the companion monster sprites and several on-screen
 * buttons. Callers start an animation with a Set method, which only sets a flag, a start time and
 * a frame counter. Update then runs at most one anime method per frame, chosen by a fixed
 * priority, until that method clears its own flag. Sprite names are built from a prefix, a motion,
 * a two-letter direction code and a frame number. The sword and shield overlays reuse the body's
 * sprite name with "player_" removed, so they must be refreshed whenever the body sprite changes.
 * playerDirection, animName, animNo and animDurationTime are shared by nearly every animation.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using RogueLib;
using RenriRia.CS;

public class PlayerDispManager : MonoSingleton<PlayerDispManager> {

	/******************************/
	// Min
	/******************************/
	private const float anime_duration_time = 0.033333f;

	/******************************/
	// Public
	/******************************/
	// UI
	public UISprite		_spritePlayer;
	/// <summary>
	/// Sword and shield overlays, drawn at swordDepth and shieldDepth so that one of them can sit
	/// in front of the other.
	/// </summary>
	public UISprite		_spriteSword;
	public UISprite		_spriteShield;
	public GameObject	effectAttackPrefab;
	public GameObject	effectHitPrefab;

	private bool				is_make_hit;
	private float				makeHitStartTime;

	/// <summary>
	/// Delay that Update waits, once is_make_hit is set, before it spawns the hit effect in the
	/// idle branch.
	/// </summary>
	private float				makeHitDurationTime = 0.005f; // (秒)攻撃モーション直後，当たるまでの時間

	/// <summary>
	/// Idle frame selector that flips between 0 and 1; sprite names add 1 to it, so it picks the
	/// "_1" or "_2" frame.
	/// </summary>
	private int					animNo = 0;
	private float				animStartTime;

	/// <summary>
	/// Equipment image ids: -1 means not set yet, 0 means none (the overlay is hidden), and a
	/// positive value picks an atlas in SetEquip.
	/// </summary>
	private int					swordNo = -1;
	private int					shieldNo = -1;

	private int					swordDepth = 11;//HipAttack時12
	private int					shieldDepth = 12;//HipAttack時11

	private string				name_prefix = "player";
	private string				animName = "_move_BC_";
	/// <summary>
	/// Seconds per frame for the frame-stepped animations; each Set method changes it, and it goes
	/// back to 0.4 when an animation ends.
	/// </summary>
	private float				animDurationTime = 0.4f;

	/// <summary>
	/// playerDirection is the facing that is actually drawn, and setDirection is the requested one;
	/// Update copies the requested facing over only in its idle branch, and only then rebuilds
	/// animName and the layer depths.
	/// </summary>
	private DIRECTION			playerDirection;
	private DIRECTION			setDirection;

	public GameManager			_gameManager;

	// 攻撃用
	private bool				is_attack		= false;
	private bool				is_suburi		= false;
	/// <summary>
	/// Index into attackAnimeName, computed from elapsed time in steps of about 1/30 s, not from
	/// frames rendered.
	/// </summary>
	private int					attack_anime_counter;
	private float				attack_anime_start_time;
	/// <summary>
	/// Frame names for the south-facing attack; animeAttack puts name_prefix in front and swaps
	/// "_BC_" for the current direction code.
	/// </summary>
	public string[]				attackAnimeName		= new string[15];
	/// <summary>
	/// Pixel offset of the body for each attack frame, pushed out along the facing; animeAttack
	/// halves it for a practice swing.
	/// </summary>
	public float[]				attackAnimeDistance	= new float[15];
	/// <summary>
	/// Last frame name applied, so the sprite is only reassigned when the frame changes.
	/// </summary>
	private string				playerAttackAnimName = string.Empty;

	public UIAtlas[]			AtlasShield		= new UIAtlas[10];

	// 混乱状態エフェクト
	public GameObject			effectConfuse;
	private bool				is_confuse		= false;

	// ダメージ用
	public GameObject			effectDamage;
	public GameObject			effectDamageMiss;
	public GameObject			effectCriticalDamage;


	// 魔獣入手用
	public GameObject			spriteFangGet;

	// 状態異常エフェクト
	public GameObject			effectSweat;
	public GameObject			flyingBraveCharge;
	public GameObject			gearLock;

	public bool					is_fadein		= true;

	// 睡眠エフェクト用
	private bool				is_sleep		= false;

	// 読むアニメ用
	private bool				is_read			= false;
	private int					anime_read_counter;

	//　飲むアニメ用
	private bool				is_drink		= false;
	private int					anime_drink_counter;

	// 魔獣入手用
	private bool				is_get			= false;
	private int					anime_get_counter;

	// フェイントアニメ
	private bool				is_swing		= false;
	private int					anime_swing_counter;
	public	string[]			swingAnimeName	= new string[15];
	private string				playerSwingAnimName = string.Empty;
	private float				anime_swing_start_time;

	// 投擲アニメ
	private bool				is_arrow		= false;
	private int					anime_arrow_counter;
	public  string[]			arrowAnimeName	= new string[15];
	private string				playerArrowAnimName = string.Empty;
	private float				anime_arrow_start_time;

	// ダメージ演出
	private bool				is_damage		= false;
	private int					anime_damage_counter;
	private float				anime_damage_start_time;

	// ワープ演出
	private bool				is_warp			= false;
	private int					anime_warp_counter;
	/// <summary>
	/// Counts the steps of the spinning fade-in; animeFadeIn ends it at 15.
	/// </summary>
	private int					anime_fadein_counter;

	// 状態使用フランクの場合
	private int					monsterStatus = 0;

	private bool				is_sweat		= false;

	/********/
	// 魔獣
	/********/
	private GameObject			enemyPrefab;

	// 天羅居合斬りスプライトアニメ
	private bool				is_slash		= false;
	private int					anime_slash_counter;
	private float				anime_slash_start_time;

	// 方向指示用
	public UISprite				spriteDirectionArrow;
	public UISprite				spriteDirectionCursor;

	// スキップアイコン
	public UISprite				spriteSkipIcon;
	private bool				is_skip_icon	= false;

	// 投擲
	private bool				is_throw		= false; // 投擲アニメ
	private int					throw_anime_counter;
	private float				throw_anime_start_time;

	// ロードイベント用
	public GameObject			_loadEventItem;

	// ナナメ禁止メッセージ表示
	public GameObject			objNanameArrow;

	// 方向指定メッセージ表示
	public GameObject			objChangeDirArrow;

	// 階段部屋自動移動ボタン
	public GameObject			buttonAutoMove;

	/// <summary>
	/// Attack length in frames; SetAttack sets 15, or a longer value when fang bursts are chained.
	/// </summary>
	private int					attackAnimeCountMax;
	/// <summary>
	/// When set, IsAnimation reports false, so callers do not wait for the current motion; each Set
	/// method resets it from its no_wait argument.
	/// </summary>
	private bool				is_no_anim_wait = false;

	private StatusIconManager	iconManager = null;

	/// <summary>
	/// プレイヤーの下ににゅゅっと現れる四角いスプライトオブジェクト。
	/// </summary>
	public GameObject			spriteSquare;

	/// <summary>
	/// 1/4に分割アタック間の時間(フレーム数 1/30(0.03333...)秒*)
	/// </summary>
	public int BurstAttackInterval = 12;

	/// <summary>
	/// 天羅時のプレイヤー半透明四角スプライトの表示可否
	/// </summary>
	public bool isShowSquare = true;

	/// <summary>
	/// Body sprite depth saved by SetWarp before it raises the depth to 50; EndWarp puts it back.
	/// </summary>
	private int					saveDisp;

	// 再ワープ処理用
	private int					warpBeforeX;
	/// <summary>
	/// Map position recorded when the warp started, or -1 for a warp out; exposed through
	/// WarpBeforeX and WarpBeforeY.
	/// </summary>
	private int					warpBeforeY;

	/// <summary>
	/// While is_dead is set, Update runs only the death animation and skips every other branch.
	/// </summary>
	private bool is_dead;
	private bool is_slip;

	private bool is_invisible;

	/// <summary>
	/// 魔獣同時発動用スプライトオブジェクト配列
	/// </summary>
	public EnemyManager[] _enemyManager = new EnemyManager[3];
	/// <summary>
	/// 3匹目の魔獣
	/// </summary>
	public int activeFangNo = -1;

	public bool IsDamage {
		get {
			return is_damage;
		}
	}

	/// <summary>
	/// Setup runs as a coroutine and polls every frame until each asynchronous load has arrived.
	/// Until then spriteSquare stays null, so Update returns early and nothing animates. The player
	/// atlas is loaded only after the square exists, and SetBrave runs only after both loads.
	/// </summary>
	private IEnumerator Start() {
		ResourceCache.Create<GameObject>( "BraveCursor" ).Subscribe( obj => {
			spriteSquare = obj;
			spriteSquare.transform.SetParent( transform );
			spriteSquare.transform.localPosition = new Vector3( 0, -40 );
			spriteSquare.transform.localScale = Vector3.one;
		});
		while ( spriteSquare == null ) {
			yield return 0;
		}
		ResourceCache.CreateAsComponent<UIAtlas>( "PlayerAtlas" ).Subscribe( obj => {
			_spritePlayer.atlas = obj;
			_spritePlayer.width = 216;
			_spritePlayer.height = 216;
		});
		while ( _spritePlayer.atlas == null ) {
			yield return 0;
		}
		// isShowSquare starts true, so this call sees a change and plays the brave-out animation,
		// which hides the square at startup.
		SetBrave( false );
		animStartTime				= Time.time;
		playerDirection				= DIRECTION.NONE;
		setDirection				= DIRECTION.SOUTH;
		iconManager = transform.FindChild( "Sprite(StatusIcon)" ).gameObject.GetComponent<StatusIconManager>();
		iconManager.Mode = StatusIconManager.MODE.PLAYER;

		// The burst setting is read only after user data is ready. With the fast option, chained
		// burst attacks are 6 frames apart (about 0.2 s) instead of 12 (about 0.4 s).
		while ( Singleton<UserData>.Instance == null || !Singleton<UserData>.Instance.IsReady ) {
			yield return 0;
		}
		
		if ( RenriRia.CS.PlayerPrefs.GetBool( "setting_burst_fast_attack", false ) ) {
			// より速くする設定
			BurstAttackInterval = 6;
		} else {
			BurstAttackInterval = 12;
		}

		SetDranButton(0);
	}
	/// <summary>
	/// Asks the master data for the current sword and shield image ids and passes them to SetEquip,
	/// which ignores ids that have not changed.
	/// </summary>
	public void UpdateArmament() {
		int sword, shield;
		Master.PlayerElementInfo.GetArmamentImageId( out sword, out shield );
		SetEquip( sword, shield );

	}
	/// <summary>
	/// Early exits come first: death, game over, an unloaded square, then the fade-in and slash
	/// animations, which run even before the player object exists. After that, the status overlays
	/// are synced with the player's state every frame. At most one motion animation then runs, in
	/// the order of the if-chain below. A damage motion therefore cuts across an attack, and an
	/// attack hides sleep.
	/// </summary>
	void Update() {
		if ( is_dead ) {
			animeDead();
			return;
		}
		if ( _gameManager.IsGameOver() ) {
			return;
		}
		if ( spriteSquare == null ) {
			return;
		}
		if (is_fadein) {
			animeFadeIn();
			return;
		}
		if (is_slash) {
			animeSlash();
			return;
		}
			
		if ( RogueLib.PlayerManager.Instance == null ) {
			return;
		}
		PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;
		if ( player == null ) {
			return;
		}
		
		// Sleep is lifted as soon as the player may not sleep, even during another animation,
		// because this runs before the animation chain.
		if ( player.DoNotSleep ) {
			UnsetSleep();
		}
		if ( _gameManager._uiController.IsSkipButtonPress() ) {
			SetSkipIcon();
		} else {
			UnsetSkipIcon();
		}
		
		if ( player.IsInvisible ) {
			SetInvisible();
		} else {
			UnsetInvisible();
		}

		if(is_damage) {
			animeDamage();
		} else if(is_attack) {
			animeAttack();
		} else if(is_sleep) {
			animeSleep();
		} else if(is_read) {
			animeRead();
		} else if(is_drink) {
			animeDrink();
		} else if(is_swing) {
			animeSwing();
		} else if(is_arrow) {
			animeArrow();
		} else if(is_warp) {
			animeWarp();
		} else if(is_throw) {
			animeThrow();
		} else if(is_get) {
			animeGet();
		} else if (is_slip) {
			animeSlip();
		} else {
			// Idle branch. The sweat marker appears only while satiety is 0, no brave chain is
			// running and the fairy dialog is closed.
			if ( player.satiety == 0 && player.braveChainCount == 0 && !MonoSingleton<GameManager>.instance.fairyDialog.gameObject.activeSelf ) {
				SetSweat();
			} else {
				UnsetSweat();
			}

			// A new facing rebuilds animName and the layer depths. Facing west or any left
			// diagonal puts the sword at 11 under the shield at 12, and facing east or any right
			// diagonal swaps them. North and south keep whatever depths the last sideways facing
			// left.
			if(playerDirection != setDirection) {
				playerDirection = setDirection;
				switch(playerDirection) {
				case DIRECTION.NORTH:
					animName = name_prefix + "_move_TC_";
					break;
				case DIRECTION.SOUTH:
					animName = name_prefix + "_move_BC_";
					break;
				case DIRECTION.WEST:
					animName = name_prefix + "_move_ML_";
					shieldDepth = 12;
					swordDepth = 11;
					break;
				case DIRECTION.EAST:
					animName = name_prefix + "_move_MR_";
					shieldDepth = 11;
					swordDepth = 12;
					break;
				case DIRECTION.NORTHWEST:
					animName = name_prefix + "_move_TL_";
					shieldDepth = 12;
					swordDepth = 11;
					break;
				case DIRECTION.SOUTHWEST:
					animName = name_prefix + "_move_BL_";
					shieldDepth = 12;
					swordDepth = 11;
					break;
				case DIRECTION.NORTHEAST:
					animName = name_prefix + "_move_TR_";
					shieldDepth = 11;
					swordDepth = 12;
					break;
				case DIRECTION.SOUTHEAST:
					animName = name_prefix + "_move_BR_";
					shieldDepth = 11;
					swordDepth = 12;
					break;
				}
				_spritePlayer.spriteName = animName + (animNo+1);
				// Equipment atlases use the body's frame names without "player_", for example
				// "player_move_ML_1" becomes "move_ML_1".
				string equipPrefix = _spritePlayer.spriteName.Replace( "player_", string.Empty );
				_spriteSword.spriteName = equipPrefix;
				_spriteSword.depth = swordDepth;
				_spriteShield.spriteName = equipPrefix;
				_spriteShield.depth = shieldDepth;
			} else {
				// With no change of facing, the walk cycle toggles between frame 1 and frame 2
				// every animDurationTime, 0.4 s by default.
				if(animStartTime + animDurationTime < Time.time) {
					animStartTime = Time.time;
					animNo ^= 1;
					_spritePlayer.spriteName = animName + (animNo+1);
				string equipPrefix = _spritePlayer.spriteName.Replace( "player_", string.Empty );
					_spriteSword.spriteName = equipPrefix;
					_spriteSword.depth = swordDepth;
					_spriteShield.spriteName = equipPrefix;
					_spriteShield.depth = shieldDepth;
				}
			}
			
			// Fires the pending hit effect once, after makeHitDurationTime has passed since
			// makeHitStartTime, and then clears the flag.
			if(is_make_hit && (makeHitStartTime + makeHitDurationTime < Time.time)) {
				makeHitEffect();
				is_make_hit = false;
			}
		}
	}
	/**************************/
	// 向きを設定する
	/**************************/
	public void SetDirection(DIRECTION dir) {
		// The auto-move button is re-evaluated only when the requested facing actually changes.
		// The facing itself is passed on at once to every loaded fang sprite, while the player's
		// own sprite only turns on the next idle frame in Update.
		if (setDirection != dir) {
			CheckAutoMoveAvailable();
		}
		setDirection = dir;
		for ( int i = 0; i < 3; i++ ) {
			if ( _enemyManager[i] != null ) {
				_enemyManager[i].SetDirection( dir );
			}
		}
	}
	/**************************/
	// 向きを取得する
	/**************************/
	public DIRECTION GetDirection() {
		// Returns the facing that is drawn, not the one just requested. Right after SetDirection,
		// or after SetFadeIn or SetSlash reset it to NONE, the value lags until Update's idle
		// branch runs.
		return playerDirection;
	}
	/**************************/
	// 攻撃モーション開始（フラグ設定のみ）
	/**************************/
	public void SetAttack(bool is_effect, bool suburi=false, int burst_count=0, int no_wait=0) {
		// The sword-swipe effect spawns only when it is requested and a sword is equipped (swordNo
		// above 0).
		is_no_anim_wait = no_wait > 0;

		is_attack				= true;
		is_suburi				= suburi;
		attack_anime_counter	= 0;
		attack_anime_start_time = Time.time;

		PlayerClass player = PlayerManager.Instance.playerClass;

		//　エフェクトを表示するか
		if(is_effect && swordNo > 0) {
			makeAttackEffect();
		}

		// For each of the first burst_count fang slots that hold a fang and have bursted, the
		// attack is stretched to end with that slot's strike. With an interval of 12 and three
		// bursted slots, the length becomes 12, 24 and then 36 frames (about 1.2 s).
		attackAnimeCountMax = 15;
		for ( int i = 0; i < burst_count; i++ ) {
			MonsterFang fang = PlayerManager.Instance.playerClass.equippedFangs[i].fang;
			if ( fang != null && player.equippedFangs[i].bursted ) {
				attackAnimeCountMax = BurstAttackInterval * (i+1);
				// Each fang sprite strikes at interval × (slot + 1) frames. Its effect is spawned
				// after 0.23 s plus the same time in seconds: 0.63 s, 1.03 s and 1.43 s for slots
				// 0 to 2 at interval 12. The effect name is built from the slot, for example
				// "27_EffectBurstAttack1" for slot 0.
				if ( _enemyManager[i] != null  ) {
					_enemyManager[i].SetDirection( GetDirection(), true );
					_enemyManager[i].SetAttack( false, BurstAttackInterval*(i+1), true );
					int no = i; // クロージャでi参照すると時間経過時はi=3となってしまう
					MonoSingleton<GameEffectCreator>.instance.Delay( 0.23f + ( i + 1 ) * ( BurstAttackInterval/30f ), delegate {
						MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot( string.Empty + (27+no) + "_EffectBurstAttack" + (no + 1), Vector3.one, delegate( GameObject effect ) {
							// The effect is placed 100 units out along the facing at the moment it
							// fires. Y is negated because map rows grow downward while screen Y
							// grows upward.
							POINT attackVec = playerDirection.ToPos();
							effect.transform.localPosition = new Vector3( attackVec.x * 100, -attackVec.y * 100 ); 
						});
					} );
				}
			}
		}
	}
	/// <summary>
	/// Integer form of SetAttack for script callers: any value above 0 counts as true.
	/// </summary>
	public void SetAttackLua( int effect, int suburi=0, int burst_count=0, int no_wait=0 ) {
		SetAttack( effect>0, suburi>0, burst_count, no_wait );
	}
	/**************************/
	// 攻撃モーション
	/**************************/
	private void animeAttack() {
		// The frame is drawn only while the counter indexes attackAnimeName. When a burst
		// stretches attackAnimeCountMax past the array length, the last frame and offset simply
		// stay on screen until the end.
		if(attack_anime_counter < attackAnimeName.Length) {
			if(playerAttackAnimName != name_prefix + attackAnimeName[attack_anime_counter]) {
				playerAttackAnimName = name_prefix + attackAnimeName[attack_anime_counter];
				string tmp = name_prefix + attackAnimeName[attack_anime_counter];
				switch(playerDirection) {
				case DIRECTION.NORTH:
					tmp = tmp.Replace("_BC_", "_TC_");
					break;
				case DIRECTION.SOUTH:
					break;
				case DIRECTION.WEST:
					tmp = tmp.Replace("_BC_", "_ML_");
					break;
				case DIRECTION.EAST:
					tmp = tmp.Replace("_BC_", "_MR_");
					break;
				case DIRECTION.NORTHWEST:
					tmp = tmp.Replace("_BC_", "_TL_");
					break;
				case DIRECTION.SOUTHWEST:
					tmp = tmp.Replace("_BC_", "_BL_");
					break;
				case DIRECTION.NORTHEAST:
					tmp = tmp.Replace("_BC_", "_TR_");
					break;
				case DIRECTION.SOUTHEAST:
					tmp = tmp.Replace("_BC_", "_BR_");
					break;
				}
				_spritePlayer.spriteName = tmp;
				string equipPrefix = _spritePlayer.spriteName.Replace( "player_", string.Empty );
				_spriteSword.spriteName = equipPrefix;
				_spriteSword.depth = swordDepth;
				_spriteShield.spriteName = equipPrefix;
				_spriteShield.depth = shieldDepth;
			}
			// The body is pushed out along the facing; a diagonal moves the full distance on both
			// axes. With a distance of 20 facing northeast, the body sits at (20, 20).
			Vector3 attackPosition = new Vector3(0,0,0);
			float attackDistance = attackAnimeDistance[attack_anime_counter];
			if(is_suburi) {
				attackDistance = attackDistance * 0.5f;
			}
			switch(playerDirection) {
			case DIRECTION.NORTH:
				attackPosition = new Vector3(0, attackDistance, 0);
				break;
			case DIRECTION.SOUTH:
				attackPosition = new Vector3(0, -attackDistance, 0);
				break;
			case DIRECTION.WEST:
				attackPosition = new Vector3(-attackDistance, 0, 0);
				break;
			case DIRECTION.EAST:
				attackPosition = new Vector3(attackDistance, 0, 0);
				break;
			case DIRECTION.NORTHWEST:
				attackPosition = new Vector3(-attackDistance, attackDistance, 0);
				break;
			case DIRECTION.SOUTHWEST:
				attackPosition = new Vector3(-attackDistance, -attackDistance, 0);
				break;
			case DIRECTION.NORTHEAST:
				attackPosition = new Vector3(attackDistance, attackDistance, 0);
				break;
			case DIRECTION.SOUTHEAST:
				attackPosition = new Vector3(attackDistance, -attackDistance, 0);
				break;
			}
			_spritePlayer.transform.localPosition = attackPosition;
		}

		// The counter is recomputed after drawing, so SetAttack's reset to 0 shows frame 0 first.
		// 0.1 s after the start it reads floor(0.1 / 0.033333) = 3.
		attack_anime_counter = Mathf.FloorToInt((Time.time - attack_anime_start_time)/anime_duration_time);
		// At the end, the idle frame, the equipment names and the body position are restored, and
		// the flag is cleared so that Update falls back to idle.
		if(attack_anime_counter >= attackAnimeCountMax) {
			_spritePlayer.spriteName = animName + (animNo+1);
			string equipPrefix = _spritePlayer.spriteName.Replace( "player_", string.Empty );
			_spriteSword.spriteName = equipPrefix;
			_spriteSword.depth = swordDepth;
			_spriteShield.spriteName = equipPrefix;
			_spriteShield.depth = shieldDepth;
			_spritePlayer.transform.localPosition = Vector3.zero;
			is_attack = false;
		}
	}
	/**************************/
	// 攻撃エフェクト作成
	/**************************/
	private void makeAttackEffect() {
		// Spawns the swipe effect at the player's origin at double scale, parented to this object,
		// and passes it the drawn facing.
		Vector3 generatePosition = new Vector3(0, 0, 0);
		GameObject attackEffect
			= (GameObject)Instantiate(effectAttackPrefab, generatePosition, Quaternion.identity);
		attackEffect.transform.parent = transform;
		attackEffect.transform.localPosition = generatePosition;
		attackEffect.transform.localScale = new Vector3( 2, 2, 2);
		attackEffect.GetComponent<EffectAttackManager>().SetDirection(playerDirection);
	}
	/**************************/
	// ポカポカ叩くエフェクト作成
	/**************************/
	private void makeHitEffect() {
		// The hit effect appears 88 units out along the facing; with no facing (NONE) it stays at
		// the origin.
		float offset = 88f;
		Vector3 generatePosition = new Vector3(0, 0, 0);
		switch(playerDirection) {
		case DIRECTION.NORTH:
			generatePosition = new Vector3(0, offset, 0);
			break;
		case DIRECTION.SOUTH:
			generatePosition = new Vector3(0, -offset, 0);
			break;
		case DIRECTION.WEST:
			generatePosition = new Vector3(-offset, 0, 0);
			break;
		case DIRECTION.EAST:
			generatePosition = new Vector3(offset, 0, 0);
			break;
		case DIRECTION.NORTHWEST:
			generatePosition = new Vector3(-offset, offset, 0);
			break;
		case DIRECTION.SOUTHWEST:
			generatePosition = new Vector3(-offset, -offset, 0);
			break;
		case DIRECTION.NORTHEAST:
			generatePosition = new Vector3(offset, offset, 0);
			break;
		case DIRECTION.SOUTHEAST:
			generatePosition = new Vector3(offset, -offset, 0);
			break;
		}

		GameObject hitEffect
			= (GameObject)Instantiate(effectHitPrefab, generatePosition, Quaternion.identity);
		hitEffect.transform.parent = transform;
		hitEffect.transform.localPosition = generatePosition;
		hitEffect.transform.localScale = new Vector3( 0.7f, 0.7f, 0.7f );
	}
	/**************************/
	// 武器と盾を装備する
	/**************************/
	public void SetEquip(int sword, int shield) {
		// A value of -1 leaves that slot unchanged, and an unchanged id is skipped. Id 0 hides the
		// overlay, and any other id loads an atlas such as "ArmAnimation0007Atlas" for id 7, tied
		// to this object's lifetime. The load callback checks that the id is still current, so a
		// slow load cannot overwrite a newer choice.
		if(sword > -1 && swordNo != sword) {
			swordNo = sword;
			if ( swordNo == 0 ) {
				_spriteSword.gameObject.SetActive( false );
			} else {
				string fileName = string.Format( "ArmAnimation{0:D4}Atlas", sword );
				ResourceCache.LoadAndRefCountAsComponent<UIAtlas>( fileName, gameObject ).Subscribe( atlas => {
					if ( swordNo == sword ) {
						_spriteSword.gameObject.SetActive(true);
						_spriteSword.atlas = atlas;
					}
				});
			}
		}
		if(shield > -1 && shieldNo != shield) {
			shieldNo = shield;
			if ( shieldNo == 0 ) {
				_spriteShield.gameObject.SetActive( false );
			} else {
				string fileName = string.Format( "ArmAnimation{0:D4}Atlas", shield );
				ResourceCache.LoadAndRefCountAsComponent<UIAtlas>( fileName, gameObject ).Subscribe( atlas => {
					if ( shieldNo == shield ) {
						_spriteShield.gameObject.SetActive(true);
						_spriteShield.atlas = atlas;
					}
				});

			}
		}
	}
	/**************************/
	// 就寝モーション
	/**************************/
	private void animeSleep() {
		// Toggles between the two sleep frames at the idle pace and keeps the equipment hidden.
		if(animStartTime + animDurationTime < Time.time) {
			animStartTime = Time.time;
			animNo ^= 1;
			_spritePlayer.spriteName = "player_sleep_" + (animNo+1);
			hiddenEquipment();
		}
	}
	/**************************/
	// 就寝モーション開始（フラグ設定のみ）
	/**************************/
	public void SetSleep(float wait = 0) {
		// 起こされるまで寝てる状態
		if(wait > 0) {
			// With a delay, the sleep starts later through startWaitSleep, which calls this method
			// again with no delay. Repeated calls while already asleep do nothing.
			StartCoroutine( startWaitSleep( wait ) );
		} else {
			if(!is_sleep) {
				_spritePlayer.spriteName = "player_sleep_" + (animNo+1);
				is_sleep = true;
				hiddenEquipment();
			}
		}
	}
	/// <summary>
	/// Restores the current walk frame and the equipment, but only if the player was asleep.
	/// </summary>
	public void UnsetSleep() {
		if(is_sleep) {
			_spritePlayer.spriteName = animName + (animNo+1);
			is_sleep = false;
			showEquipment();
		}
	}
	/// <summary>
	/// Waits the given number of seconds, then enters sleep through the no-delay path.
	/// </summary>
	private IEnumerator startWaitSleep(float wait) {
		yield return new WaitForSeconds(wait);
		SetSleep();
	}
	/**************************/
	// ワープ演出
	/**************************/
	private void animeWarp() {
		// Spins the body through four facings, one step every animDurationTime (0.1 s during a
		// warp). The counter is incremented before the modulo, so the order is east, north, west,
		// south, and so on.
		if(animStartTime + animDurationTime < Time.time) {
			animStartTime = Time.time;
			anime_warp_counter++;
			switch(anime_warp_counter % 4) {
			case 0:
				_spritePlayer.spriteName = "player_move_BC_1";
				break;
			case 1:
				_spritePlayer.spriteName = "player_move_MR_1";
				break;
			case 2:
				_spritePlayer.spriteName = "player_move_TC_1";
				break;
			case 3:
				_spritePlayer.spriteName = "player_move_ML_1";
				break;
			}
		}
	}
	/// <summary>
	/// Warp state and start position for outside callers; the position stays valid after EndWarp
	/// until the next SetWarp.
	/// </summary>
	public bool IsWarp {
		get {
			return is_warp;
		}
	}
	public int WarpBeforeX {
		get {
			return warpBeforeX;
		}
	}
	public int WarpBeforeY {
		get {
			return warpBeforeY;
		}
	}
	/**************************/
	// ワープ演出モーション開始（フラグ設定のみ）
	/**************************/
	public void SetWarpOut() {
		// Warp with no origin cell: both coordinates are recorded as -1.
		SetWarp( -1, -1 );
	}
	/// <summary>
	/// Starts the warp: plays the sound, hides the equipment, the auto-move button, the direction
	/// arrow and the square, and tweens this object from y 40 up to y 640. The depth is raised to
	/// 50 so the player draws above the map during the lift; EndWarp undoes each of these steps.
	/// </summary>
	public void SetWarp(int x, int y) {
		SoundManager.PlaySE("teleport");
		warpBeforeX = x;
		warpBeforeY = y;

		_spritePlayer.spriteName = "player_move_BC_" + (animNo+1);
		is_warp					 = true;
		anime_warp_counter		 = 0;
		animStartTime			 = Time.time;
		animDurationTime		 = 0.1f;
		hiddenEquipment();
		SetAutoMoveButton(false);
		spriteDirectionArrow.gameObject.SetActive(false);
		spriteSquare.SetActive(false);
		gameObject.GetComponent<TweenPosition>().from = new Vector3( 0, 40f, 0 );	// アニメーション階段登りで少しだけ横に寄ってる場合の戻しのために定義し直す
		gameObject.GetComponent<TweenPosition>().to = new Vector3( 0, 640f, 0 );
		gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		gameObject.GetComponent<TweenPosition>().PlayForward();

		saveDisp = _spritePlayer.depth;
		_spritePlayer.depth = 50;
	}
	/// <summary>
	/// Ends the warp and puts the player back at (0, 40). The square, the arrow, the depth and the
	/// equipment come back. Any dungeon-exit effects left on the map effect root are deactivated.
	/// </summary>
	public void EndWarp() {
		if ( is_get ) {
			// 取得演出中はアニメ、位置ともに終了しない
			// animeGetのTweenPositionの終了関数で後処理をするので
			return;
		}

		is_warp					= false;
		animDurationTime		= 0.4f;
		animStartTime			= Time.time;
		animNo ^= 1;
		// The sprite is set before showEquipment because that method takes the equipment names
		// from the current body sprite.
		_spritePlayer.spriteName = animName + (animNo+1);
		showEquipment();

		gameObject.transform.localPosition = new Vector3(0, 40f, 0);
		spriteDirectionArrow.gameObject.SetActive(true);
		spriteSquare.SetActive(true);
		_spritePlayer.depth = saveDisp;

		GameObject[] effects = Util.FindNames( MonoSingleton<GameManager>.instance._mapEffectRoot, "02_EffectDungeonOut(Clone)" );
		if ( effects != null ) {
			foreach ( GameObject effect in effects ) {
				effect.SetActive( false );
			}
		}
	}
	
	/**************************/
	// 読むモーション
	/**************************/
	private void animeRead() {
		// Toggles the reading frames every animDurationTime (0.1 s). The animation ends once more
		// than 5 toggles have passed, so six steps, about 0.6 s.
		if(animStartTime + animDurationTime < Time.time) {
			animStartTime = Time.time;
			animNo ^= 1;
			_spritePlayer.spriteName = "player_read_" + (animNo+1);
			anime_read_counter++;
		}
		if(anime_read_counter > 5) {
			is_read					= false;
			animDurationTime		= 0.4f;
			animStartTime			= Time.time;
			animNo ^= 1;
			_spritePlayer.spriteName = animName + (animNo+1);
			showEquipment();
		}
	}
	/**************************/
	// 読むモーション開始（フラグ設定のみ）
	/**************************/
	public void SetRead(int no_wait=0) {
		// Starts the reading motion at a 0.1 s pace and hides both overlays directly, which has
		// the same effect as hiddenEquipment.
		is_no_anim_wait = no_wait > 0;
		_spritePlayer.spriteName = "player_read_" + (animNo+1);
		is_read					= true;
		animDurationTime		= 0.1f;
		animStartTime			= Time.time;
		anime_read_counter		= 0;
		_spriteSword.gameObject.SetActive( false );
		_spriteShield.gameObject.SetActive( false );
	}
	/**************************/
	// 薬草食ベ演出
	/**************************/
	private void animeDrink() {
		// Same timing as reading: six 0.1 s toggles, then the idle frame and the equipment return.
		if(animStartTime + animDurationTime < Time.time) {
			animStartTime = Time.time;
			animNo ^= 1;
			_spritePlayer.spriteName = "player_drink_" + (animNo+1);
			anime_drink_counter++;
		}
		if(anime_drink_counter > 5) {
			is_drink				= false;
			animDurationTime		= 0.4f;
			animStartTime			= Time.time;
			animNo ^= 1;
			_spritePlayer.spriteName = animName + (animNo+1);
			showEquipment();
		}
	}
	/**************************/
	// 薬草食ベ演出
	/**************************/
	public void SetDrink(int no_wait=0) {
		// Starts the eating motion at a 0.1 s pace with the equipment hidden.
		is_no_anim_wait = no_wait > 0;
		_spritePlayer.spriteName = "player_drink_" + (animNo+1);
		is_drink				 = true;
		animDurationTime		 = 0.1f;
		animStartTime			 = Time.time;
		anime_drink_counter		 = 0;
		hiddenEquipment();
	}
	/**************************/
	// フェイントアニメ
	/**************************/
	private void animeSwing() {
		// Unlike the attack, swingAnimeName entries are used as full sprite names, with no
		// name_prefix added. Only "_BC_" is swapped for the drawn facing.
		if(playerSwingAnimName != swingAnimeName[anime_swing_counter]) {
			playerSwingAnimName = swingAnimeName[anime_swing_counter];
			string tmp = swingAnimeName[anime_swing_counter];
			switch(playerDirection) {
			case DIRECTION.NORTH:
				tmp = tmp.Replace("_BC_", "_TC_");
				break;
			case DIRECTION.SOUTH:
				break;
			case DIRECTION.WEST:
				tmp = tmp.Replace("_BC_", "_ML_");
				break;
			case DIRECTION.EAST:
				tmp = tmp.Replace("_BC_", "_MR_");
				break;
			case DIRECTION.NORTHWEST:
				tmp = tmp.Replace("_BC_", "_TL_");
				break;
			case DIRECTION.SOUTHWEST:
				tmp = tmp.Replace("_BC_", "_BL_");
				break;
			case DIRECTION.NORTHEAST:
				tmp = tmp.Replace("_BC_", "_TR_");
				break;
			case DIRECTION.SOUTHEAST:
				tmp = tmp.Replace("_BC_", "_BR_");
				break;
			}
			_spritePlayer.spriteName = tmp;
		}

		// The counter is checked right after it is recomputed, so the index used to draw on the
		// next frame stays inside swingAnimeName. With 15 entries the feint lasts about 0.5 s.
		anime_swing_counter = Mathf.FloorToInt((Time.time - anime_swing_start_time)/anime_duration_time);
		if(anime_swing_counter >= swingAnimeName.Length) {
			is_swing = false;
			animDurationTime = 0.4f;
			animStartTime = Time.time;
			animNo ^= 1;
			_spritePlayer.spriteName = animName + (animNo+1);
			showEquipment();
		}
	}
	/**************************/
	// フェイントアニメ開始（フラグ設定のみ）
	/**************************/
	public void SetSwing(int no_wait=0) {
		// Starts the feint on the next Update, with the equipment hidden; playerSwingAnimName is
		// left as it was.
		is_no_anim_wait = no_wait > 0;
		is_swing					= true;
		anime_swing_counter			= 0;
		anime_swing_start_time		= Time.time;
		hiddenEquipment();
	}
	/// <summary>
	/// Reports whether callers should wait for a motion to finish. Only the attack, reading,
	/// eating, feint, warp, arrow and fang-get motions count; damage, sleep, throw, slash, slip and
	/// fade-in do not.
	/// </summary>
	public bool IsAnimation() {
		if ( is_no_anim_wait ) {
			return false;
		}
		return is_attack || is_read || is_drink || is_swing || is_warp || is_arrow || is_get;
	}
	/**************************/
	// ダメージ演出
	/**************************/
	private void animeDamage() {
		// Frames 0 to 4 (about 0.17 s) show "_damage_1" and later frames show "_damage_2". Sprites
		// with a "dragon" prefix have a single "_damage" frame. At frame 15, about 0.5 s, the idle
		// frame and the equipment return.
		anime_damage_counter = Mathf.FloorToInt( ( Time.time - anime_damage_start_time ) / anime_duration_time );
		if ( monsterStatus > 0 ) {
			// 状態異常変身の場合は、ダメージモーションはpMonsterManagerで行う
			// 何もしない
		} else if ( name_prefix.Contains( "dragon" ) ) {
			_spritePlayer.spriteName = name_prefix + "_damage";
		} else if ( anime_damage_counter < 5 ) {
			_spritePlayer.spriteName = name_prefix + "_damage_1";
		} else {
			_spritePlayer.spriteName = name_prefix + "_damage_2";
		}

		if ( anime_damage_counter >= 15 ) {
			is_damage = false;
			_spritePlayer.spriteName = animName + (animNo+1);
			showEquipment();
		}
	}
	/**************************/
	// ダメージ演出開始（フラグ設定のみ）
	/**************************/
	public void SetDamage( int damage, bool is_critical = false ) {
		// Wraps a plain number in a DamageInfo and forwards it.
		SetDamage( new RogueLib.DamageInfo( damage ), is_critical );
	}
	/// <summary>
	/// A negative Num shows only the miss popup and starts no motion. Otherwise a critical hit adds
	/// its effect, and a damage that has motion restarts the flinch and clears is_no_anim_wait so
	/// callers wait for it. When monsterStatus is positive, the method returns before the number
	/// popup is shown.
	/// </summary>
	public void SetDamage( RogueLib.DamageInfo damage, bool is_critical = false ) {
		if ( damage.Num < 0 ) {
			makeHitDamage( damage );
		} else {
			if ( is_critical ) {
				makeCriticalDamage();
			}
			if ( !damage.IsNoMotion ) {
				// 何もしない攻撃もダメージ扱い
				is_no_anim_wait			= false;
				is_damage				= true;
				anime_damage_counter	= 0;
				anime_damage_start_time = Time.time;
			
			}
			if ( monsterStatus > 0 ) {
				// 状態異常変身の場合は、ダメージモーションはpMonsterManagerで行う
				return;
			} else if ( !damage.IsNoMotion ) {
				if ( name_prefix.Contains( "dragon" ) ) {
					_spritePlayer.spriteName = name_prefix + "_damage";
				} else {
					_spritePlayer.spriteName = name_prefix + "_damage_1";
				}
				hiddenEquipment();
			}
			// In this branch Num is 0 or more, so the number popup is shown for every non-negative
			// damage.
			if ( damage.Num > -1 ) {
				makeHitDamage( damage );
			}
		}

	}
	/// <summary>
	/// Plays the flinch with no number popup; unlike SetDamage, the caller can choose not to wait
	/// for it.
	/// </summary>
	public void SetDamegeMotion(int no_wait=0) {
		is_no_anim_wait			= no_wait > 0;
		is_damage				= true;
		anime_damage_counter	= 0;
		anime_damage_start_time = Time.time;
		hiddenEquipment();
	}
	/**************************/
	// 混乱状態エフェクト 
	/**************************/
	public void SetConfuse() {
		// Shows or hides the confusion effect only on a change of state, so repeated calls cost
		// nothing.
		if(!is_confuse) {
			is_confuse = true;
			effectConfuse.gameObject.SetActive(true);
		}
	}
	public void UnsetConfuse() {
		if(is_confuse) {
			is_confuse = false;
			effectConfuse.gameObject.SetActive(false);
		}
	}
	/**************************/
	// フェードインモーション
	/**************************/
	private void animeFadeIn() {
		// Spins through the four facings every 0.04 s and stops at the 15th step, about 0.6 s. The
		// square stays hidden until the end.
		if(animStartTime + animDurationTime < Time.time) {
			animStartTime = Time.time;
			anime_fadein_counter++;
			switch(anime_fadein_counter % 4) {
			case 0:
				_spritePlayer.spriteName = "player_move_BC_1";
				break;
			case 1:
				_spritePlayer.spriteName = "player_move_MR_1";
				break;
			case 2:
				_spritePlayer.spriteName = "player_move_TC_1";
				break;
			case 3:
				_spritePlayer.spriteName = "player_move_ML_1";
				break;
			}
		}
		if(anime_fadein_counter >= 15) {
			is_fadein				= false;
			showEquipment();
			_spritePlayer.spriteName = animName + (animNo);
			animDurationTime		 = 0.4f;
			spriteSquare.SetActive( true );
		}
	}
	/**************************/
	// フェードインモーション開始（フラグ設定のみ）
	/**************************/
	public void SetFadeIn() {
		// Sets playerDirection to NONE so that it differs from any requested facing. The next idle
		// frame in Update then rebuilds animName and the depths for the real facing.
		animName				= "player_move_BC_";
		_spritePlayer.spriteName = "player_move_BC_" + (animNo+1);
		is_no_anim_wait			= false;
		is_fadein				= true;
		anime_fadein_counter	= 0;
		animStartTime			= Time.time;
		animDurationTime		= 0.04f;
		hiddenEquipment();
		_spritePlayer.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		_spritePlayer.gameObject.GetComponent<TweenAlpha>().PlayForward();
		playerDirection = DIRECTION.NONE;
		SoundManager.PlaySE( "dungeonIn" );
	}
	/// <summary>
	/// Shows the player at once: it skips the spin and runs the alpha tween over 0.01 s.
	/// </summary>
	public void SetCutIn() {
		is_fadein				= false;
		animName				= "player_move_BC_";
		_spritePlayer.spriteName = "player_move_BC_" + (animNo + 1);
		_spritePlayer.gameObject.GetComponent<TweenAlpha>().duration = 0.01f;
		_spritePlayer.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		_spritePlayer.gameObject.GetComponent<TweenAlpha>().PlayForward();
		spriteSquare.SetActive( true );
	}
	/// <summary>
	/// Both popups are placed at the effectDamage template's local position. A miss uses the miss
	/// prefab, with its sprite raised to depth 50. A hit shows the number tinted by element colors
	/// and rises 40 units over 0.2 s. When both flags are set, the attribute "Amplified" style,
	/// with its flashing digits, takes precedence over the element "Good" style.
	/// </summary>
	private void makeHitDamage(DamageInfo d) {
		if ( d.Num < 0 ) {
			Vector3 generatePosition = effectDamage.transform.localPosition;
			GameObject damageEffect = (GameObject)Instantiate( effectDamageMiss, generatePosition, Quaternion.identity );
			damageEffect.transform.parent = transform;
			damageEffect.transform.localPosition = generatePosition;
			damageEffect.transform.localScale = new Vector3( 1, 1, 1 );
			damageEffect.transform.FindChild( "Sprite0" ).GetComponent<UIWidget>().depth = 50;
		} else {
			Vector3 generatePosition = effectDamage.transform.localPosition;
			GameObject damageEffect = (GameObject)Instantiate( effectDamage, generatePosition, Quaternion.identity );
			damageEffect.transform.parent = transform;
			damageEffect.transform.localPosition = generatePosition;
			damageEffect.transform.localScale = new Vector3( 1, 1, 1 );
			damageEffect.GetComponent<DispNumber>().SetNumber( d.Num );
			string kind = "Normal";
			if ( d.IsAmplifiedByAttribute ) {
				kind = "Amplified";
				damageEffect.GetComponent<DispNumber>().EnableFlash = true;
			}
			else if ( d.IsAmplifiedByElement ) {
				kind = "Good";
			}
			damageEffect.GetComponent<Animation>().Play( "AnimationDamageNumber" + kind );

			Color[] colors = DfangUtil.GetElementFontColors( d.Element );
			damageEffect.GetComponent<DispNumber>().SetColor( colors[0], colors[1] );
			TweenPosition.Begin( damageEffect, 0.2f, generatePosition + new Vector3( 0, 40 ) );
		}
	}
	/// <summary>
	/// Spawns the critical-hit effect at the player's origin at unit scale.
	/// </summary>
	private void makeCriticalDamage() {
		Vector3 generatePosition = Vector3.zero;
		GameObject damageEffect = (GameObject)Instantiate(effectCriticalDamage, generatePosition, Quaternion.identity);
		damageEffect.transform.parent = transform;
		damageEffect.transform.localPosition = generatePosition;
		damageEffect.transform.localScale = new Vector3( 1, 1, 1 );
	}
	/**************************/
	// 投擲モーション
	/**************************/
	private void animeArrow() {
		// Same scheme as the feint, using arrowAnimeName entries as full sprite names turned
		// toward the drawn facing. It ends when the counter passes the array length.
		if(playerArrowAnimName != arrowAnimeName[anime_arrow_counter]) {
			playerArrowAnimName = arrowAnimeName[anime_arrow_counter];
			string tmp = arrowAnimeName[anime_arrow_counter];
			switch(playerDirection) {
			case DIRECTION.NORTH:
				tmp = tmp.Replace("_BC_", "_TC_");
				break;
			case DIRECTION.SOUTH:
				break;
			case DIRECTION.WEST:
				tmp = tmp.Replace("_BC_", "_ML_");
				break;
			case DIRECTION.EAST:
				tmp = tmp.Replace("_BC_", "_MR_");
				break;
			case DIRECTION.NORTHWEST:
				tmp = tmp.Replace("_BC_", "_TL_");
				break;
			case DIRECTION.SOUTHWEST:
				tmp = tmp.Replace("_BC_", "_BL_");
				break;
			case DIRECTION.NORTHEAST:
				tmp = tmp.Replace("_BC_", "_TR_");
				break;
			case DIRECTION.SOUTHEAST:
				tmp = tmp.Replace("_BC_", "_BR_");
				break;
			}

			_spritePlayer.spriteName = tmp;
		}
		
		anime_arrow_counter = Mathf.FloorToInt((Time.time - anime_arrow_start_time)/anime_duration_time);
		if(anime_arrow_counter >= arrowAnimeName.Length) {
			is_arrow = false;
			animDurationTime = 0.4f;
			animStartTime = Time.time;
			animNo ^= 1;
			_spritePlayer.spriteName = animName + (animNo+1);
			showEquipment();
		}
	}
	/**************************/
	// 投擲アニメ開始（フラグ設定のみ）
	/**************************/
	public void SetArrow(int no_wait=0) {
		// Starts the arrow motion on the next Update, with the equipment hidden.
		is_no_anim_wait = no_wait > 0;
		is_arrow					= true;
		anime_arrow_counter			= 0;
		anime_arrow_start_time		= Time.time;
		hiddenEquipment();
	}

	/**************************/
	// 寝てる時など装備を非表示に
	/**************************/
	private void hiddenEquipment() {
		// Hides both overlays whatever is equipped.
		_spriteSword.gameObject.SetActive( false );
		_spriteShield.gameObject.SetActive( false );
	}
	/**************************/
	// 装備を表示に
	/**************************/
	private void showEquipment() {
		// Shows only the slots that hold an item (id above 0), and takes their frame names from
		// the current body sprite. Callers must therefore set the body sprite first. Dragon
		// sprites and monster transformations keep the overlays as they are.
		if ( name_prefix.Contains( "dragon" ) ) {
			return;
		}
		// 状態異常変身中は、pMonsterManager側で制御
		if ( monsterStatus > 0 ) {
			return;
		}
		string equipPrefix = _spritePlayer.spriteName.Replace( "player_", string.Empty );
		if ( swordNo > 0 ) {
			_spriteSword.spriteName = equipPrefix;
			_spriteSword.depth = swordDepth;
			_spriteSword.gameObject.SetActive( true );
		}
		if ( shieldNo > 0 ) {
			_spriteShield.spriteName = equipPrefix;
			_spriteShield.depth = shieldDepth;
			_spriteShield.gameObject.SetActive( true );
		}
	}
	/**************************/
	// 魔獣入手モーション
	/**************************/
	private void animeGet() {
		// animNo moves to 1 on the first step and stays there, so after the first 0.1 s step the
		// pose holds on frame 2. The fang icon appears at that first step. The counter ends the
		// motion once it passes 300.
		if(animStartTime + animDurationTime < Time.time) {
			spriteFangGet.SetActive(true);
			animStartTime = Time.time;
			animNo++;
			if(animNo > 1) {
				animNo = 1;
			}
			_spritePlayer.spriteName = "player_fangget_" + (animNo+1);
			anime_get_counter++;
		}
		if(anime_get_counter > 300) {
			spriteFangGet.SetActive(false);
			is_get					= false;
			animDurationTime		= 0.4f;
			animStartTime			= Time.time;
			animNo					= 0;
			_spritePlayer.spriteName = animName + (animNo+1);
			showEquipment();
		}
	}
	/**************************/
	// 魔獣入手モーション開始
	/**************************/
	public void SetGet(string chipname, int backlight = 1, int anim_time = 300, int no_wait=0) {
		// anim_time sets the length by starting the counter at 300 - anim_time. With anim_time 10
		// the counter starts at 290 and ends after 11 steps of 0.1 s, about 1.1 s; the default of
		// 300 lasts about 30 s. An empty chipname or an unknown atlas keeps the previous fang
		// image.
		is_no_anim_wait = no_wait > 0;
		if(chipname != string.Empty) {
			UISprite chipImage = transform.FindChild("Sprite(Fang)").gameObject.GetComponent<UISprite>();
			UIAtlas atlas = MapChipsIconManager.Instance.GetAtlas( chipname );
			if(atlas != null) {
				chipImage.depth = 18;
				chipImage.atlas = atlas;
				chipImage.spriteName = chipname;
				chipImage.MakePixelPerfect();
			}
		}
		animNo					= 0;
		_spritePlayer.spriteName = "player_fangget_" + (animNo+1);
		is_get					= true;
		animDurationTime		= 0.1f;
		animStartTime			= Time.time;
		anime_get_counter		= 300 - anim_time;
		hiddenEquipment();
		// The status icons, the sweat marker and the square are hidden for the whole pose.
		iconManager.gameObject.SetActive(false);

		UnsetSweat();
		spriteSquare.SetActive( false );
	}
	/**************************/
	// 汗表示
	/**************************/
	public void SetSweat() {
		// The sweat marker never appears after retiring. The pinch sound is stopped instead of
		// played while the fairy start wait is active.
		if(!MonoSingleton<GameManager>.instance.isRetired) {
		if(!is_sweat) {
			is_sweat = true;
			effectSweat.gameObject.SetActive( true );
			// pinch鳴らしっ放しなので一度stopしとく
			if(MonoSingleton<GameManager>.instance.isFairyStartWait == true){
				SoundManager.StopSE("pinch");
			}
			else{
				SoundManager.PlaySE("pinch");
			}
			

		}
	}
	}
	/// <summary>
	/// Clears the marker and stops the pinch sound only if it was showing.
	/// </summary>
	public void UnsetSweat() {
		if(is_sweat) {
			is_sweat = false;
			effectSweat.gameObject.SetActive(false);
			SoundManager.StopSE("pinch");
		}
	}
	/**************************/
	// フランク魔獣読み込み
	/**************************/
	public void loadMonster(int fang_no) {
		// Loads the companion sprite for one fang slot, unless the config flag says to skip. It
		// also skips an empty slot or a slot already showing the same monster. The sprite is
		// placed at (0, -40) under the player, drawn 10 layers above the body, and starts fully
		// transparent with its cursor hidden.
		if ( Configure.GetBool( "enemyNullSkip", false ) ) {
			// バージョンダウン直後など、基本的なアセットダウンロードしてる途中
			return;
		}

		MonsterFang fang = PlayerManager.Instance.playerClass.equippedFangs[fang_no].fang;
		if ( fang == null ) {
			return;
		}
		int enemyNo = fang.EnemyNo;
		if(_enemyManager[fang_no] != null && _enemyManager[fang_no]._enemyNo == enemyNo) {
			// もう読み込んでる
			return;
		}
		enemyPrefab = _gameManager._enemyPrefab[enemyNo];
		Vector3 generatePosition = new Vector3(0, -40, 0);
		GameObject enemy = (GameObject)Instantiate(enemyPrefab, generatePosition, Quaternion.identity);
		enemy.transform.parent = gameObject.transform;
		enemy.transform.localPosition = generatePosition;
		enemy.GetComponent<EnemyManager>().ApplyAtlasScale(1.0f);
		enemy.GetComponent<TweenPosition>().to = generatePosition;
		_enemyManager[fang_no] = enemy.GetComponent<EnemyManager>();
		_enemyManager[fang_no].SetPriority(_spritePlayer.depth + 10);
		_enemyManager[fang_no]._spriteEnemy.alpha = 0;
		_enemyManager[fang_no].cursor.SetActive(false);
	}
	/**************************/
	// 方向指示アニメ開始
	/**************************/
	public void SetArrowDirection(int target_no) {
		// Values 0 to 7 turn the arrow in 45-degree steps, so 3 gives 135 degrees. Any other value
		// keeps the last rotation, but the fade tween still replays.
		switch(target_no) {
		case 0:
			spriteDirectionArrow.transform.rotation = Quaternion.Euler(0, 0, 0);
			break;
		case 1:
			spriteDirectionArrow.transform.rotation = Quaternion.Euler(0, 0, 45);
			break;
		case 2:
			spriteDirectionArrow.transform.rotation = Quaternion.Euler(0, 0, 90);
			break;
		case 3:
			spriteDirectionArrow.transform.rotation = Quaternion.Euler(0, 0, 135);
			break;
		case 4:
			spriteDirectionArrow.transform.rotation = Quaternion.Euler(0, 0, 180);
			break;
		case 5:
			spriteDirectionArrow.transform.rotation = Quaternion.Euler(0, 0, 225);
			break;
		case 6:
			spriteDirectionArrow.transform.rotation = Quaternion.Euler(0, 0, 270);
			break;
		case 7:
			spriteDirectionArrow.transform.rotation = Quaternion.Euler(0, 0, 315);
			break;
		}
		spriteDirectionArrow.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		spriteDirectionArrow.gameObject.GetComponent<TweenAlpha>().PlayForward();
	}
	/**************************/
	// 投擲モーション開始（フラグ設定のみ）
	/**************************/
	public void SetThrow(int no_wait=0) {
		// Starts the throw motion on the next Update, with the equipment hidden.
		is_no_anim_wait = no_wait > 0;
		is_throw					= true;
		throw_anime_counter			= 0;
		throw_anime_start_time		= Time.time;
		hiddenEquipment();
	}
	/**************************/
	// 投擲モーション
	/**************************/
	private string playerThrowAnimName = string.Empty;
	/// <summary>
	/// Reuses the attack frames with name_prefix, turned toward the drawn facing, but without the
	/// position push. It ends after attackAnimeName.Length frames, about 0.5 s for 15 entries.
	/// </summary>
	private void animeThrow() {
		if(playerThrowAnimName != name_prefix + attackAnimeName[throw_anime_counter]) {
			playerThrowAnimName = name_prefix + attackAnimeName[throw_anime_counter];
			string tmp = name_prefix + attackAnimeName[throw_anime_counter];
			switch(playerDirection) {
			case DIRECTION.NORTH:
				tmp = tmp.Replace("_BC_", "_TC_");
				break;
			case DIRECTION.SOUTH:
				break;
			case DIRECTION.WEST:
				tmp = tmp.Replace("_BC_", "_ML_");
				break;
			case DIRECTION.EAST:
				tmp = tmp.Replace("_BC_", "_MR_");
				break;
			case DIRECTION.NORTHWEST:
				tmp = tmp.Replace("_BC_", "_TL_");
				break;
			case DIRECTION.SOUTHWEST:
				tmp = tmp.Replace("_BC_", "_BL_");
				break;
			case DIRECTION.NORTHEAST:
				tmp = tmp.Replace("_BC_", "_TR_");
				break;
			case DIRECTION.SOUTHEAST:
				tmp = tmp.Replace("_BC_", "_BR_");
				break;
			}
			_spritePlayer.spriteName = tmp;
		}
		
		throw_anime_counter = Mathf.FloorToInt((Time.time - throw_anime_start_time)/anime_duration_time);
		if(throw_anime_counter >= attackAnimeName.Length) {
			is_throw = false;
			_spritePlayer.spriteName = animName + (animNo+1);
			animDurationTime = 0.4f;
			showEquipment();
		}
	}
	/**************************/
	// スキップアイコン表示
	/**************************/
	public void SetSkipIcon() {
		// Toggles the skip icon only on a change; hiding it also stops the skip sound.
		if(!is_skip_icon) {
			is_skip_icon = true;
			spriteSkipIcon.gameObject.SetActive(true);
		}
	}
	public void UnsetSkipIcon() {
		if(is_skip_icon) {
			is_skip_icon = false;
			spriteSkipIcon.gameObject.SetActive(false);
			SoundManager.StopSE("skip");
		}
	}
	/**************************/
	// 死亡モーション
	/**************************/
	private void animeDead() {
		// After one animDurationTime (0.5 s from SetDead) the body switches to "player_down_2".
		// Once the sprite name contains "down_2", nothing else changes.
		if ( _spritePlayer.spriteName.Contains( "down_2" ) ) {
			// アニメしない
			return;
		} else if ( animStartTime + animDurationTime < Time.time ) {
			animStartTime = Time.time;
			_spritePlayer.spriteName = "player_down_2";
		}
	}
	/**************************/
	// 死亡モーション開始（フラグ設定のみ）
	/**************************/
	public void SetDead(int no_wait=0) {
		// Clears the monster transformation, shows the body and hides every fang sprite. It then
		// starts the fall and clears the skip icon, the sweat marker, the pinch sound and any open
		// fang detail window. Update then runs only animeDead until UnsetDead.
		is_no_anim_wait 		 = no_wait > 0;
		monsterStatus			 = 0;
		_spritePlayer.gameObject.SetActive( true );
		for ( int i = 0; i < 3; i++ ) {
			if ( _enemyManager[i] != null ) {
				_enemyManager[i].gameObject.SetActive(false);
			}
		}
		_spritePlayer.spriteName = "player_down_1";
		is_dead					 = true;
		animDurationTime		 = 0.5f;
		animStartTime			 = Time.time;
		hiddenEquipment();
		UnsetSkipIcon();
		UnsetSweat();
		if (MonoSingleton<GameManager>.instance._fangDetail.IsShow) {
			MonoSingleton<GameManager>.instance._fangDetail.CloseWindow();
		}
		SoundManager.StopSE("pinch");
	}
	/**************************/
	// スリップモーション
	/**************************/
	public void animeSlip() {
		// Uses fixed times rather than animDurationTime: "player_down_1" until 0.2 s,
		// "player_down_2" until 1 s, then the flag clears and the equipment is shown again.
		if ( animStartTime + 1f < Time.time ) {
			is_slip = false;
			showEquipment();
		} else if(animStartTime + 0.2f < Time.time) {
			_spritePlayer.spriteName = "player_down_2";
		}
	}
	/**************************/
	// スリップモーション開始（フラグ設定のみ）
	/**************************/
	public void SetSlip(int no_wait=0) {
		// Starts the slip on the next Update; Update gives it the lowest priority among the
		// motions.
		is_no_anim_wait 		 = no_wait > 0;
		is_slip					 = true;
		_spritePlayer.spriteName = "player_down_1";
		animDurationTime		 = 0.3f;
		animStartTime			 = Time.time;
		hiddenEquipment();
	}
	/// <summary>
	/// Brings back the fang sprites, the idle frame, the normal pace and the equipment.
	/// </summary>
	public void UnsetDead() {
		is_dead					= false;
		for ( int i = 0; i < 3; i++ ) {
			if ( _enemyManager[i] != null ) {
				_enemyManager[i].gameObject.SetActive(true);
			}
		}
		_spritePlayer.spriteName = animName + (animNo+1);
		animDurationTime		 = 0.4f;
		showEquipment();
	}
	
	
	/**************************/
	// ナナメ禁止メッセージ表示
	/**************************/
	public void SetNanameLock(bool enable) {
		// Shows or hides the no-diagonal hint.
		objNanameArrow.SetActive(enable);
	}
	/**************************/
	// 方向指定メッセージ表示
	/**************************/
	public void SetChangeDirectionMode(bool enable) {
		// While direction mode is on, the auto-move button is hidden. Turning the mode off asks
		// the aisle manager again instead of simply showing the button.
		objChangeDirArrow.SetActive(enable);
		if (enable) {
			buttonAutoMove.SetActive(false);
		} else {
			CheckAutoMoveAvailable();
		}
	}
	/// <summary>
	/// ドランゴンのアクションボタン変更
	/// </summary>
	/// <param name="action_type">0: 攻撃 1:弓 2:skip</param>
	public void SetDranButton(int action_type) {
		// Exactly one of the three buttons stays active for a value of 0, 1 or 2; any other value
		// hides all three.
		objChangeDirArrow.transform.FindChild("Center/attack").gameObject.SetActive( action_type == 0 );
		objChangeDirArrow.transform.FindChild("Center/arrow").gameObject.SetActive( action_type == 1 );
		objChangeDirArrow.transform.FindChild("Center/skip").gameObject.SetActive( action_type == 2 );
	}
	/// <summary>
	/// 移動先に進める時の階段自動進行ボタンをオンにする
	/// </summary>
	public void SetAutoMoveButton(bool enable) {
		// Shows or hides the stairs auto-move button directly, with no check.
		buttonAutoMove.SetActive(enable);
	}
	/// <summary>
	/// 移動先に進める時の階段自動進行ボタンのスイッチ
	/// </summary>
	public bool CheckAutoMoveAvailable() {
		// 通路でのみ表示（方向指定中は除く）
		// 曲がり角の場合も無し
		// ボタンイベント側で自動移動mcの移動先指定無しの場合は表示しない
		bool ret = buttonAutoMove.GetComponent<AisleAutoMoveManager>().CheckMoveAvailable();
		// Shows the button only when AisleAutoMoveManager reports that a move is possible, and
		// returns that answer.
		SetAutoMoveButton(ret);
		return ret;
	}
	/// <summary>
	/// 魔獣発動ボタン
	/// </summary>
	/// <param name="no">
	/// 1:左ボタン, 2:右ボタン 3:天羅
	/// </param>
	public void SetActiveMonster( int no = -1 ) {
		// When no slot is given, the slot is read from the last character of the clicked button's
		// name, so "Button2" gives 2. int.Parse throws if that character is not a digit.
		int active_skill_num = no;
		if ( no == -1 ) {
			string name = UIButton.current.name;
			active_skill_num = int.Parse( name.Substring( name.Length - 1, 1 ) );
		}
		OnActiveSkill( active_skill_num );
	}
	/// <summary>
	/// 魔獣発動ボタンイベント
	/// </summary>
	/// <param name="fang_no">
	/// 0:左ボタン, 1:右ボタン
	/// </param>
	public void OnActiveSkill( int fang_no ) {
		// Opens the skill window for an occupied slot, with the slot number shifted by one; an
		// empty slot does nothing.
		RogueLib.PLAYER.FANG[] fang = RogueLib.PlayerManager.Instance.playerClass.equippedFangs;
		
		if(fang[fang_no] != null) {
			_gameManager.OpenActiveSkillWindow(fang_no+1);
		}

		return;
	}
	/// <summary>
	/// 魔獣攻撃
	/// </summary>
	/// <param name="fang_no">
	/// 0:左ボタン, 1:右ボタン
	/// </param>
	public void SetFangAttack( int fang_no = -1 ) {

		if ( fang_no == -1 ) {
			// requestActiveFang()でServer側と情報を合わせた後に1,2を設定する
			fang_no = _gameManager.useSkillFangNo;
		}
		// Turns the fang sprite to the player's logical facing and plays its attack; a slot with
		// no loaded sprite is skipped.
		if ( _enemyManager != null && _enemyManager[fang_no] != null ) {
			PlayerClass player = PlayerManager.Instance.playerClass;
			_enemyManager[fang_no].SetDirection( player.direction );
			_enemyManager[fang_no].SetAttack( false, 0, true );
		}
	}
	/// <summary>
	/// ポナルクのバトル済みとか、おトラクのインビジブルとかの状態異常を発動した瞬間に見た目に叩き込む
	/// </summary>
	public void SetInvisible() {
		// PlayerClass.IsInvisibleが半透明でなくすだけ
		if ( !is_invisible ) {
			// Halves the body's alpha when invisibility starts and restores full alpha when it
			// ends; Update drives both calls every frame.
			is_invisible = true;
			_spritePlayer.alpha = 0.5f;
		}
	}
	public void UnsetInvisible() {
		if ( is_invisible ) {
			is_invisible = false;
			_spritePlayer.alpha = 1.0f;
		}
	}
	/// <summary>
	/// Does nothing until Start has found the icon manager; without JSON the icons refresh from
	/// their own data.
	/// </summary>
	public void UpdateStatusIcon( Newtonsoft.Json.Linq.JObject json = null ) {
		if ( iconManager != null ) {
			if ( json != null ) {
				iconManager.UpdateStatusIcon( json );
			} else {
				iconManager.UpdateStatusIcon();
			}
		}
	}
	/// <summary>
	/// 天羅強制設定、ダメージコールバックで使う
	/// </summary>
	public void SetBrave( bool val ) {
		// Plays the square's in or out animation only when the value changes, so repeated calls
		// with the same value are ignored.
		bool bak = isShowSquare;
		isShowSquare = val;
		if ( bak != isShowSquare ) {
			if ( isShowSquare ) {
				spriteSquare.GetComponent<Animation>().Play( "Animation(PlayerCursorBraveIn)" );
			} else {
				spriteSquare.GetComponent<Animation>().Play( "Animation(PlayerCursorBraveOut)" );
			}
		}
	}
	/// <summary>
	/// The attack pulse on the square plays only for the samurai type; the skill and zone-soul
	/// pulses below always play.
	/// </summary>
	public void AttackSquarePlayer() {
		if ( PlayerManager.Instance.isSamurai() ) {
			spriteSquare.GetComponent<Animation>().Play( "Animation(PlayerCursorBraveAttack)" );
		}
	}
	public void SkillSquarePlayer() {
		spriteSquare.GetComponent<Animation>().Play( "Animation(PlayerCursorBraveSkill)" );
	}
	public void ZoneSoulSquarePlayer() {
		spriteSquare.GetComponent<Animation>().Play( "Animation(PlayerCursorZoneSoul)" );
	}
	/**************************/
	// 天羅邪法の剣アニメ
	/**************************/
	private void animeSlash() {
		// Every two frames (about 0.067 s) the body turns one step, clockwise on screen, through
		// eight attack poses starting at top-right. The animation ends at frame 16, about 0.53 s.
		// On frame 16 no case matches, so the last pose stays until the reset.
		anime_slash_counter = Mathf.FloorToInt( ( Time.time - anime_slash_start_time ) / anime_duration_time );
		switch ( anime_slash_counter/2 ) {
		case 0:
			_spritePlayer.spriteName = "player_attack_TR_2";
			break;
		case 1:
			_spritePlayer.spriteName = "player_attack_TC_2";
			break;
		case 2:
			_spritePlayer.spriteName = "player_attack_TL_2";
			break;
		case 3:
			_spritePlayer.spriteName = "player_attack_ML_2";
			break;
		case 4:
			_spritePlayer.spriteName = "player_attack_BL_2";
			break;
		case 5:
			_spritePlayer.spriteName = "player_attack_BC_2";
			break;
		case 6:
			_spritePlayer.spriteName = "player_attack_BR_2";
			break;
		case 7:
			_spritePlayer.spriteName = "player_attack_MR_2";
			break;
		}
		string equipPrefix = _spritePlayer.spriteName.Replace( "player_", string.Empty );
		_spriteSword.spriteName = equipPrefix;
		_spriteSword.depth = swordDepth;
		_spriteShield.spriteName = equipPrefix;
		_spriteShield.depth = shieldDepth;
		if ( anime_slash_counter > 15 ) {
			is_slash = false;
			_spritePlayer.spriteName = animName + animNo;
			equipPrefix = _spritePlayer.spriteName.Replace( "player_", string.Empty );
			_spriteSword.spriteName = name_prefix;
			_spriteSword.depth = swordDepth;
			_spriteShield.spriteName = name_prefix;
			_spriteShield.depth = shieldDepth;
			animDurationTime = 0.4f;
		}
	}
	/**************************/
	// 天羅邪法の剣アニメ開始（フラグ設定のみ）
	/**************************/
	public void SetSlash(int no_wait=0) {
		// Sets playerDirection to NONE so that the idle branch rebuilds animName from the
		// requested facing once the slash ends.
		is_no_anim_wait = no_wait > 0;
		animName				= "player_attack_BC_";
		_spritePlayer.spriteName = "player_attack_TR_2";
		string equipPrefix = _spritePlayer.spriteName.Replace( "player_", string.Empty );
		_spriteSword.spriteName = equipPrefix;
		_spriteSword.depth = swordDepth;
		_spriteShield.spriteName = equipPrefix;
		_spriteShield.depth = shieldDepth;
		is_slash				= true;
		anime_slash_counter		= 0;
		anime_slash_start_time	= Time.time;
		animStartTime			= Time.time;
		animDurationTime		= 0.03f;//天羅演出のアニメ速度
		playerDirection			= DIRECTION.NONE;
	}
	/// <summary>
	/// Drops every slot reference and reloads all three, which forces loadMonster past its
	/// already-loaded check. Each sprite that loads is activated but kept invisible, at alpha 0.
	/// </summary>
	public void loadFangMonster() {
		activeFangNo = 1;
		for ( int i = 0; i < 3; i++ ) {
			_enemyManager[i] = null;
			loadMonster( i );
			if ( _enemyManager[i] != null ) {
				_enemyManager[i].gameObject.SetActive(true);
				_enemyManager[i]._spriteEnemy.alpha = 0;
			}
		}
	}
}
