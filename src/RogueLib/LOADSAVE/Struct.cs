using System;

namespace RogueLib.LOADSAVE {
    /// <summary>
	/// 遅延イベントデータ
	/// </summary>
    struct DelayEvent
    {
		/// 共通
		/// Byte[1]（２５６種まで対応）
        public byte position_x;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte position_y;

		/// 遅延イベントs
		/// 共通
		/// String（Xml形式）
        public string function;
        /// 共通
		/// String（Xml形式）
        public string param;
        /// 遅延イベントs
		/// float
        public float delayTime;
        /// 遅延イベント削除
		/// bool
        public bool deleteFlag;
    };
    
    /// <summary>
	/// 敵キャラクターデータ
	/// </summary>
    struct Enemy
    {
		/// 共通​
		/// Int[4]
        public Int32 excelId;
		/// 共通​
		/// Int[4]
        public Int32 mimeticExcelId;
 		/// 共通​
		/// Int[4]
        public Int32 prefabId;
      	/// 共通​
		/// Int[4]
        public Int32 hitPoint;
		/// 共通​
		/// Int[4]
        public Int32 maxHitPoint;
 		/// 共通​
		/// Uint[2]
        public UInt16 tacticalPoint;
      	/// 共通​
		/// Uint[2]
        public UInt16 attack;
		/// 共通​
		/// Uint[2]
        public UInt16 defense;
 		/// 共通​
		/// Uint[2]
        public UInt16 haveExperience;
      	/// 共通​
		/// Uint[2]
        public UInt16 haveGold;
		/// 共通​
		/// Uint[2]
        public UInt16 haveFangNo;
 		/// 共通​
		/// Uint[2]
        public UInt16 haveFangLevel;
      	/// 共通​
		/// Uint[2]
        public UInt16 haveFangPlusHp;
		/// 共通​
		/// Uint[2]
        public UInt16 haveFangPlusAttack;
 		/// 共通​
		/// Uint[2]
        public UInt16 haveFangPlusDefense;
      	/// 共通​
		/// Int[2]
        public Int16 agilityCounter;
		/// 共通​
		/// Int[2]
        public Int16 agility;
        /// 共通​
		/// String （Xml形式）
        public string exParam;
        /// 共通​
		/// String （Xml形式）
        public string driverParam;
        /// 共通​
		/// Float[4]
        public float powerUpValue;
        /// 共通​
		/// Float[4]
        public float param1Float;
        /// 共通​
		/// Float[4]
        public float param2Float;
        /// 共通​
		/// Float[4]
        public float param3Float;
        /// 共通​
		/// Float[4]
        public float param4Float;
        /// 共通​
		/// Int[4]
        public Int32 param1Int;
        /// 共通​
		/// Int[4]
        public Int32 param2Int;
        /// 共通​
		/// Int[4]
        public Int32 param3Int;
        /// 共通​
		/// Int[4]
        public Int32 param4Int;
          
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte enemyNo;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte position_x;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte position_y;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte targetPosition_x;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte targetPosition_y;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte direction;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte level;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte moveWaitCounter;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte sleepRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte deepSleepRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte dormantRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte bindRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte bind2RateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte stunRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte poisonRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte paralysisRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte blindRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte hallucinatoryRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte confuseRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte petrificationRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte weakenedRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte powerUpRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte powerDownRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte berserkRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte protectRateCount;
        /// 共通
		/// Byte[1]（２５６種まで对応）
        public byte silenceRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte silence2RateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte shellRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte sneakRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte invisibleRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte regenRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte hasteRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte slowRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte nitroRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte invincibleRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte sleepParalysisRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte skillReadyRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte sealRateCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte haveItemNo;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte inRoomNo;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte turnCounter;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte elementType;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte actionMode;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte moveStopCounter;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isBit1;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isBit2;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte paramBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isActiveTurnBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isViewPlayerBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isAttackedPlayerBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isMinimapBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isEscapePlayerBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isDangerEscapeBit;
    }
    
    /// <summary>
	/// フロア基本データ
	/// </summary>
    struct Floor
    {
		/// 共通
		/// Int[2], indexで使用する
        public UInt16 baseMapChipId;
        /// 共通
		/// Int[2], indexで使用する
        public UInt16 backMapChipId;
        /// 共通
		/// Int[2], indexで使用する
        public UInt16 backFrontMapChipId;
        /// 共通
		/// Int[2], indexで使用する
        public UInt16 frontMapChipId;

        /// 共通
		/// String （Xml形式）
        public string eventCommand;
        /// 共通
		/// String （Xml形式）
        public string goalCommand;
        /// 共通
		/// String （Xml形式）
        public string damageCommand;

        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte roomNo;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte enemyNo;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte itemNo;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte trapExcelId;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte floorBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte elementPositiveBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte elementNegativeBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte walkMoveBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte flyMoveBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte directAttackBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte rangeAttackBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte enemyDirection;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isObstacles;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isSlantProtection;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isBit1;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isBit2;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isDoorBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isWalkBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isTeleportBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isHazeBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isFogBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isMistBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isMonsterHouseBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isBossHouseBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isViewTrapBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isWalkmapBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isViewmapBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isMinimapBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isPlusTurnBit;
    }
    
    /// <summary>
	/// ゲームヘッダ
	/// </summary>
    struct GameHeader
    {
		/// 共通
		/// Byte[1]（２５６種まで対応）
        public byte version;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isStartBit;
        /// 共通
		/// Int[4]
        public Int32 gameSeed;
        /// 共通
		/// Uint[2]
        public UInt16 continueCount;
        /// 共通
		/// Uint[2]
        public UInt16 stageStepCount;
        /// 共通
		/// Uint[2]
        public UInt16 floorStepCount;
        /// 共通
		/// String （Xml形式）
        public string stageDropFangs;
        /// 共通
		/// String （楽曲名）
        public string bgmAfterContinue;
        /// 共通
		/// String （Xml形式）
        public string playGuid;
        /// 共通
		/// String （Xml形式）
        public string exParam;
        /// 共通
		/// Byte[1] 
        public byte isBit1;
        /// 共通
		/// Bool
        public bool isClear;
        /// 共通
        /// Float[4]
        public float playTime;
    }
    
    /// <summary>
	/// 床アイテムデータ
	/// </summary>
    struct Item
    {
		/// 共通
		/// Int[2], indexで使用する
        public UInt16 excelId;
        /// 共通
		/// Int[2], indexで使用する
        public UInt16 stackCount;
        /// 共通
		/// String （Xml形式）
        public string param;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte itemNo;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte parentNo;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte durability;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte attackAdjust;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte defenseAdjust;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte attackPercent;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte defensePercent;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte fitted;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isGetNotificationBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isFloorBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isJudgeBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isCurseBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isCoatingBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isPickupedBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isShowBit;
    }
    
    /// <summary>
	/// アイテム名称アセットデータ
	/// </summary>
    struct ItemName
    {
		/// 共通
		/// String（Xml形式）
        public string itemCode;
        /// 共通
		/// Int[2], indexで使用する
        public Int32 id;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isJudge;
    }
    
    /// <summary>
	/// プレイヤーキャラクター所持品データ
	/// </summary>
    struct PlayerBag
    {
		/// 共通
		/// Int[2], indexで使用する
        public UInt16 excelId;
        /// 共通
		/// String（Xml形式）
        public string param;
        /// 共通
		/// Long[8], Sort用
        public Int64 sortValue;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte itemNo;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte parentNo;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte durability;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte attackAdjust;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte defenseAdjust;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte attackPercent;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte defensePercent;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte stackCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte fitted;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isGetNotificationBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isEquipmentBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isJudgeBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isCurseBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isCoatingBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isUseSelectBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isCarryingBit;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isPickupedBit;
    }
    
    /// <summary>
	/// プレイヤーキャラクター所持品データ
	/// </summary>
    struct PlayerExBag
    {
        /// 共通
		/// Int[2], indexで使用する
        public Int32 itemId;/// 共通
		/// Int[2], indexで使用する
        public Int32 itemNum;
    }
    
    /// <summary>
	/// ステージヘッダ
	/// </summary>
    struct StageHeader
    {
		/// 共通
		/// Byte[1]（２５６種まで対応）
        public byte delayEventCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte triggerEventCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte playerBagCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte playerExBagCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte enemyCount;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte itemCount;
        /// 共通
		/// Int[4]
        public Int32 stageSeed;
        /// 共通
		/// Int[4]
        public Int32 randomCounter;
        /// 共通
		/// Int[4]
        public Int32 dungeonId;
        /// 共通
		/// Int[4]
        public Int32 stageId;
        /// 共通
		/// Int[4]
        public Int32 nextStageId;
        /// 共通
		/// Bool
        public bool isTeleportReadyFlag;
        /// 共通
		/// String （Xml形式）
        public string floorAvailableItems;
        /// 共通
		/// String （Xml形式）
        public string exParam;
    }
    
    /// <summary>
	/// トリガーイベントデータ
	/// </summary>
    struct TriggerEvent
    {
		/// 共通
		/// Byte[1]（２５６種まで対応）
        public byte position_x;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte position_y;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte triggerType;
        /// 共通
		/// Byte[1]（２５６種まで対応）
        public byte isActiveBit;
        /// 共通
		/// String（Xml形式）
        public string targetId;
        /// 共通
		/// String（Xml形式）
        public string command;
        /// 共通
		/// String（Xml形式）
        public string goalCommand;
    }
}
