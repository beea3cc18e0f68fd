/*
 * Creates visual effects by loading prefab instances through ResourceCache and parenting them
 * under one of three roots (effect, map or UI) that Start caches from the GameManager. Each
 * instance is positioned, scaled and activated before the caller's callback receives it. Map
 * helpers turn chip coordinates into pixel offsets by multiplying by chip_size and negating Y. The
 * non-PVP skill cut-in locks the Lua screen and later unlocks it at the end of a DOTween sequence
 * that shakes the map's parent, and coroutines time the dungeon exit and delayed callbacks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using RogueLib;
using DG.Tweening;
using UniRx;

/// <summary>
/// ゲーム中に使うエフェクトを作る用のマネージャー
/// </summary>
[SLua.CustomLuaClass]
public class GameEffectCreator : MonoSingleton<GameEffectCreator>
{
	/// <summary>
	/// M.S.C._Sceneの参照がフォースオンにならないので直接ドラッグして用意しておきました
	/// </summary>
	public GameManager gameManager; 

	public Camera TextBakingCamera;

	public Dictionary<string, GameObject> m_srcEffects = new Dictionary<string, GameObject>();

	private GameObject		m_effectRootObject;
	private GameObject		m_mapRootObject;
	private GameObject		m_UIRootObject;
	private PlayerDispManager	m_playerDispManager;
	private int				chip_size;

    private static Dictionary<string, int> s_valueTable1;
    private static Dictionary<string, int> s_valueTable2;
    private static Dictionary<string, int> s_valueTable3;
    private static Dictionary<string, int> s_valueTable4;

	/// <summary>
	/// 自分のインスタンスをゲット
	/// </summary>
	/// <returns></returns>
	public static GameEffectCreator GetInstance()
	{
		return instance;
	}
	
	/// <summary>
	/// Every creation method reads these cached fields, so they depend on Start having run first.
	/// chip_size truncates MC_WIDTH to an int, so 64.7 would become 64.
	/// </summary>
	void Start()
	{
		m_effectRootObject	= gameManager._effectRoot;
		m_mapRootObject		= gameManager._mapEffectRoot;
		m_UIRootObject		= gameManager._UIEffectRoot;
		m_playerDispManager	= gameManager._playerManager;
		chip_size			= (int)gameManager.MC_WIDTH;
	}

	/// <summary>
	/// 最初の揺れ
	/// </summary>
	/// <returns>The shake.</returns>
	Tween PreShake()
	{
		// Shakes the parent of the map root, which moves everything under that parent together. It
		// lasts 2.2 seconds with 30 vibrations of up to 30 units, and InQuint easing makes it
		// strongest at the end.
		float duration		= 2.2f;
		int   vibrato		= 30;
		float randomness	= 10.0f;
		Vector3 powor		= new Vector3(30.0f,30.0f,0.0f);
		return m_mapRootObject.transform.parent.DOShakePosition(duration,powor,vibrato,randomness).SetEase(Ease.InQuint);
	}

	/// <summary>
	/// マップを揺らす
	/// </summary>
	/// <returns>The map.</returns>
	Tween ShakeMap()
	{
		// A shorter, stronger shake of the same transform: half a second, 10 vibrations, up to 50
		// units. MakeSkillCutin plays it after PreShake.
		float duration		= 0.50f;
		int   vibrato		= 10;
		float randomness	= 5.0f;
		Vector3 powor		= new Vector3(50.0f,50.0f,0.0f);
		return m_mapRootObject.transform.parent.DOShakePosition(duration,powor,vibrato,randomness).SetEase(Ease.InOutExpo);

	}
	
	/// <summary>
	/// エフェクトを親で指したオブジェクトに作る
	/// </summary>
	/// <param name="effectname">prefabの名前</param>
	/// <param name="parentObject">親のオブジェクト</param>
	/// <param name="callback">終了後に呼ばれて引数にエフェクトインスタンスが入ってるデリゲート</param>
	public void CreateEffectOnParent(string effectname, GameObject parentObject, Action<GameObject> callback = null)
	{
		CreateEffectOnParent(effectname, parentObject, Vector3.zero, Vector3.one, callback);
	}
	/// <summary>
	/// エフェクトを親で指したオブジェクトに作る
	/// </summary>
	/// <param name="effectname">prefabの名前</param>
	/// <param name="parentObject">親のオブジェクト</param>
	/// <param name="scale">エフェクトのスケール数</param>
	/// <param name="callback">終了後に呼ばれて引数にエフェクトインスタンスが入ってるデリゲート</param>
	public void CreateEffectOnParent(string effectname, GameObject parentObject, Vector3 scale, Action<GameObject> callback = null)
	{
		CreateEffectOnParent(effectname, parentObject, Vector3.zero, scale, callback);
	}
	/// <summary>
	/// エフェクトを親で指したオブジェクトに作る
	/// </summary>
	/// <param name="effectname">prefabの名前</param>
	/// <param name="parentObject">親のオブジェクト</param>
	/// <param name="localPos">エフェクトオブジェクトのlocalPosition</param>
	/// <param name="scale">エフェクトオブジェクトのlocalScale</param>
	/// <param name="callback">終了後に呼ばれて引数にエフェクトインスタンスが入ってるデリゲート</param>
	void CreateEffectOnParent(string effectname, GameObject parentObject, Vector3 localPos, Vector3 scale, Action<GameObject> callback = null)
	{
		// Placement and the callback both happen inside the subscription, so a caller gets the
		// instance only through the callback and never as a return value.
		ResourceCache.Create<GameObject>(effectname).Subscribe(instance => 
		{
			// Assigning transform.parent keeps the world position, so localPosition is set
			// afterwards to place the instance relative to its new parent.
			instance.transform.parent = parentObject.transform;
			instance.transform.localPosition = localPos;
			instance.transform.localScale = scale;
			instance.gameObject.SetActive(true);

			if (callback != null)
			{
				callback(instance);
			}
		});
	}

	/// <summary>
	/// エフェクトをEffectRootに作る
	/// </summary>
	/// <param name="effectname">prefabのファイル名</param>
	/// <param name="callback">終了後に呼ばれて引数にエフェクトがインスタンス入ってるデリゲート</param>
	public void CreateEffectOnEffectRoot(string effectname, Action<GameObject> callback = null)
	{
		CreateEffectOnEffectRoot(effectname, Vector3.one, callback);
	}
	public void CreateEffectOnEffectRoot(string effectname, Vector3 scale, Action<GameObject> callback = null)
	{ 
		CreateEffectOnParent(effectname, m_effectRootObject, scale, callback);
	}

	/// <summary>
	/// MapDispRootにエフェクトを作る
	/// </summary>
	/// <param name="effectname">prefabのファイル名</param>
	/// <param name="from_x">エフェクトを作りたい場所のマップチップX座標</param>
	/// <param name="from_y">エフェクトを作りたい場所のマップチップY座標</param>
	/// <param name="callback">終了後に呼ばれて引数にエフェクトがインスタンス入ってるデリゲート</param>
	public void CreateEffectOnMapRoot(string effectname, int from_x, int from_y, Action<GameObject> callback = null)
	{
		CreateEffectOnMapRoot(effectname, from_x, from_y, Vector3.one, callback);
	}
	public void CreateEffectOnMapRoot(string effectname, int from_x, int from_y, Vector3 scale, Action<GameObject> callback = null)
	{
		// The callback overload first places the instance at the map root's origin with unit
		// scale, then this lambda overwrites the position and scale.
		CreateEffectOnParent(effectname, m_mapRootObject, (instance) =>
		{

			// Y is negated so that higher rows go down the screen. With chip_size 64, chip (3, 2)
			// lands at (192, -128, 0).
			Vector3 pos = new Vector3(from_x * chip_size, from_y * chip_size * -1, 0.0f);
			instance.transform.localPosition = pos;
			instance.transform.localScale = scale;
			instance.gameObject.SetActive(true);

			if (callback != null)
			{
				callback(instance);
			}
		});
	}

	/// <summary>
	/// UIRootにエフェクトを作る
	/// </summary>
	/// <param name="effectname">prefabのファイル名</param>
	/// <param name="callback">終了後に呼ばれて引数にエフェクトインスタンスが入ってるデリゲート</param>
	public void CreateEffectOnUIRoot(string effectname, Action<GameObject> callback = null)
	{
		CreateEffectOnUIRoot(effectname, Vector3.one, callback);
	}
	public void CreateEffectOnUIRoot(string effectname, Vector3 scale, Action<GameObject> callback = null)
	{
		// With no UI root, nothing is created and the callback is never invoked.
		if (m_UIRootObject != null)
		{
			CreateEffectOnParent(effectname, m_UIRootObject, scale, callback);
		}
	}

	/// <summary>
	/// 矢を作る
	/// </summary>
	/// <returns>アニメーションが終了するまでの時間</returns>
	/// <param name="from_x">プレイヤーのX座標</param>
	/// <param name="from_y">プレイヤーのY座標</param>
	/// <param name="to_x">ターゲットのX座標</param>
	/// <param name="to_y">ターゲットのY座標</param>
	/// <param name="is_magic">魔法だったらtrue</param>
	public float MakeArrow(bool is_magic, int from_x, int from_y, int to_x, int to_y)
	{
		// Fire receives the player's facing plus the source and target in the same negated-Y pixel
		// space. The 0.2 seconds returned is fixed and does not depend on distance.
		CreateEffectOnMapRoot("EffectArrow", from_x, from_y, (instance) =>
		{
			instance.GetComponent<EffectArrowManager>().Fire(m_playerDispManager.GetDirection(), from_x * chip_size, from_y * -1 * chip_size, to_x * chip_size, to_y * -1 * chip_size, is_magic);
		});
		return 0.2f;
	}

	/// <summary>
	/// バトルスタート演出で見る城映像
	/// </summary>
	/// <param name="name">Name.</param>
	public void MakeCutinFloorStart(string name, bool is_last_floor = false)
	{
		CreateEffectOnUIRoot("EffectFloorStart", Vector3.one, (effect) =>
		{
			FloorStartController scriptObj = effect.GetComponent<FloorStartController>();
			scriptObj.SetDungeonName(name);
		});
	}

	/// <summary>
	/// アイテム投げを作る
	/// </summary>
	/// <returns>アニメーションが終了するまでの時間</returns>
	/// <param name="item_id">アイテムID</param>
	/// <param name="from_x">プレイヤーのX座標</param>
	/// <param name="from_y">プレイヤーのY座標</param>
	/// <param name="to_x">ターゲットのX座標</param>
	/// <param name="to_y">ターゲットのY座標</param>
	public float MakeItemThrow(int item_id, int from_x, int from_y, int to_x, int to_y)
	{
		float wait = 0.3f;
		CreateEffectOnMapRoot("EffectItemThrow", from_x, from_y, (instance) =>
		{
			wait = instance.GetComponent<EffectItemThrow>().Throw(m_playerDispManager.GetDirection(), item_id, from_x * chip_size, from_y * -1 * chip_size, to_x * chip_size, to_y * -1 * chip_size);
		});
		// The callback replaces the starting 0.3 with Throw's duration. The method returns
		// whatever wait holds when CreateEffectOnMapRoot returns, so Throw's value comes back only
		// if the callback has run by then.
		return wait;
	}

	/// <summary>
	/// ダンジョンから脱出する 
	/// </summary>
	public void MakeDungeonOut()
	{
		// SE再生
		SoundManager.PlaySE("jingle_getfang");

		StartCoroutine(warpOut());
	}

	/// <summary>
	/// プレイヤーがワープアウトする
	/// </summary>
	/// <returns></returns>
	IEnumerator warpOut()
	{
		// The exit effect appears 2.5 seconds after MakeDungeonOut, and the warp-out follows 0.8
		// seconds later, 3.3 seconds in total. The null check skips only that last step.
		yield return new WaitForSeconds (2.5f);

		// ワープアウト エフェクトを作る
		CreateEffectOnEffectRoot("02_EffectDungeonOut");

		yield return new WaitForSeconds (0.8f);

		if (gameManager._playerManager != null)
		{
			gameManager._playerManager.SetWarpOut();
		}
	}

	/// <summary>
	/// ゴールドがビカッとしてプラスになるやつを作る
	/// </summary>
	/// <param name="map_floor">MapFloorオブジェクト</param>
	/// <param name="gold_number">画面に表示するGoldの量</param>
	public void MakePickupGold(GameObject map_floor, int gold_number = 0)
	{
		CreateEffectOnParent("GoldNumber", map_floor, Vector3.zero, Vector3.one, (effect) =>
		{
			effect.GetComponent<DispNumber>().SetNumber(gold_number) ;
		});
	}

	/// <summary>
	/// フェードアウト (画面を徐々に黒くするやつ)
	/// </summary>
	public void MakeFadeOut()
	{
		CreateEffectOnParent("Sprite(FadeOut)", m_effectRootObject);
	}

	/// <summary>
	/// スキルが発動したとき、スキルカウント時に使うカットイン
	/// </summary>
	/// <param name="fang_no">fang番号.</param>
	public void MakeSkillCutin(int fang_no)
	{
		// The lock taken here is released only by the last callback of the tween sequence below,
		// after both shakes finish.
		ScriptMachine.LockScreen(); // Lua スレッドロック
		gameManager.MessageWait(1000);  // メッセージを 1000ms 進めなくする

		// The same fang_no later picks the sprite source from _enemyManager, so both lists are
		// indexed by the same slot.
		MonsterFang fang = PlayerManager.Instance.playerClass.equippedFangs[fang_no].fang;
		if (fang != null)
		{
			// 表示するパネル
			CreateEffectOnUIRoot("CutinSkill", (instance) =>
			{
				string uiKey = string.Empty;
				// Maps the element to a sprite suffix; FIRE, for example, gives bg_skill_red. Any
				// other Property leaves uiKey empty, which produces bg_skill_.
				switch (fang.Property)
				{
				case "NONE":
					uiKey = "none";
					break;
				
				case "FIRE":
					uiKey = "red";
					break;
				
				case "WATER":
					uiKey = "blue";
					break;
				
				case "TREE":
					uiKey = "green";
					break;

				case "LIGHT":
					uiKey = "light";
					break;

				case "DARK":
					uiKey = "dark";
					break;
				}

				// キャラの背景
				UISprite skillFrame = instance.transform.FindChild("PanelFront/Sprite(Back)").gameObject.GetComponent<UISprite>();
				skillFrame.spriteName = "bg_skill_" + uiKey;

				// キャラのアニメ
				UISprite enemySprite = instance.transform.FindChild("PanelMonster/Sprite(Monster)").gameObject.GetComponent<UISprite>();
				enemySprite.atlas = this.m_playerDispManager._enemyManager[fang_no]._spriteEnemy.atlas;
				enemySprite.spriteName = m_playerDispManager._enemyManager[fang_no].GetAttackBottomLeftSpriteName(2);
				// MakePixelPerfect sets the sprite's native size, and the scale set next then
				// doubles the atlas scale, so an atlas scale of 0.5 gives 1.
				enemySprite.MakePixelPerfect();
				float atlas_scale = m_playerDispManager._enemyManager[fang_no].GetAtlasScale ();
				enemySprite.transform.localScale = new Vector3(atlas_scale * 2, atlas_scale * 2, 1);

				// スキル名
				UILabel skillName = instance.transform.FindChild("PanelFront/Label(SkillName)").gameObject.GetComponent<UILabel>();
				skillName.text = fang.Skill.Name;

				// 消す
				Destroy(instance, 5);

				// PreShake runs for 2.2 seconds, then NextMessage advances the message, then
				// ShakeMap runs for 0.5 seconds. The UI is re-enabled and the screen unlocked
				// about 2.7 seconds after the panel appears.
				DOTween.Sequence().Append(this.PreShake())
					.AppendCallback(gameManager.NextMessage)
					.Append(this.ShakeMap())
					.AppendCallback(() =>
						{
							gameManager._uiController.SetActiveUI(true);
							ScriptMachine.UnlockScreen(); // Lua スレッドアンロック
					});

			});
		}
	}

	/// <summary>
	/// GVGでスキルが発動したとき、スキルカウント時に使うカットイン
	/// </summary>
	/// <param name="enemyNo">EnemyNo</param>
	public void MakeSkillCutinPVP(int enemyNo, bool hidden_enemy = false)
	{
		// This version neither locks the screen nor shakes the map, and it finds the panel's
		// children directly under the instance instead of under PanelFront or PanelMonster.
		EnemyClass enemyClass = RogueLib.PVPEngine.enemyManager.FindEnemy(enemyNo);
		if (enemyClass != null)
		{
			MonsterFang fang = enemyClass.pvpData.fang;
			if (fang != null)
			{
				// 表示するパネル
				CreateEffectOnUIRoot("CutinSkill", (instance) =>
				{
					string uiKey = string.Empty;
					switch (fang.Property)
					{
					case "NONE":
						uiKey = "none";
						break;
						
					case "FIRE":
						uiKey = "red";
						break;
						
					case "WATER":
						uiKey = "blue";
						break;
						
					case "TREE":
						uiKey = "green";
						break;
						
					case "LIGHT":
						uiKey = "light";
						break;
						
					case "DARK":
						uiKey = "dark";
						break;
					}

					// 赤パーティの人なら上だし青パーティなら下に出す
					if (enemyClass.pvpData.partyNo == 1)
					{
						// partyNo 1 places the panel 200 units below the UI root's origin; every
						// other party number places it 200 units above.
						instance.transform.localPosition = new Vector3(0.0f, -200.0f, 0.0f);
					}
					else
					{
						instance.transform.localPosition = new Vector3(0.0f, 200.0f, 0.0f);
					}

					// キャラの背景
					UISprite skillFrame = instance.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>();
					skillFrame.spriteName = "bg_skill_" + uiKey;
					
					// キャラのアニメ
					UISprite fangSprite = instance.transform.FindChild("Sprite(Monster)").gameObject.GetComponent<UISprite>();
					// The sprite comes from the GameManager's enemy object at index enemyNo, the
					// same number used for FindEnemy.
					fangSprite.atlas = MonoSingleton<GameManager>.instance.enemyObjectArray[enemyNo].GetComponent<EnemyManager>()._spriteEnemy.atlas;
					fangSprite.spriteName = MonoSingleton<GameManager>.instance.enemyObjectArray[enemyNo].GetComponent<EnemyManager>().GetAttackBottomLeftSpriteName(2);
					fangSprite.MakePixelPerfect();
					float atlas_scale = MonoSingleton<GameManager>.instance.enemyObjectArray[enemyNo].GetComponent<EnemyManager>().GetAtlasScale ();
					fangSprite.transform.localScale = new Vector3(atlas_scale * 2, atlas_scale * 2, 1);
					
					// スキル名
					UILabel skillName = instance.transform.FindChild("Label(SkillName)").gameObject.GetComponent<UILabel>();
					skillName.text = fang.PvpSkill.Name;

					// 敵が見えない系スキルの場合は敵の画像を消す
					if(hidden_enemy)
					{
						// A zero scale hides the monster sprite without removing it, and the skill
						// name moves to the panel's center.
						fangSprite.transform.localScale = Vector3.zero;
						skillName.transform.localPosition = Vector3.zero;
					}
					
					// バトルではない場合はメッセージを表示する
					if (DfangUtil.GetSceneName() != "03_Game")
					{
						// The message arguments are built as a JSON object whose keys 0 and 1 hold
						// the enemy's name and the skill name for E87.
						MonoSingleton<GameManager>.instance.AddMessage(StringManager.EditMessage("E87", "{\"0\":\"" + enemyClass.Name + "\",\"1\":\"" + fang.PvpSkill.Name + "\"}"));
					}
					
					// 消す
					Destroy(instance, 5);
				});
			}
		}
	}

	/// <summary>
	/// スキル発動時のカットインを一定時間後に消すためのコール
	/// MSC中じゃないときに使ってね
	/// </summary>
	/// <param name="sec">Sec.</param>
	/// <param name="callback">Callback.</param>
	public void Delay(float sec, System.Action callback)
	{
		// WaitForSeconds counts scaled time. The callback does not fire if this object is disabled
		// or destroyed first.
		StartCoroutine(delayCoroutine(sec, callback));
	}
	private IEnumerator delayCoroutine(float sec, System.Action callback)
	{
		yield return new WaitForSeconds(sec);
		callback();
	}

	/// <summary>
	/// 新しい部屋に入った時の効果
	/// </summary>
	/// <param name="min_x">最小X座標</param>
	/// <param name="min_y">最小Y座標</param>
	/// <param name="max_x">最大X座標</param>
	/// <param name="max_y">最大Y座標</param>
	/// <param name="px">プレイヤーのX座標</param>
	/// <param name="py">プレイヤーのY座標</param>
	public float MakeNewRoom(int min_x, int min_y, int max_x, int max_y, int px, int py)
	{
		// Gives the room's center relative to the player, in chips. For x from 2 to 6 with the
		// player at 3: (6 - 2) / 2 + 2 - 3 = 1. The width counts tiles inclusively, so 5.
		float pos_x = (max_x - min_x) / 2.0f + min_x - px;
		float pos_y = (max_y - min_y) / 2.0f + min_y - py;
		int width	= max_x - min_x + 1;
		int height	= max_y - min_y + 1 ;


		CreateEffectOnEffectRoot("50_EffectNewRoom", Vector3.one, (instance) =>
		{
			// The position is set under the effect root, then SetParent keeps that world position
			// while moving the instance under the map root. The Container child is stretched to
			// the room size in tiles.
			instance.transform.localPosition = new Vector3(pos_x * chip_size, pos_y * -1 * chip_size, 0);
			instance.transform.FindChild("Container").transform.localScale = new Vector3(width, height, 1);
			instance.transform.SetParent(m_mapRootObject.transform);

			// エフェクトオブジェクトが消す
			float animation_time = instance.gameObject.GetComponent<Animation>().clip.length;
			Destroy(instance, animation_time + 0.5f);

		});
		return 0.2f;
	}

	/// <summary>
	/// エネミーを倒した時にキラキラが出る
	/// </summary>
	/// <param name="enemy"></param>
	public void MakeDropFang(GameObject enemy, int fang_level = 1, bool isPlusValue = false)
	{
		// The enemy's localPosition is reused under the map root, so the two match only when the
		// enemy shares that coordinate space. Level 3 selects mc_item_fang_r3.
		CreateEffectOnParent("14_EffectDropFang", m_mapRootObject, enemy.transform.localPosition, Vector3.one, (ins) =>
		{
			ins.transform.FindChild("FangMoverX/Sprite").gameObject.GetComponent<UISprite>().spriteName = "mc_item_fang_r" + fang_level.ToString();
			ins.transform.FindChild("FangMoverX/Sprite/PlusMark").gameObject.SetActive(isPlusValue);
		});
	}
}
