namespace RogueLib.ELEMENT {
	/// <summary>
	///	属性
	/// </summary>
	public enum TYPE
	{
		// 未入力
		NONE        = 0,
		

		/////////////////////////////////////////////////////////
		//! 属性タイプ
		/////////////////////////////////////////////////////////
		//! 火
		FIRE        = 1,
		//! 水
		WATER       = 2,
		//! 木
		TREE        = 3,
		//! 光
		LIGHT       = 4,
		//! 闇
		DARK        = 5,


		/////////////////////////////////////////////////////////
		// 特殊ステータス属性

		//! 祝福ダメージ
		BLESS	        = 11,
        //! 竜祝福＆回復
        DRAGONBLESS    = 12,
		//! 防御力吸収
		DEFENSEDRAIN	= 13,
		//! レベル吸収
		LEVELDRAIN		= 14,
		//! HP吸収
		HPDRAIN			= 15,
		//! HP吸収
		MAXHPDRAIN		= 16,
		
		
		/////////////////////////////////////////////////////////
		// 特殊系

		//! 爆発
		EXPLOSION		= 21,
		//! 自爆
		SUICIDEBOMB		= 22,
		//! 入れ替わり
		SWAP		    = 23,
		//! 指輪 脱出の杖
		RETURN			= 24,
		//! ランダムワープ
		TELEPORT		= 25,
		//! 分裂
		SPLIT		    = 26,
        //! 変身
        TRANSFORM       = 27,
        //! 幻影变身
        CHANGEDRAGON    = 28,
        //! 復活
        REBIRTH         = 29,
		

		/////////////////////////////////////////////////////////
		// 状態変化系

		//! 睡眠
		SLEEP			= 31,
		//! 麻痺睡眠
		DEEPSLEEP       = 32,
		//! 金縛り
		BIND			= 33,
		//! 暗闇以外の行動不能
		STUN			= 34,
		//! 毒
		POISON			= 35,
		//! 麻痺
		PARALYSIS		= 36,
		//! 暗闇
		BLIND			= 37,
		//! 幻惑
		HALLUCINATORY   = 38,
		//! 混乱
		CONFUSE			= 39,
		//! 石化
		PETRIFICATION	= 40,
		//! 衰弱
		WEAKENDED		= 41,
		//! 狂化
		BERSERK			= 42,
		//! 守護
		PROTECT			= 43,
		//! 沈黙
		SILENCE			= 44,
		//! 睡眠
		SHELL			= 45,
		//! 潜伏
		SNEAK			= 46,
		//! 透明
		INVISIBLE		= 47,
		//! 活性化
		REGEN			= 48,
		//! 加速
		HASTE			= 49,
		//! 減速
		SLOW			= 50,
        //! 不気味
        DISCURSE        = 51,
        //! 暗視
        NIGHTEYE        = 52,
		//! 死
		DEATH			= 53,
		//! 錆び
		RUST			= 54,
		//! 金盗み
		STEALGOLD       = 55,
		//! 装備破壊
		STEALITEM       = 56,

		/////////////////////////////////////////////////////////
		// 所持品系

		//! 賄賂
		GOLDUP          = 57,
        //! パワーアップ
        POWERUP         = 58,

		/////////////////////////////////////////////////////////
		// 後処理系

		//! 吹き飛ばし
		BLOWBACK		= 59,
		//! 乱れ斬り
		MULTISLASH		= 60,
		//! Blend sharp sword
        ACID            = 61,
        //! Missile
        MISSILE         = 62,
        //! 睡眠麻痺
        SLEEP_PARALYSIS  = 63,
        //! 無敵
        INVINCIBLE      = 64,
        //! 解毒
        ANTIDOTE        = 65,
        //! 勇気
        KEEPBRAVE       = 66,
        //! 封印
        SEAL            = 67,
        //! SKILLREADY
        SKILLREADY      = 68,
        //! 状態治療
        CURE_STATUS     = 69,
        //! ヒール
        HEAL            = 70,
        //! パワーダウン
        POWERDOWN      = 71,
	};
}
