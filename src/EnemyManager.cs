/*
 * Presents one enemy on screen: it builds the instance from a shared template and a per-enemy
 * atlas bundle, shows directional walk frames, and plays attack, special, hit, ghost and death
 * animations frame by frame. Each animation is started by a public Set method that raises a flag
 * and records a start time. Update then checks those flags in a fixed priority and derives a frame
 * counter from elapsed time at 30 frames per second. Sprite names are built from a three-letter
 * direction code; when the atlas lacks a frame, east-side directions borrow the west-side frame
 * flipped horizontally, and anything else falls back to a bottom-centre frame. Hit handling reads
 * the enemy's logical record from the game or PvP engine by array index, both to place effects and
 * to drive team HP gauges. LoadTemplate must finish before LoadAsync is called, because LoadAsync
 * clones EnemyTemplate.
 */
using RogueLib;
using RenriRia.CS;
using Master;
using System.Collections;
using UniRx;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class EnemyManager : MonoBehaviour
{
	/// <summary>
	/// Length of one animation frame in seconds. Every counter is floor(elapsed / this), so 0.5 s
	/// elapsed gives frame 15.
	/// </summary>
	private const	float	anime_duration_time = 1.0f / 30;
		/// <summary>
		/// Base name of the idle walk frame; the suffix 1 or 2 is appended to it. Awake overwrites
		/// this initial value with "move_BC_".
		/// </summary>
		private string _enemyAnimName = "_move_BC_";
		/// <summary>
		/// Attack sprite shown last. It is compared with the table entry on each frame so the
		/// sprite is only resolved again when the entry changes; SetAttack clears it.
		/// </summary>
		private string _enemyAttackAnimName = string.Empty;
		/// <summary>
		/// Special sprite shown last. SetSpecial and the hit paths clear it, which makes the next
		/// animeSpecial call resolve the sprite again.
		/// </summary>
		private string _enemySpecialAnimName = string.Empty;
	/// <summary>
	/// Toggled between 0 and 1 by XOR in Update; the sprite suffix is this value plus 1, so the
	/// idle animation alternates frames "_1" and "_2".
	/// </summary>
	private int _enemyAnimNo = 0;
	public int _enemyNo;

	public UISprite _spriteEnemy;
	public Transform _spriteContainer;
	public Transform _displayContainer;

	public bool is_cursor = true;
	private float _enemyAnimStartTime = 0;
	public float heightOffset;
	/// <summary>
	/// Looks up EnemyAnim.Dict by prefabNo on first access and caches the result in _anim. If the
	/// lookup misses, it logs a warning and uses entry 1. Because of the cache, a prefabNo changed
	/// after the first access is not looked up again.
	/// </summary>
	public EnemyAnim anim
	{
		get
		{
			if (_anim == null && !EnemyAnim.Dict.TryGetValue(this.prefabNo, out _anim))
			{
				Debug.LogWarning("EnemyAnimationが設定されていません");
				_anim = EnemyAnim.Dict[1];
			}
			return _anim;
		}
	}
	/// <summary>
	/// Direction currently drawn. Update redraws the walk frame whenever this differs from
	/// _setDirection, the direction last requested.
	/// </summary>
	private RogueLib.DIRECTION _enemyDirection = RogueLib.DIRECTION.NONE;
	private RogueLib.DIRECTION _setDirection = RogueLib.DIRECTION.NONE;

	/// <summary>
	/// Last scale passed to SetEnemyScale.
	/// </summary>
	private Vector3 enemyScale = Vector3.one;

	private EnemyAnim _anim;

		private bool is_attack;//攻撃中かどうか
		private bool is_suburi;//素振りだけか
		private bool is_stand;//置き攻撃かどうか
		private int attack_anime_counter;//攻撃のアニメーション用変数
		private float attack_anime_start_time;//攻撃のアニメーション用変数

	private bool is_special;//スペシャル中かどうか
	private int special_anime_counter;//スペシャルのアニメーション用変数
	private float special_anime_start_time;//スペシャルのアニメーション用変数

	private bool is_dead;//死亡中かどうか
	private int dead_anime_counter;//死亡用変数
		private bool is_home_mode;
	private float dead_anime_start_time;//死亡用変数

	private bool is_ghost;

	public GameObject hitPrefab;
	public GameObject criticalPrefab;
	public GameObject effectDamage;
	public GameObject effectDamageMiss;
	public GameObject effectFangDrop;
	public GameObject dummySprite;
	public bool isStan;
	public bool isDropFang;
	public bool isPlusValue;

	private bool is_hit;//攻撃中かどうか
	/// <summary>
	/// True from the damage SetHit overloads until makeHitAnime's wait ends. Update routes to
	/// animeHit while it is set, so idle and direction redraws pause during the wait.
	/// </summary>
	private bool is_hit_wait;//ヒットまでのウエイト
	private int hit_anime_counter;//被ダメのアニメーション用変数
	private float hit_anime_start_time;//被ダメのアニメーション用変数
	/// <summary>
	/// Hit animation length in frames: 15 frames is 0.5 s. SetDead sets the hit counter to this
	/// value to end a running hit at once.
	/// </summary>
	private int hit_anime_max = 15;

	private bool is_stop;//アニメ停止するか

	private float nextDamagePosition;
	/// <summary>
	/// Flip chosen by the last walk-frame redraw. animeSpecial restores it when a special animation
	/// finishes.
	/// </summary>
	private bool is_flip_lr;

	public int prefabNo;
	private StatusIconManager iconManager;
	public GameObject cursor;//足元に選択カーソル
	private GameManager gameManager;

	/// <summary>
	/// Shared template from the "Enemy" bundle. It stays null until LoadTemplate's subscription has
	/// run, and LoadAsync clones it and copies its effect prefab references.
	/// </summary>
	public static GameObject EnemyTemplate;
	static public void LoadTemplate()
	{
		ResourceCache.LoadBundle("Enemy")
			.Subscribe(b =>
			{
				// Raises the bundle's reference count so the template object stays loaded for as
				// long as it is used.
				b.IncRef();
				var go = b.FindObject("Enemy", typeof(GameObject)) as GameObject;
				EnemyTemplate = go;
			});
	}

	/// <summary>
	/// Sets up the status icon and the cursor. If this object was cloned from one already set up,
	/// Unity has given those children a "(Clone)" name, so they are adopted rather than created
	/// twice. Otherwise each is instantiated from Resources under _displayContainer.
	/// </summary>
	private void Awake()
	{
		this._spriteEnemy.MakePixelPerfect();
		_enemyAnimName = "move_BC_";

		if (this.iconManager == null)
		{
			GameObject iconPrefab;
			GameObject effectPrefab;

			var child = this._displayContainer.FindChild("Sprite(StatusIcon)(Clone)");
			if (child == null)
			{
				iconPrefab = Resources.Load("Game/Sprite(StatusIcon)") as GameObject;
				iconPrefab = GameObject.Instantiate<GameObject>(iconPrefab) as GameObject;
				iconPrefab.transform.parent = this._displayContainer;
				iconPrefab.transform.localPosition = new Vector3(0, 30, 0);
				// The icon starts 30 units up at zero scale, so it stays invisible until something
				// else scales it.
				iconPrefab.transform.localScale = Vector3.zero;
				
				if (DfangUtil.GetSceneName() == SceneName.DUNGEON)
				{
					// In the dungeon scene the icon is drawn one depth above the enemy sprite.
					iconPrefab.GetComponent<UISprite>().depth = this._spriteEnemy.depth + 1;
				}

				effectPrefab = Resources.Load("Game/Effect259_BossSkillCharge") as GameObject;
				effectPrefab = GameObject.Instantiate(effectPrefab) as GameObject;
				effectPrefab.transform.parent = this._displayContainer;
				effectPrefab.transform.localPosition = Vector3.zero;
				effectPrefab.transform.localScale = Vector3.one;
				effectPrefab.SetActive(false);
			}
			else
			{
				iconPrefab = child.gameObject;
				// The charge effect is created together with the icon in the branch above, so its
				// presence is assumed whenever the icon is found.
				effectPrefab = this._displayContainer
						.FindChild("Effect259_BossSkillCharge(Clone)")
						.gameObject;
			}
			this.iconManager = iconPrefab.GetComponent<StatusIconManager>();
			this.iconManager.Mode = StatusIconManager.MODE.ENEMY;
			this.iconManager.EnemyNo = 0;
			this.iconManager.effectSkillCharge = effectPrefab;
		}

		if (this.cursor == null)
		{
			GameObject cursorPrefab;
			var child = this._displayContainer.FindChild("Sprite(Cursor)(Clone)");
			if (child == null)
			{
				cursorPrefab = Resources.Load("Game/Sprite(Cursor)") as GameObject;
				cursorPrefab = GameObject.Instantiate(cursorPrefab) as GameObject;
				cursorPrefab.transform.parent = this._displayContainer;
				cursorPrefab.transform.localPosition = Vector3.zero;
				cursorPrefab.transform.localScale = Vector3.one;
			}
			else
			{
				cursorPrefab = child.gameObject;
			}
			this.cursor = cursorPrefab;
		}

		this._enemyDirection = RogueLib.DIRECTION.NONE;
	}

	/// <summary>
	/// gameManager is fetched only if home mode is off when Start runs, so SetHomeMode has to be
	/// called before Start for home mode to keep it null. A null gameManager disables the game-over
	/// check in Update and the fang drop.
	/// </summary>
	private void Start()
	{
		_enemyAnimStartTime = Time.time;
		this.isDropFang = false;
		if (!this.is_home_mode)
		{
			this.gameManager = MonoSingleton<GameManager>.instance;
		}
	}


	/// <summary>
	/// Checks state in priority order: attack, special, hit or hit wait, ghost, dead, dormant
	/// (special looped), freeze (frame held), direction redraw, and finally the idle frame toggle.
	/// Only the first matching state runs on each frame.
	/// </summary>
	private void Update()
	{
		if (is_stop)
		{
			return;
		}

		if (gameManager != null && gameManager.IsGameOver())
		{
			return;
		}

		if (is_attack)
		{
			animeAttack();
		}
		else if (is_special)
		{
			animeSpecial();
		}
		else if (is_hit || is_hit_wait)
		{
			animeHit();
		}
		else if (is_ghost)
		{
			_spriteEnemy.spriteName = "damage";
			// Ghost pulse: frames 0-1 use scale 1 and frames 2-3 use 1.1, a 4-frame cycle of about
			// 0.13 s.
			dead_anime_counter = Mathf.FloorToInt((Time.time - dead_anime_start_time) / anime_duration_time);
			if ((dead_anime_counter / 2) % 2 == 0)
			{
				transform.localScale = Vector3.one;
			}
			else
			{
				transform.localScale = new Vector3(1.1f, 1.1f, 1.0f);
			}
		}
		else if (is_dead)
		{
			// During the first 15 frames the enemy blinks between zero and full scale every 2
			// frames. When the counter reads exactly 15, the fang drop is spawned if flagged and
			// the object is deactivated. If a frame skip jumps the counter from 14 to 16, that
			// branch is missed and the object is deactivated only at frame 48 (1.6 s), with no
			// fang drop.
			if (dead_anime_counter >= 15)
			{
				if ( dead_anime_counter == 15)
				{
					if ( this.isDropFang == true ) {
						makeEffectFangDrop();
					}
					gameObject.SetActive(false);
				}
				else if (dead_anime_counter >= 48)
				{
					gameObject.SetActive(false);
				}

				dead_anime_counter = Mathf.FloorToInt((Time.time - dead_anime_start_time) / anime_duration_time);
			}
			else
			{
				dead_anime_counter = Mathf.FloorToInt((Time.time - dead_anime_start_time) / anime_duration_time);	//UPDATE後に更新するため
				if ((dead_anime_counter / 2) % 2 == 0)
				{
					transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
				}
				else
				{
					transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				}
			}
		}
		else if (this.iconManager.IsDormant())
		{
			this.animeSpecial(true);
		}
		else if (this.iconManager.IsFreeze())
		{

		}
		else if (_spriteEnemy.spriteName == string.Empty || _enemyDirection != _setDirection)
		{
			_enemyDirection = _setDirection;
			var name = StringBufferTemporary.Sbt.i + "move_";
			is_flip_lr = false;
		switch (_enemyDirection)
		{
			case RogueLib.DIRECTION.NORTH:
				name += "TC_";
				break;

			case RogueLib.DIRECTION.WEST:
				name += "ML_";
				break;

			case RogueLib.DIRECTION.EAST:
				name += "MR_";
				break;

			case RogueLib.DIRECTION.NORTHWEST:
				name += "TL_";
				break;

			case RogueLib.DIRECTION.SOUTHWEST:
				name += "BL_";
				break;

			case RogueLib.DIRECTION.NORTHEAST:
				name += "TR_";
				break;

			case RogueLib.DIRECTION.SOUTHEAST:
				name += "BR_";
					break;

				default:
					name += "BC_";
					break;
			}
			_enemyAnimName = (string)name;
			string animeName = (string)(name + (_enemyAnimNo + 1));
			if (_spriteEnemy.atlas.GetSprite(animeName) == null)
			{
				// Removes the three-character direction code, so "move_MR_" becomes "move_" before
				// the fallback code is appended.
				name = name.Substring(0, name.Length - 3);
			// Only the three east-side directions have a mirrored fallback. Every other direction
			// goes straight to bottom-centre, unflipped.
			switch (_enemyDirection)
				{
					case RogueLib.DIRECTION.EAST:
						name += "ML_";
						is_flip_lr = true;
						break;

					case RogueLib.DIRECTION.NORTHEAST:
						name += "TL_";
						is_flip_lr = true;
						break;

					case RogueLib.DIRECTION.SOUTHEAST:
						name += "BL_";
						is_flip_lr = true;
					break;

				default:
						name += "BC_";
						break;
				}
				_enemyAnimName = (string)name;
				animeName = _enemyAnimName + (_enemyAnimNo + 1);
				if (_spriteEnemy.atlas.GetSprite(animeName) == null)
				{
					is_flip_lr = false;
					_enemyAnimName = "move_BC_";
					animeName = _enemyAnimName + (_enemyAnimNo + 1);
				}
			}
			_spriteEnemy.spriteName = animeName;
			if (is_flip_lr == true)
			{
				_spriteEnemy.flip = UIBasicSprite.Flip.Horizontally;
			}
			else
			{
				_spriteEnemy.flip = UIBasicSprite.Flip.Nothing;
			}
		}
		else
		{
			// Idle animation: after anim.Duration seconds it swaps between frame 1 and frame 2 and
			// restarts the timer.
			if (_enemyAnimStartTime + this.anim.Duration < Time.time)
			{
				_enemyAnimStartTime = Time.time;
				_enemyAnimNo ^= 1;
				_spriteEnemy.spriteName = _enemyAnimName + (_enemyAnimNo + 1);
			}
		}
	}

	/// <summary>
	/// Loads the atlas bundle named after the enemy number, for example 12 gives "Enemy0012Atlas".
	/// It clones EnemyTemplate, assigns the atlas, copies the template's effect prefabs and sizes
	/// the instance, then hands it to the callback. On a load error it logs and loads enemy 1
	/// instead, with the same callback.
	/// </summary>
	static public void LoadAsync(int no, System.Action<GameObject> callback)
	{
		string baseName = (string)(StringBufferTemporary.Sbt.i + "Enemy" + no.ToString("0000") + "Atlas");
		GameObject atlasObject = null;
		ResourceCache.LoadBundle(baseName)
			.Subscribe(res =>
			{
				atlasObject = res.FindObject(baseName, typeof(GameObject)) as GameObject;
				var go = GameObject.Instantiate(EnemyTemplate);
				go.transform.localScale = Vector3.zero;

				go.transform.FindChild("SpriteContainer/Sprite").GetComponent<UISprite>().atlas = atlasObject.GetComponent<UIAtlas>();
				go.name = "Enemy" + string.Format("{0:D4}", no);

				var target = go.GetComponent<EnemyManager>();
				var c = EnemyTemplate.GetComponent<EnemyManager>();
				target.hitPrefab = c.hitPrefab;
				target.criticalPrefab = c.criticalPrefab;
				target.effectDamage = c.effectDamage;
				target.effectDamageMiss = c.effectDamageMiss;
				target.effectFangDrop = c.effectFangDrop;
				target.prefabNo = no;

				// GetAtlasScale reads _spriteEnemy's atlas at this point, after the atlas
				// assignment above.
				var scale = target.GetAtlasScale();
				target.SetEnemyScale(new Vector3(scale, scale, scale));

				// Attaches a ResourceRefcountBehaviour to the instance and gives it the loaded
				// bundle.
				var onLoad = go.AddComponent<ResourceRefcountBehaviour>();
				onLoad.SetTargetResource(res);

				callback.Invoke(go);
			}, err =>
			{
				Debug.LogError(string.Format("<color=red><b>cannot load Enemy No={0} errorMessage={1}</b></color>", no, err));
				LoadAsync(1, callback);
			})
		;
	}

	/// <summary>
	/// Faces along the step from fromPosition to toPosition, and uses toDirection when the two
	/// positions give no direction. When the tween finishes it turns to toDirection.
	/// EventDelegate.Set replaces earlier onFinished handlers, so repeated moves do not stack
	/// callbacks.
	/// </summary>
	public void Move(Vector3 fromPosition, Vector3 toPosition, RogueLib.DIRECTION toDirection)
	{
		var d = DirectionHelper.calcDirectionVector(fromPosition, toPosition);
		if (d == RogueLib.DIRECTION.NONE)
		{
			d = toDirection;
		}
		SetDirection(d);

		var tween = this.GetComponent<TweenPosition>();
		tween.from = fromPosition;
		tween.to = toPosition;
		tween.ResetToBeginning();
		tween.PlayForward();
		EventDelegate.Set(tween.onFinished, () => { SetDirection(toDirection); });
	}


	#region set_and_update


		/// <summary>
		/// Unless forced, the call is ignored during attack, special, stun or a fixed direction. A
		/// dormant enemy advances its looped special animation instead, and a frozen enemy ignores
		/// the call. Otherwise the request is recorded and the frame is redrawn only if the facing
		/// changed. Forced calls skip every one of these checks. Name resolution matches Update's,
		/// and the sprite is made pixel-perfect at the end.
		/// </summary>
		public void SetDirection(RogueLib.DIRECTION dir, bool is_force = false)
	{
		if (is_force == false)
		{
			if (is_attack || is_special || this.isStan || this.isDirFixed)
			{
				return;
			}
			if (this.iconManager.IsDormant())
			{
				this.animeSpecial(true);
				return;
			}
			if (this.iconManager.IsFreeze())
			{
				return;
			}

			_setDirection = dir;

			if (_enemyDirection == dir)
			{
				return;
			}
		}
		else
		{
			_setDirection = dir;
		}

		_enemyDirection = _setDirection;
		var name = StringBufferTemporary.Sbt.i + "move_BC_";
		is_flip_lr = false;
		switch (_enemyDirection)
		{
			case RogueLib.DIRECTION.NORTH:
				_enemyAnimName = (string)name.Replace("_BC_", "_TC_");
				break;

			case RogueLib.DIRECTION.WEST:
				_enemyAnimName = (string)name.Replace("_BC_", "_ML_");
				break;

			case RogueLib.DIRECTION.EAST:
				_enemyAnimName = (string)name.Replace("_BC_", "_MR_");
				break;

			case RogueLib.DIRECTION.NORTHWEST:
				_enemyAnimName = (string)name.Replace("_BC_", "_TL_");
				break;

			case RogueLib.DIRECTION.SOUTHWEST:
				_enemyAnimName = (string)name.Replace("_BC_", "_BL_");
				break;

			case RogueLib.DIRECTION.NORTHEAST:
				_enemyAnimName = (string)name.Replace("_BC_", "_TR_");
				break;

			case RogueLib.DIRECTION.SOUTHEAST:
				_enemyAnimName = (string)name.Replace("_BC_", "_BR_");
				break;

			default:
				_enemyAnimName = (string)name;
				break;
		}

		string animeName = (string)(StringBufferTemporary.Sbt.i + _enemyAnimName + (_enemyAnimNo + 1));
		if (_spriteEnemy.atlas.GetSprite(animeName) == null)
		{
			name = StringBufferTemporary.Sbt.i + "move_BC_";
			// This switch has no default, so for non-east directions _enemyAnimName keeps its
			// first choice; the next check then fails again and drops to "move_BC_".
			switch (_enemyDirection)
			{
				case RogueLib.DIRECTION.EAST:
					_enemyAnimName = (string)name.Replace("_BC_", "_ML_");
					is_flip_lr = true;
					break;

				case RogueLib.DIRECTION.NORTHEAST:
					_enemyAnimName = (string)name.Replace("_BC_", "_TL_");
					is_flip_lr = true;
					break;

				case RogueLib.DIRECTION.SOUTHEAST:
					_enemyAnimName = (string)name.Replace("_BC_", "_BL_");
					is_flip_lr = true;
					break;
			}
			animeName = _enemyAnimName + (_enemyAnimNo + 1);
			if (_spriteEnemy.atlas.GetSprite(animeName) == null)
			{
				is_flip_lr = false;
				_enemyAnimName = "move_BC_";
				animeName = _enemyAnimName + (_enemyAnimNo + 1);
			}
		}
		_spriteEnemy.spriteName = animeName;

		if (is_flip_lr == true)
		{
			_spriteEnemy.flip = UIBasicSprite.Flip.Horizontally;
		}
		else
		{
			_spriteEnemy.flip = UIBasicSprite.Flip.Nothing;
		}
		_spriteEnemy.MakePixelPerfect();
	}

		/// <summary>
		/// wait_frame delays the start by wait_frame/30 s; for example 6 starts the attack 0.2 s
		/// later, and animeAttack does nothing until then. suburi keeps the sprite in place, and
		/// stand doubles the lunge and fades the sprite in and out.
		/// </summary>
		public void SetAttack(bool suburi = false, int wait_frame = 0, bool stand = false)
	{
		is_attack = true;//generator.MoveEndNowは無し
		is_suburi = suburi;//素振りか
		is_stand = stand;// 置き攻撃
		attack_anime_counter = 0;//攻撃のアニメーション用変数リセット
		this.attack_anime_start_time = Time.time + (wait_frame * anime_duration_time);

		this._enemyAttackAnimName = string.Empty;
	}
	/// <summary>
	/// Each frame, the sprite comes from anim.AttackSprite indexed by the counter, and a lunge
	/// offset from anim.AttackDistance is applied on top of a 40-unit base height. When the counter
	/// passes the table length, the idle frame and resting height are restored.
	/// </summary>
	private void animeAttack()
	{
		
		if (Time.time - this.attack_anime_start_time < 0)
		{
			return;
		}

		// The sprite is resolved again only when the table entry changes, so held frames skip the
		// atlas lookups.
		if (this._enemyAttackAnimName != this.anim.AttackSprite.GetTable(this.attack_anime_counter))
		{
			this._enemyAttackAnimName = this.anim.AttackSprite.GetTable(this.attack_anime_counter);
			var name = StringBufferTemporary.Sbt.i + this._enemyAttackAnimName;
			is_flip_lr = false;
			switch (this._enemyDirection)
			{
				case RogueLib.DIRECTION.NORTH:
					name.Replace("_BC_", "_TC_");
					break;

				case RogueLib.DIRECTION.WEST:
					name.Replace("_BC_", "_ML_");
					break;

				case RogueLib.DIRECTION.EAST:
					name.Replace("_BC_", "_MR_");
					break;

				case RogueLib.DIRECTION.NORTHWEST:
					name.Replace("_BC_", "_TL_");
					break;

				case RogueLib.DIRECTION.SOUTHWEST:
					name.Replace("_BC_", "_BL_");
					break;

				case RogueLib.DIRECTION.NORTHEAST:
					name.Replace("_BC_", "_TR_");
					break;

				case RogueLib.DIRECTION.SOUTHEAST:
					name.Replace("_BC_", "_BR_");
					break;

				default:
					break;
			}
			if (_spriteEnemy.atlas.GetSprite((string)name) == null)
			{
				name = StringBufferTemporary.Sbt.i + this._enemyAttackAnimName;
				switch (this._enemyDirection)
				{
					case RogueLib.DIRECTION.EAST:
						name.Replace("_BC_", "_ML_");
						is_flip_lr = true;
						break;

					case RogueLib.DIRECTION.NORTHEAST:
						name.Replace("_BC_", "_TL_");
						is_flip_lr = true;
						break;

					case RogueLib.DIRECTION.SOUTHEAST:
						name.Replace("_BC_", "_BL_");
						is_flip_lr = true;
						break;

					default:
						break;
				}

				if (_spriteEnemy.atlas.GetSprite((string)name) == null)
				{
					is_flip_lr = false;
					if (_spriteEnemy.atlas.GetSprite((string)name) == null)
					{
						name = StringBufferTemporary.Sbt.i + "move_BC_1";
					}
				}
			}

			this._spriteEnemy.spriteName = (string)name;

			if (is_flip_lr == true)
			{
				this._spriteEnemy.flip = UIBasicSprite.Flip.Horizontally;
			}
			else
			{
				this._spriteEnemy.flip = UIBasicSprite.Flip.Nothing;
			}
		}

		Vector3 position = new Vector3(0, 0, 0);
		float anime_distance = this.anim.AttackDistance.GetTable(this.attack_anime_counter);
		if (this.is_stand == true)
		{
			anime_distance *= 2;
		}
		// Offsets follow the facing; diagonals move along both axes. For example, EAST with
		// distance 10 gives (10, 40), and the default (south) moves down to (0, 30).
		switch (this._enemyDirection)
		{
			case RogueLib.DIRECTION.NORTH:
				position = new Vector3(0, anime_distance + 40, 0);
				break;

			case RogueLib.DIRECTION.WEST:
				position = new Vector3(-anime_distance, 40, 0);
				break;

			case RogueLib.DIRECTION.EAST:
				position = new Vector3(anime_distance, 40, 0);
				break;

			case RogueLib.DIRECTION.NORTHWEST:
				position = new Vector3(-anime_distance, anime_distance + 40, 0);
				break;

			case RogueLib.DIRECTION.SOUTHWEST:
				position = new Vector3(-anime_distance, -anime_distance + 40, 0);
				break;

			case RogueLib.DIRECTION.NORTHEAST:
				position = new Vector3(anime_distance, anime_distance + 40, 0);
				break;

			case RogueLib.DIRECTION.SOUTHEAST:
				position = new Vector3(anime_distance, -anime_distance + 40, 0);
				break;

			default:
				position = new Vector3(0, -anime_distance + 40, 0);
				break;
		}
		if (this.is_suburi == false)
		{
			this._spriteEnemy.transform.localPosition = position;
		}

		// Fade for placed attacks. With a table of 10 frames, counters 0-2 give alpha 0.25, 0.5
		// and 0.75; 3-6 give 1; and 7-9 give 0.75, 0.5 and 0.25.
		int attack_anime_counter_max = this.anim.AttackSprite.TableCount;
		if (this.is_stand == true)
		{
			if (this.attack_anime_counter >= attack_anime_counter_max - 3)
			{
				int rest = attack_anime_counter_max - this.attack_anime_counter;
				this._spriteEnemy.alpha = 1.0f * rest / 4;
			}
			else if (this.attack_anime_counter >= 3)
			{
				this._spriteEnemy.alpha = 1;
			}
			else
			{
				this._spriteEnemy.alpha = 1.0f * (this.attack_anime_counter + 1) / 4;
			}
		}

		// The counter is refreshed after drawing, so each frame draws with the previous frame's
		// counter; the first draw uses the 0 set by SetAttack.
		attack_anime_counter = Mathf.FloorToInt((Time.time - this.attack_anime_start_time) / anime_duration_time);
		if (this.attack_anime_counter >= attack_anime_counter_max)
		{
			//通常の画像に戻す
			this._spriteEnemy.spriteName = _enemyAnimName + (_enemyAnimNo + 1);
			// The resting height is 40 divided by the atlas scale, for example 80 at scale 0.5,
			// which differs from the fixed 40 used during the lunge.
			position = new Vector3(0, 1.0f / GetAtlasScale() * 40f, 0);
			this._spriteEnemy.transform.localPosition = position;
			is_attack = false;

			if (is_stand == true)
			{
				this._spriteEnemy.alpha = 0;		//置き攻撃は終わったら非表示されていなくてはならない
			}
		}
	}

	/// <summary>
	/// Clears ghost so Update reaches the death branch, and ends any running hit at once. Attack
	/// and special flags are not cleared, and Update checks them first, so blinking starts only
	/// after those end.
	/// </summary>
	public void SetDead()
	{
		if (this.is_ghost == true)
		{
			this.is_ghost = false;
		}
		if (this.is_hit == true)
		{
			this.hit_anime_counter = this.hit_anime_max;
			this.is_hit = false;
		}
		this.is_dead = true;
		this.dead_anime_counter = 0;
		this.dead_anime_start_time = Time.time;
		var damage_anime_name = "damage" ;
		_spriteEnemy.spriteName = damage_anime_name;
	}

	/// <summary>
	/// Shows the damage frame and pulses the scale in Update until SetDead clears the flag.
	/// </summary>
	public void SetGhost()
	{
		this.is_ghost = true;
		this.dead_anime_counter = 0;
		this.dead_anime_start_time = Time.time;
		var damage_anime_name = "damage" ;
		_spriteEnemy.spriteName = damage_anime_name;
	}

	/// <summary>
	/// Keeps the status icon one depth above the enemy sprite.
	/// </summary>
	public void SetDepth(int depth)
	{
		_spriteEnemy.depth = depth;
		if (iconManager != null)
		{
			iconManager.gameObject.GetComponent<UISprite>().depth = depth + 1;
		}
	}

	public bool IsDemoDead()
	{
		return false;
	}
#endregion set_and_update

#region effects


	/// <summary>
	/// Hit animation alone, with no damage and no wait (the home preview's reaction to a click).
	/// </summary>
	public void SetHit()
	{
		this.hit_anime_max = 15;
		this.is_hit = true;
		this.hit_anime_counter = 0;
		this.hit_anime_start_time = Time.time;
		if (this.isStan == false)
		{
			this._spriteEnemy.spriteName = "damage";
			this._enemySpecialAnimName = string.Empty;
		}
	}

	public void SetHit(string hitEffectName, int damage, bool is_critical = false, int wait_frame = 0)
	{
		// Wraps a plain number in a DamageInfo with element NONE and the flags given here.
		this.SetHit(hitEffectName, new RogueLib.DamageInfo(damage, 1f, RogueLib.ELEMENT.TYPE.NONE, true, false, false, string.Empty, false, false, 0, false), is_critical, wait_frame);
	}

		/// <summary>
		/// Reads the enemy record from PvP when a team icon exists or the scene is "05_Pvp", and
		/// from the game engine in "03_Game". In other scenes the record stays null and the
		/// position stays default. Negative damage shows the miss effect at once, with no hit
		/// animation.
		/// </summary>
		public void SetHit(string hitEffectName, RogueLib.DamageInfo damage, bool is_critical = false, int wait_frame = 0)
	{
		RogueLib.EnemyClass enemyClass = null;
		RogueLib.POINT position = new POINT();
		if (this.teamIconManager != null || DfangUtil.GetSceneName() == "05_Pvp")
		{
			enemyClass = PVPEnemyManager.Instance.enemyClasses[this.enemyObjectArrayIdx];
			position = enemyClass.position;
		}
		else if (DfangUtil.GetSceneName() == "03_Game")
		{
			enemyClass = RogueEngine.Instance.enemyManager.enemyClasses[this.enemyObjectArrayIdx];
			position = enemyClass.position;
		}

		if (damage.Num < 0)
		{
			this.makeHitDamage(new RogueLib.DamageInfo(-1, 1, RogueLib.ELEMENT.TYPE.NONE, true, false, false, string.Empty, false, false, 0, false));
			return;
		}

		this.is_hit_wait = true;
		this.hit_anime_max = 15;

		this.StartCoroutine(this.makeHitAnime(hitEffectName, position, damage, is_critical, wait_frame));

		if (this.teamIconManager != null)
		{
			// The gauge uses the HP before this hit is subtracted. For example, last HP 80, damage
			// 30 and max 200 give (80-30)/200 = 0.25, and demo_last_hp becomes 50, floored at 0.
			float v = (float)(this.demo_last_hp - damage.Num) / enemyClass.maxHitPoint;
			this.teamIconManager.SetHPGaugeRate(v);
			this.demo_last_hp -= damage.Num;
			if (this.demo_last_hp < 0)
			{
				this.demo_last_hp = 0;
			}
		}
		// The party gauge is the party's current HP excluding this enemy, plus this enemy's
		// displayed HP. A split child is counted under the boss's number, and gauges are indexed
		// from partyNo 1.
		if (DfangUtil.GetSceneName() == "05_Pvp")
		{
			var enemy_no = enemyClass.enemyNo;
			if (enemyClass.IsSplitChild() == true)
			{
				enemy_no = PVPManager.GetPVPInstance().charaBossEnemyNo;
			}
			var enemy = RogueLib.PVPEngine.characters.Get(enemy_no);
			if (enemy != null)
			{
				var party = RogueLib.PVPEngine.partys.Get1(enemy.partyNo);
				if (party != null)
				{
					PVPManager.GetPVPInstance().partyGuage[enemy.partyNo - 1].Value =
						party.GetTotalHitPointNowExclude(enemy_no) + this.demo_last_hp;
				}
			}
		}
	}

	/// <summary>
	/// Works like SetHit, but the caller supplies the tile for the hit effect; a zero point is
	/// replaced by the record's position. Every scene other than PvP reads from the game engine.
	/// </summary>
	public void SetHit2(string hitEffectName, RogueLib.POINT point, RogueLib.DamageInfo damage, bool is_critical = false, int wait_frame = 0)
	{
		RogueLib.EnemyClass enemyClass = null;
		if (this.teamIconManager != null || DfangUtil.GetSceneName() == "05_Pvp")
		{
			enemyClass = PVPEnemyManager.Instance.enemyClasses[this.enemyObjectArrayIdx];
		}
		else
		{
			enemyClass = RogueEngine.Instance.enemyManager.enemyClasses[this.enemyObjectArrayIdx];
		}

		if (damage.Num < 0)
		{
			this.makeHitDamage(new RogueLib.DamageInfo(-1, 1, RogueLib.ELEMENT.TYPE.NONE, true, false, false, string.Empty, false, false, 0, false));
			return;
		}

		this.is_hit_wait = true;
		this.hit_anime_max = 15;

		if (point.IsZero == true)
		{
			point.Set(enemyClass.position);
		}

		this.StartCoroutine(this.makeHitAnime(hitEffectName, point, damage, is_critical, wait_frame));

		if (this.teamIconManager != null)
		{
			float v = (float)(this.demo_last_hp - damage.Num) / enemyClass.maxHitPoint;
			this.teamIconManager.SetHPGaugeRate(v);
			this.demo_last_hp -= damage.Num;
			if (this.demo_last_hp < 0)
			{
				this.demo_last_hp = 0;
			}
		}
		if (DfangUtil.GetSceneName() == "05_Pvp")
		{
			var enemy_no = enemyClass.enemyNo;
			if (enemyClass.IsSplitChild() == true)
			{
				enemy_no = PVPManager.GetPVPInstance().charaBossEnemyNo;
			}
			var enemy = RogueLib.PVPEngine.characters.Get(enemy_no);
			if ( enemy != null ) {
				var party = RogueLib.PVPEngine.partys.Get1(enemy.partyNo);
				if (party != null)
				{
					PVPManager.GetPVPInstance().partyGuage[enemy.partyNo - 1].Value =
						party.GetTotalHitPointNowExclude(enemy_no) + this.demo_last_hp;
				}
			}
		}
	}

	/// <summary>
	/// Spawns the map hit effect (only in "03_Game" with a name), waits, then switches to the hit
	/// animation and plays sound and number effects. A negative wait_frame skips the wait.
	/// Otherwise the wait is wait_frame/30 + 0.23 s, scaled by the optional speed rate. For
	/// example, 6 frames gives 0.43 s, or 0.215 s at rate 0.5, and 0 frames still waits 0.23 s.
	/// </summary>
	private System.Collections.IEnumerator makeHitAnime(string hitEffectName, RogueLib.POINT position, RogueLib.DamageInfo damage, bool is_critical, int wait_frame = 0)
	{
		if (DfangUtil.GetSceneName() == "03_Game" && hitEffectName != string.Empty)
		{
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot(
					hitEffectName, position.x, position.y);
		}

		if (wait_frame == 0)
		{
			this.nextDamagePosition = 0;
		}

		float wait_time;
		if (wait_frame < 0)
		{
			wait_time = 0;
		}
		else
		{
			wait_time = 1.0f * wait_frame / 30;

			wait_time += 0.23f;
			if (GameManagerParam.Instance.SpeedValue.ContainsKey("TimeWait.Game.HitAnimeWaitRate"))
			{
				wait_time *= GameManagerParam.Instance.SpeedValue["TimeWait.Game.HitAnimeWaitRate"];
			}

			yield return new WaitForSeconds(wait_time);
		}

		// ウエイト終わったので移行
		// ちなみにウエイト中に次の呼出しが来ていたらやばい
		// しかしこの仕様ではウエイト中に新たに開始することが無いはずなので我慢
		this.is_hit_wait = false;
		this.is_hit = true;
		this.hit_anime_counter = 0;
		this.hit_anime_start_time = Time.time;
		string anim_name = "damage" ;
		if (this.isStan == false)
		{
			this._spriteEnemy.spriteName = anim_name;
			this._enemySpecialAnimName = string.Empty;
		}
		if (GameManager.instance != null)
		{
			if (GameManager.instance._playerManager != null)
			{
				if (damage.IsAmplifiedByAttribute == true)
				{
					SoundManager.PlaySE(Configure.Get("TkkouSound", "criticalHit"));
				}
				else
				{
					// The burst position picks the sound through integer division. For example,
					// interval 4 and wait 8 give 2, which plays "damage2", while wait 0 falls to
					// "monsterDamage".
					switch (wait_frame / GameManager.instance._playerManager.BurstAttackInterval)
					{
						case 1:
							SoundManager.PlaySE("damage1");
							break;
						case 2:
							SoundManager.PlaySE("damage2");
							break;
						case 3:
							SoundManager.PlaySE("damage3");
							break;
						default:
							SoundManager.PlaySE("monsterDamage");
							break;
					}
				}
			}
			else
			{
				if (damage.IsAmplifiedByAttribute == true)
				{
					SoundManager.PlaySE(Configure.Get("TkkouSound", "criticalHit"));
				}
				else
				{
					SoundManager.PlaySE("monsterDamage");
				}
			}

			makeHitEffect();
			// A critical shows only the critical effect. Otherwise the damage number is shown
			// unless in home mode. All of this runs only when GameManager.instance exists.
			if ( is_critical == true ) {
				makeEffectCritical(damage);
			}
			else if (this.is_home_mode == false)
			{
				makeHitDamage(damage);
			}
		}
		yield return 0;
	}

	/// <summary>
	/// Once hit_anime_max frames have passed, it restores the idle frame (unless dead or stunned)
	/// and clears is_hit. While only the wait flag is set, Update still calls this, which holds the
	/// lower-priority states.
	/// </summary>
	private void animeHit()
	{
		hit_anime_counter = Mathf.FloorToInt((Time.time - hit_anime_start_time) / anime_duration_time);
		if (hit_anime_counter >= hit_anime_max)
		{
			if ((is_dead == false) && (this.isStan == false))
			{
				_spriteEnemy.spriteName = _enemyAnimName + (_enemyAnimNo + 1);
			}
			is_hit = false;
		}
	}

	/// <summary>
	/// The effect is scaled 0.7 by default and 1.2 outside the game scene in solo duel mode. It is
	/// created asynchronously and attached at this object's local origin.
	/// </summary>
	private void makeHitEffect()
	{
		var s = new Vector3(0.7f, 0.7f, 1.0f);
		if (DfangUtil.GetSceneName() != "03_Game"
		&& PVPManagerParam.Instance.PlayMode == PVPManagerParamMode.SoloDuelPlay)
		{
				s = new Vector3(1.2f, 1.2f, 1.0f);
		}
		ResourceCache.Create<GameObject>("Effect196_NewEffectHit")
			.Subscribe(effect =>
			{
				effect.transform.SetParent(base.transform, false);
				effect.transform.localPosition = Vector3.zero;
				effect.transform.localScale = s;
			});
	}

	/// <summary>
	/// Writes the number and the element colours (index 0 for text, 1 for outline) to the label
	/// under the text-baking camera. The effect is created a frame later, through
	/// CreateEffectPrefab.
	/// </summary>
	private void makeEffectCritical(RogueLib.DamageInfo damage)
	{
		Color[] clrs = DfangUtil.GetElementFontColors(damage.Element);
		var label = MonoSingleton<GameEffectCreator>.Instance.TextBakingCamera.transform.Find("Label_Damage").GetComponent<UILabel>();
		label.color = clrs[0];
		label.effectColor = clrs[1];
		label.text = damage.Num.ToString();

		StartCoroutine(this.CreateEffectPrefab(clrs[0]));
	}

	private System.Collections.IEnumerator CreateEffectPrefab(Color c)
	{
		// Waiting for the end of the frame lets the camera render the label into its target
		// texture before the effect reads it.
		yield return new WaitForEndOfFrame();

		MonoSingleton<GameEffectCreator>.instance.CreateEffectOnParent("08_EffectCriticalHitNew", gameObject, Vector3.one,
			(instance) => {
				var effect = instance.GetComponent<Effect008_CriticalHit>();
				effect.SetTexture(MonoSingleton<GameEffectCreator>.Instance.TextBakingCamera.targetTexture);
				effect.SpriteCriticalPS.startColor = c;
			});
	}

	// ダメージ表示
	private void makeHitDamage(RogueLib.DamageInfo damage)
	{
		// A negative number shows the miss prefab instead of digits, with its sprite at depth 50.
		if (damage.Num < 0)
		{
			var parent_position = this.effectDamage.transform.localPosition;
			var prefab = (GameObject)GameObject.Instantiate(this.effectDamageMiss, parent_position, Quaternion.identity);

			prefab.transform.parent = this.transform;
			prefab.transform.localPosition = parent_position;
			prefab.transform.localScale = new Vector3(1, 1, 1);
			var sprite = prefab.transform.FindChild("Sprite0").GetComponent<UIWidget>();
			sprite.depth = 50;
		}
		else
		{
			var parent_position = this.effectDamage.transform.localPosition;
			var prefab = (GameObject)GameObject.Instantiate(this.effectDamage, parent_position, Quaternion.identity);

			prefab.transform.parent = this.transform;
			prefab.transform.localPosition = parent_position;
			prefab.transform.localScale = new Vector3(1, 1, 1);
			prefab.GetComponent<DispNumber>().SetNumber(damage.Num);
			
			// Styles are checked in order: amplified by attribute flashes with "Amplified",
			// amplified by element uses "Good", and overkill flashes with "Normal".
			string damage_type = "Normal";
			if (damage.IsAmplifiedByAttribute == true)
			{
				damage_type = "Amplified";
				prefab.GetComponent<DispNumber>().EnableFlash = true;
			}
			else if (damage.IsAmplifiedByElement == true)
			{
				damage_type = "Good";
			}
			else if (damage.IsOverKill == true)
			{
				damage_type = "Normal";
				prefab.GetComponent<DispNumber>().EnableFlash = true;
			}
			prefab.GetComponent<Animation>().Play("AnimationDamageNumber" + damage_type);

			var clr = DfangUtil.GetElementFontColors(damage.Element);
			prefab.GetComponent<DispNumber>().SetColor(clr[0], clr[1]);

			// The number rises 80 units from the anchor over 0.2 s.
			TweenPosition.Begin(prefab, 0.2f, parent_position + new Vector3(0, 80f));
			this.nextDamagePosition += 12;
		}
	}

	// 必殺技
	public bool SetSpecial()
	{
		if (this.anim.SpecialSprite.TableCount > 0)
		{
			is_special = true;//generator.MoveEndNowは無し
			special_anime_counter = 0;//攻撃のアニメーション用変数リセット
			this._enemySpecialAnimName = string.Empty;
			special_anime_start_time = Time.time;
			return true;
		}
		return false;
	}
	/// <summary>
	/// A frame missing from the special table falls back to the attack table at the same index. The
	/// sprite is resolved like the attack sprite, with the unchanged name and then "move_BC_1" as
	/// the final fallbacks. The sprite does not lunge; it sits at height 40. At the end of the
	/// table it either restarts (dormant loop) or restores the idle frame, its flip and the resting
	/// height.
	/// </summary>
	private void animeSpecial(bool is_loop = false)
	{
		string anime_name = this.anim.SpecialSprite.GetTable(this.special_anime_counter);
		if (anime_name == string.Empty)
		{
			anime_name = this.anim.AttackSprite.GetTable(this.special_anime_counter);
		}
		if (this._enemySpecialAnimName != anime_name)
		{
			this._enemySpecialAnimName = anime_name;
			var name = anime_name;
			var before_name = name;
			switch (this._enemyDirection)
			{
				case RogueLib.DIRECTION.NORTH:
					name = name.Replace("_BC_", "_TC_");
					break;

				case RogueLib.DIRECTION.WEST:
					name = name.Replace("_BC_", "_ML_");
					break;

				case RogueLib.DIRECTION.EAST:
					name = name.Replace("_BC_", "_MR_");
					break;

				case RogueLib.DIRECTION.NORTHWEST:
					name = name.Replace("_BC_", "_TL_");
					break;

				case RogueLib.DIRECTION.SOUTHWEST:
					name = name.Replace("_BC_", "_BL_");
					break;

				case RogueLib.DIRECTION.NORTHEAST:
					name = name.Replace("_BC_", "_TR_");
					break;

				case RogueLib.DIRECTION.SOUTHEAST:
					name = name.Replace("_BC_", "_BR_");
					break;

				default:
					break;
			}
			bool is_flip = false;
			if (_spriteEnemy.atlas.GetSprite(name) == null)
			{
				switch (this._enemyDirection)
				{
					case RogueLib.DIRECTION.EAST:
						name = before_name.Replace("_BC_", "_ML_");
						is_flip = true;
						break;

					case RogueLib.DIRECTION.NORTHEAST:
						name = before_name.Replace("_BC_", "_TL_");
						is_flip = true;
						break;

					case RogueLib.DIRECTION.SOUTHEAST:
						name = before_name.Replace("_BC_", "_BL_");
						is_flip = true;
						break;
				}
				if (_spriteEnemy.atlas.GetSprite(name) == null)
				{
					is_flip = false;
					name = before_name;
					if (_spriteEnemy.atlas.GetSprite(name) == null)
					{
						name = "move_BC_1";
					}
				}
			}
			this._spriteEnemy.spriteName = name;
			if (is_flip == true)
			{
				this._spriteEnemy.flip = UIBasicSprite.Flip.Horizontally;
			}
			else
			{
				this._spriteEnemy.flip = UIBasicSprite.Flip.Nothing;
			}
		}

		var position = Vector3.zero;
		var anime_distance = 0.0f;
		switch (this._enemyDirection)
		{
			case RogueLib.DIRECTION.NORTH:
				position = new Vector3(0, anime_distance + 40, 0);
				break;

			case RogueLib.DIRECTION.WEST:
				position = new Vector3(-anime_distance, 40, 0);
				break;

			case RogueLib.DIRECTION.EAST:
				position = new Vector3(anime_distance, 40, 0);
				break;

			case RogueLib.DIRECTION.NORTHWEST:
				position = new Vector3(-anime_distance, anime_distance + 40, 0);
				break;

			case RogueLib.DIRECTION.SOUTHWEST:
				position = new Vector3(-anime_distance, -anime_distance + 40, 0);
				break;

			case RogueLib.DIRECTION.NORTHEAST:
				position = new Vector3(anime_distance, anime_distance + 40, 0);
				break;

			case RogueLib.DIRECTION.SOUTHEAST:
				position = new Vector3(anime_distance, -anime_distance + 40, 0);
				break;

			default:
				position = new Vector3(0, -anime_distance + 40, 0);
				break;
		}
		this._spriteEnemy.transform.localPosition = position;

		special_anime_counter = Mathf.FloorToInt((Time.time - this.special_anime_start_time) / anime_duration_time);
		// With an empty special table and is_loop set, TableCount is 0, so the loop restarts on
		// every frame and keeps showing attack frame 0.
		if (this.special_anime_counter >= this.anim.SpecialSprite.TableCount)
		{
			if (is_loop)
			{
				special_anime_counter = 0;
				special_anime_start_time = Time.time;
			}
			else
			{
				special_anime_counter = 0;
				this._spriteEnemy.spriteName = _enemyAnimName + (_enemyAnimNo + 1);
				if (this.is_flip_lr == true)
				{
					this._spriteEnemy.flip = UIBasicSprite.Flip.Horizontally;
				}
				else
				{
					this._spriteEnemy.flip = UIBasicSprite.Flip.Nothing;
				}
				position = new Vector3(0, 1.0f / GetAtlasScale() * 40f, 0);
				this._spriteEnemy.transform.localPosition = position;
				is_special = false;
			}
		}
	}

	public void SetHidden()
	{
		this._spriteEnemy.gameObject.SetActive(false);
		if (this.dummySprite != null)
		{
			this.dummySprite.SetActive(false);
		}
		this.cursor.gameObject.SetActive(false);
	}
	// 戻り値はダミーの事前表示が無いかどうか
	public bool SetVisible()
	{
		if (this.dummySprite == null)
		{
			this._spriteEnemy.gameObject.SetActive(true);
			this.cursor.gameObject.SetActive(this.is_cursor);
			return true;
		}
		else
		{
			this.dummySprite.SetActive(true);
			return false;
		}
	}

	// 移動終了時に呼ばれる
	public void MoveEnd()
	{
	}
	public void SetPriority(int prio)
	{
		this._spriteEnemy.depth = prio;
	}

	// 体力がゼロになったとき呼ばれることがある（ドロップした、死んだならすぐ消える
	private void makeEffectFangDrop()
	{
		// Without a game manager (home mode) there is no drop effect.
		if (this.gameManager == null)
		{
			return;
		}
		// The tier follows the fang number: above 15000 gives 3, above 13000 gives 2, otherwise 1;
		// for example 14000 gives 2.
		int dropEffect = 1;
		if (this.haveFangNo > 15000)
		{
			dropEffect = 3;
		}
		else if (this.haveFangNo > 13000)
		{
			dropEffect = 2;
		}

		gameManager.m_effectCreator.MakeDropFang(gameObject, dropEffect, this.isPlusValue);
	}

	// 足元の止まった絵のスプライトネームを返す
	#region hoomegroundpicture
	public string GetBottomLeftSpriteName()
	{
		return "move_BL_1";
	}

	public string GetAttackBottomLeftSpriteName(int no = 1)
	{
		// For example, no 2 gives "attack_BL_2".
		return (string)(StringBufferTemporary.Sbt.i + "attack_BL_" + no);
	}
	#endregion

	// ポーズメニュー用、アニメーションを停めて任意の絵にする
	public void SetPauseImage(int prio)
	{
		this.is_stop = true;
		this.GetComponent<TweenPosition>().from = transform.localPosition;
		this.GetComponent<TweenPosition>().to = transform.localPosition;
		this.SetPriority(prio);
		this.SetDirection(RogueLib.DIRECTION.SOUTHWEST);
		this.cursor.gameObject.SetActive(false);
	}
	public void SetStop(bool stop)
	{
		this.is_stop = stop;
	}

	/// <summary>
	/// Tweens the enemy 1136 units up, then after 0.4 s either drops it from 1136 above onto the
	/// destination tile (same room, which also deactivates the dungeon-out effects) or moves it
	/// there hidden. Tile coordinates map to x*MC_WIDTH and -y*MC_HEIGHT.
	/// </summary>
	public void SetWarp(RogueLib.ENEMY.DATA edata, RogueLib.POINT from, RogueLib.POINT to, bool is_same_room)
	{
		gameObject.GetComponent<TweenPosition>().from = transform.localPosition;
		gameObject.GetComponent<TweenPosition>().to =
			new Vector3(transform.localPosition.x, transform.localPosition.y + 1136f, transform.localPosition.z);
		gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		gameObject.GetComponent<TweenPosition>().PlayForward();
		if (is_same_room == true)
		{
			MonoSingleton<GameEffectCreator>.instance.Delay(0.4f, () =>
			{
				gameObject.GetComponent<TweenPosition>().to =
					new Vector3((to.x * gameManager.MC_WIDTH), (to.y * -gameManager.MC_HEIGHT), transform.localPosition.z);
				gameObject.GetComponent<TweenPosition>().from =
					gameObject.GetComponent<TweenPosition>().to + new Vector3(0, 1136f, 0);
				gameObject.GetComponent<TweenPosition>().ResetToBeginning();
				gameObject.GetComponent<TweenPosition>().PlayForward();
				var gos = Util.FindNames(this.gameManager._mapEffectRoot, "02_EffectDungeonOut(Clone)");
				if (anim != null)
				{
					foreach (var go in gos)
					{
						go.SetActive(false);
					}
				}
			});
		}
		else
		{
			MonoSingleton<GameEffectCreator>.instance.Delay(0.4f, () =>
			{
				this.transform.localPosition =
					new Vector3((to.x * this.gameManager.MC_WIDTH), (to.y * -this.gameManager.MC_HEIGHT), this.transform.localPosition.z);
				this.SetHidden();
			});
		}
	}

	/// <summary>
	/// Refreshed by both UpdateStatusIcon overloads and read by makeEffectFangDrop.
	/// </summary>
	private int haveFangNo;
#endregion effects

	// StatusIconをアップデート
	public void UpdateStatusIcon(EnemyClass enemyObject)
	{
		if (this.iconManager != null)
		{
			this.iconManager.UpdateEnemyStatusIcons(enemyObject);
		}
		this.haveFangNo = enemyObject.haveFangNo;

		if (this.teamIconManager != null)
		{
			EnemyClass pe = PVPEnemyManager.Instance.enemyClasses[this.enemyObjectArrayIdx];
			float v = (float)pe.hitPoint / pe.maxHitPoint;
			this.teamIconManager.SetHPGaugeRate(v);
			this.teamIconManager.SetAura(enemyObject.pvpData.IsUsePvpSkill == false && enemyObject.pvpData.skillTurn == 0);
			this.demo_last_hp = pe.hitPoint;
		}
	}

	public void UpdateStatusIcon(JObject json = null)
	{
		if (this.iconManager != null)
		{
			// Sets the icon's enemy number to this object's array index before the refresh.
			this.iconManager.EnemyNo = this.enemyObjectArrayIdx;
			if (json != null)
			{
				this.iconManager.UpdateStatusIcon(json);
			}
			else
			{
				this.iconManager.UpdateStatusIcon();
			}
		}
		RogueLib.EnemyClass e = RogueLib.EnemyManager.Instance.enemyClasses[this.enemyObjectArrayIdx];
		this.haveFangNo = e.haveFangNo;
	}

	/// <summary>
	/// HP shown on the PvP gauges. Hits subtract from it before the record changes, and
	/// UpdateStatusIcon and SetEnemyTeamNo set it back to the record's value.
	/// </summary>
	private int demo_last_hp = 0;
	public int GetDemoLastHp()
	{
		return demo_last_hp;
	}


	private PVPTeamIconManager teamIconManager;
	private int pvp_team_no;

	/// <summary>
	/// Index into the engines' enemy arrays. It must be set before SetEnemyTeamNo, SetHit or
	/// UpdateStatusIcon, which all index those arrays with it.
	/// </summary>
	private int enemyObjectArrayIdx;
	public void SetEnemyScale(Vector3 scale)
	{
		this.enemyScale = scale;
		transform.localScale = this.enemyScale;
	}

	/// <summary>
	/// Creates the team icon only once, from "Game/TeamIcon" + team_no + "Prefab"; later calls just
	/// store the number. The gauge starts at hitPoint/maxHitPoint, for example 150/300 = 0.5.
	/// </summary>
	public void SetEnemyTeamNo(int team_no)
	{
		pvp_team_no = team_no;
		if (teamIconManager == null)
		{
			var teamIconPrefab = Resources.Load("Game/TeamIcon" + team_no + "Prefab") as GameObject;
			var teamIconObject = Instantiate<GameObject>(teamIconPrefab);
			teamIconObject.transform.parent = this._spriteEnemy.gameObject.transform;
			teamIconObject.transform.localPosition = Vector3.zero;//生成時に消すため
			teamIconObject.transform.localScale = Vector3.one;
			teamIconManager = teamIconObject.GetComponent<PVPTeamIconManager>();
			teamIconManager.SetTeam(pvp_team_no);

			EnemyClass enemyClass = PVPEnemyManager.Instance.enemyClasses[enemyObjectArrayIdx];
			float v = (float)enemyClass.hitPoint / enemyClass.maxHitPoint;
			teamIconManager.SetHPGaugeRate(v);
			this.demo_last_hp = enemyClass.hitPoint;
		}
	}

	public PVPTeamIconManager GetTeamIconManager()
	{
		return teamIconManager;
	}

	public void HideTeamIcon()
	{
		if (this.teamIconManager != null)
		{
			// Hidden by zero scale; the object stays active.
			this.teamIconManager.transform.localScale = Vector3.zero;
		}
	}

	public int GetEnemyObjectArrayIdx()
	{
		return this.enemyObjectArrayIdx;
	}
	public void SetEnemyObjectArrayIdx(int idx)
	{
		enemyObjectArrayIdx = idx;
	}

	/// <summary>
	/// When true, non-forced SetDirection calls are ignored.
	/// </summary>
	public bool isDirFixed;


	// 自身のスプライトアトラスのスケールを返す
	public float GetAtlasScale()
	{
		// Only the first sprite of the atlas sets the scale, padding included.
		// Without the atlas's art (not shipped), the sprite keeps its scale.
		if (this._spriteEnemy == null || this._spriteEnemy.atlas == null || this._spriteEnemy.atlas.spriteList.Count == 0) return 1f;
		var	spriteData = this._spriteEnemy.atlas.spriteList[0];
		var maxSize = Mathf.Max( 

			spriteData.width + spriteData.paddingLeft + spriteData.paddingRight,
			spriteData.height + spriteData.paddingTop + spriteData.paddingBottom);

		// The scale is 216 over the larger padded side, clamped to [0.25, 1]. For example, 432
		// gives 0.5, 100 gives 1 and 1000 gives 0.25.
		return Mathf.Min(Mathf.Max(216f / maxSize, 0.25f), 1f);
	}

	/// <summary>
	/// Resets the root scale to 1 and applies the atlas scale, times multi, to the container
	/// instead. The sprite's height is set to 40/scale, so it stays 40 units after scaling; multi
	/// does not enter the height.
	/// </summary>
	public void ApplyAtlasScale(float multi = 1)
	{
		float scale = GetAtlasScale();

		transform.localScale = Vector3.one;
		this._spriteContainer.localScale = new Vector3(scale *multi, scale * multi, scale * multi);

		var child = this._spriteEnemy.transform;
		child.localPosition = new Vector3(child.localPosition.x, 1.0f / scale * 40f, child.localPosition.z);
	}

	/// <summary>
	/// Also suppresses damage numbers in makeHitAnime. Call it before Start so gameManager stays
	/// null.
	/// </summary>
	public void SetHomeMode()
	{
		this.is_home_mode = true;
		this.cursor.gameObject.SetActive(false);
	}

	/// <summary>
	/// prop 0-5 selects a colour suffix, and values outside that range leave the base name without
	/// one. For example, prop 1 for a boss gives "map_cursor_emeny_1r_boss".
	/// </summary>
	public void SetCursor(int prop, bool is_boss)
	{
		var name = StringBufferTemporary.Sbt.i + "map_cursor_emeny_";
		string[] colorName = new string[]{"0n", "1r", "2b", "3g", "4l", "5d"};
		if (0 <= prop && prop < colorName.Length)
		{
			name += colorName[prop];
		}
		if (is_boss)
		{
			name += "_boss";
		}
		this.cursor.gameObject.GetComponent<UISprite>().spriteName = (string)name;
	}

	public float GetAdjustHeight() {
		return this.heightOffset;
	}

	/// <summary>
	/// True while an attack, special or hit animation runs; a pending hit wait alone does not
	/// count.
	/// </summary>
	public bool IsDemo()
	{
		return this.is_attack || this.is_special || this.is_hit;
	}

	public RogueLib.DIRECTION GetDirection()
	{
		return _enemyDirection;
	}

	/// <summary>
	/// An empty name makes Update redraw the walk frame on its next run, unless a higher-priority
	/// state is active.
	/// </summary>
	public void ClearSpriteName()
	{
		_spriteEnemy.spriteName = string.Empty;
	}
}
