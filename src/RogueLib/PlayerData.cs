/**
 * プレイヤー情報
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using RogueLib;

#pragma warning disable 0660,0661

namespace RogueLib
{
	namespace PLAYER
	{
		// プレイヤー情報定義
		public class CONST
		{
			public const int STEPCOUNT				= 100;				// 移動フレーム数
			public const int HUNGERCOUNT			= 2;				// 歩いたら満腹度減らす歩数
			public const int MAX_ARROW				= 99;				// アイテムの矢の最大所持数
			public const int MAX_BAGSIZE			= 8;				// 初期所持アイテム最大数
			public const int MAX_BAGSIZE_BUF		= 64;				// 所持アイテム最大数
			public const int MAX_CONTINUE			= 999;				// 継続年最大年数
			public const int CRITICAL_MAGNIFYING_BAREHANDED = 2;		// プレイヤークリティカル確率倍率
			public const int CRITICAL_MAGNIFYING_WEAPON     = 2;		// プレイヤークリティカル確率倍率
			public const int CRITICAL_MAGNIFYING_ENEMY		= 2;		// 敵のクリティカル確率倍率
			public const int BROKEN_WEAPON_RATE				= 30;		// プレイヤーの武防具が壊れる確率
			public const int STAGE_MAX_GOLD					= 1000000;	// フロアあたりの最大獲得金額
			public const int STAGE_MAX_EXPERIENCE			= 1500000;	// ステージ内での最大経験値
		}
		
	/// <summary>
	/// プレイヤー所持データ.
	/// </summary>
		public class BAG : ItemData, ICloneable
		{
			/// <summary>
			/// Whole seconds since the Unix epoch, written by GenerateSortValue.
			/// </summary>
			public long			sortValue;

			private readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, 0);

			/// <summary>
			/// Stored as an ObscuredByte from the anti-cheat library, so the raw value is hidden in
			/// memory, and it is converted on each access.
			/// </summary>
			private ObscuredByte _isEquipmentBit;
			public byte isEquipmentBit {
				get {return (byte)_isEquipmentBit;}
				set {_isEquipmentBit = (ObscuredByte)value;}
			}
			public bool IsEquipment {
				// Any non-zero byte reads as equipped, while the setter writes only 0 or 1.
				get {return ((byte)_isEquipmentBit == 0) ? false : true;}
				set {_isEquipmentBit = (ObscuredByte)((!value) ? (byte)0 : (byte)1);}
			}

			/// コンストラクタ
			public BAG()
			{
				Reset();
			}
			public BAG(BAG data)
			{
				Copy(data);
			}

			/// <summary>
			/// シャローコピー
			/// </summary>
			public object Clone()
			{
				// Reference fields end up shared between the clone and the source, whereas the
				// copy constructor goes through Copy.
				return this.MemberwiseClone();
			}

			// 初期化
			public void Reset()
			{
				// The base item fields are reset before the bag-only fields.
				base.Reset();
				sortValue = 0;
				isEquipmentBit = 0;
			}

			// 値をコピーする
			public void Copy(BAG data)
			{
				base.Copy(data);
				sortValue = data.sortValue;
				isEquipmentBit = data.isEquipmentBit;
			}

			/// 内部管理用の並び替え値を生成する
			public void GenerateSortValue()
			{
				DateTime now = DateTime.Now;
				// The current time is turned into UTC first, so the number of seconds does not
				// depend on the device's time zone.
				now = now.ToUniversalTime();
				var span = now - UNIX_EPOCH;
				sortValue = (long)span.TotalSeconds;
			}

			public override int PercentOfRelease
			{
				get
				{ 
					// An equipped item always reports a zero chance here and for stealing,
					// whatever the item data says.
					if (IsEquipment)
					{
						return 0;
					}
					return base.PercentOfRelease;
				}
			}
			public override int PercentOfStolen
			{
				get
				{ 
					if (IsEquipment)
					{
						return 0;
					}
					return base.PercentOfStolen;
				}
			}
		}

		/// 装備中の欠片
		public class FANG
		{
			private ObscuredInt _burstCost;
			private ObscuredInt _burstPoint;
			private ObscuredInt _skillCooldown;
			private ObscuredBool _bursted;

			public FANG()
			{
			}

			public int burstCost
			{
				get { return _burstCost; }
				set { _burstCost = value; }
			}

			public int burstPoint
			{
				get { return _burstPoint; }
				set { _burstPoint = value; }
			}

			public int skillCooldown
			{
				get { return _skillCooldown; }
				set { _skillCooldown = value; }
			}

			public bool bursted
			{
				get { return _bursted; }
				set { _bursted = value; }
			}

			public bool skillReady
			{
				// Ready only when a fang with a skill is attached and the cooldown has reached
				// zero or gone below.
				get { return (fang != null &&  fang.Skill != null && skillCooldown <= 0); }
			}

			public int baseBurstCost
			{
				get { return fang == null ? 0 : fang.BurstCost; }
			}

			public MonsterFang fang;

			public void Reset()
			{
				// Reset attaches an empty MonsterFang rather than null, so baseBurstCost then
				// reads that fang's burst cost instead of 0.
				fang = new MonsterFang();
				burstCost = 0;
				burstPoint = 0;
				skillCooldown = 0;
				bursted = false;
			}

			public void SetFang(MonsterFang f)
			{
				fang = f;
				if (fang != null && fang.Skill != null)
				{
					// The cooldown starts at the skill's turn count for the fang's skill level; a
					// null fang or one with no skill leaves the previous cooldown in place.
					skillCooldown = fang.Skill.GetTurn(fang.SkillLevel);
					// Passes Configure.Condition a callback keyed by tester.FastSkill that sets
					// the cooldown to zero.
					Configure.Condition("tester.FastSkill", () => skillCooldown = 0);
				}
			}
		}

		public class ARMAMENT
		{
			public Armament armament;

			public ARMAMENT()
			{

			}

			public void Reset()
			{
				// Reset attaches an empty Armament, so PlayerClass's null check skips only entries
				// set to null through SetArmament.
				armament = new Armament();
			}

			public void SetArmament(Armament armament)
			{
				this.armament = armament;
			}
		}

		// 各種一時変更用
		public class PLAYERADJUST
		{
			private ObscuredInt _maxHP;			// 最大HP
			// ※追加データ maxHP2
			// 　正しいパラメータを覚えてないので計算で求める
			// 　なぜに加算される・・・。
			private ObscuredInt _maxHP2;			// 最大HP

			private ObscuredInt _satiety;		// 満腹度
			private ObscuredInt _attack;		// 攻撃力
			private ObscuredInt _attackItem;	// 攻撃力持続知能
			private ObscuredInt _defense;		// 防御力
			private ObscuredInt _defenseItem;	// 防御力持続値

			private ObscuredInt _critical;		// クリティカル度
			private ObscuredInt _miss;			// ミス度
			private ObscuredInt _sneak;			// 隠密度
			private ObscuredInt _cureRate;		// 自動回復度
			private ObscuredInt _getGold;		// ゴールドを取った

			/// コンストラクタ
			public PLAYERADJUST()
			{
				// The constructor clears every field.
				Reset(true);
			}

			// 初期化
			public void Reset(bool isReset, bool isContinue = false)
			{
				// With isReset true every field is cleared, while isContinue true keeps maxHP2,
				// attack, attackItem, defense and defenseItem; with isReset false only satiety
				// through getGold are cleared. For example, Reset(true, true) zeroes maxHP but
				// keeps an attack of 5.
				if (isReset)
				{
					_maxHP = 0;
					if (!isContinue)
					{
						_maxHP2 = 0;
						_attack = 0;
						_attackItem = 0;
						_defense = 0;
						_defenseItem = 0;
					}
				}
				_satiety = 0;
				_critical = 0;
				_miss = 0;
				_sneak = 0;
				_cureRate = 0;
				_getGold = 0;
			}
			
			public int maxHP {
				get {return (int)_maxHP;}
				set {_maxHP = (ObscuredInt)value;}
			}
			public int maxHP2 {
				get {return (int)_maxHP2;}
				set {_maxHP2 = (ObscuredInt)value;}
			}

			public int satiety {
				get {return (int)_satiety;}
				set {_satiety = (ObscuredInt)value;}
			}
			public int attack {
				get {return (int)_attack;}
				set {_attack = (ObscuredInt)value;}
			}
			public int attackItem {
				get {return (int)_attackItem;}
				set {_attackItem = (ObscuredInt)value;}
			}
			public int defense {
				get {return (int)_defense;}
				set {_defense = (ObscuredInt)value;}
			}
			public int defenseItem {
				get {return (int)_defenseItem;}
				set {_defenseItem = (ObscuredInt)value;}
			}
			
			public int critical {
				get {return (int)_critical;}
				set {_critical = (ObscuredInt)value;}
			}
			public int miss {
				get {return (int)_miss;}
				set {_miss = (ObscuredInt)value;}
			}
			public int sneak {
				get {return (int)_sneak;}
				set {_sneak = (ObscuredInt)value;}
			}
			public int cureRate {
				get {return (int)_cureRate;}
				set {_cureRate = (ObscuredInt)value;}
			}
			public int getGold {
				get {return (int)_getGold;}
				set {_getGold = (ObscuredInt)value;}
			}
		}
	}
}
