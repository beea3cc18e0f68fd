using CodeStage.AntiCheat.ObscuredTypes;

namespace RogueLib.ENEMY
{
    /// <summary>
    /// 敵キャラクターのデータ。EnemyClassの基底で、PLAYER.DATAと同じくCharacterDataから派生する。
    /// セーブデータ(LOADSAVE.Enemy)に書かれる値を持つ。
    /// </summary>
    public abstract class DATA : CharacterData
    {
        /// <summary>EnemyManager.enemyClassesの添字(マップのenemyNo)。0は空き</summary>
        public int enemyNo;
        /// <summary>移動の目的地</summary>
        public POINT targetPosition = new POINT();
        /// <summary>
        /// This is saved as a single byte in the version-16 enemy record.
        /// </summary>
        public ACTION_MODE actionMode;
        /// <summary>ELEMENT.TYPEの値</summary>
        public int elementType;

        /// <summary>
        /// ObscuredInt keeps the value masked in memory. The property exposes a plain int, so
        /// callers never handle the obscured type.
        /// </summary>
        private ObscuredInt _excelId;
        /// <summary>エネミーマスタのID</summary>
        public int excelId { get { return _excelId; } set { _excelId = value; } }
        private ObscuredInt _mimeticExcelId;
        /// <summary>擬態中の見た目のエネミーマスタID</summary>
        public int mimeticExcelId { get { return _mimeticExcelId; } set { _mimeticExcelId = value; } }
        private ObscuredInt _prefabId;
        public int prefabId { get { return _prefabId; } set { _prefabId = value; } }
        private ObscuredInt _haveExperience;
        /// <summary>倒したときの経験値</summary>
        public int haveExperience { get { return _haveExperience; } set { _haveExperience = value; } }
        private ObscuredInt _haveItemNo;
        /// <summary>持っているアイテム(MapManager.itemDictの番号)。0は無し</summary>
        public int haveItemNo { get { return _haveItemNo; } set { _haveItemNo = value; } }

        #region 落とすファング
        private ObscuredInt _haveFangNo;
        public int haveFangNo { get { return _haveFangNo; } set { _haveFangNo = value; } }
        private ObscuredInt _haveFangLevel;
        public int haveFangLevel { get { return _haveFangLevel; } set { _haveFangLevel = value; } }
        private ObscuredInt _haveFangPlusHp;
        public int haveFangPlusHp { get { return _haveFangPlusHp; } set { _haveFangPlusHp = value; } }
        private ObscuredInt _haveFangPlusAttack;
        public int haveFangPlusAttack { get { return _haveFangPlusAttack; } set { _haveFangPlusAttack = value; } }
        private ObscuredInt _haveFangPlusDefense;
        public int haveFangPlusDefense { get { return _haveFangPlusDefense; } set { _haveFangPlusDefense = value; } }
        #endregion

        #region 行動の汎用パラメータ(スクリプトが使う)
        /// <summary>
        /// Their meaning is set by each enemy's action script. The save record carries four floats
        /// and four ints of the same shape.
        /// </summary>
        public float floatParam1;
        public float floatParam2;
        public float floatParam3;
        public float floatParam4;
        public int intParam1;
        public int intParam2;
        public int intParam3;
        public int intParam4;
        public bool IsBitParam1;
        public bool IsBitParam2;
        public bool IsBitParam3;
        public bool IsBitParam4;
        public bool IsBitParam5;
        public bool IsBitParam6;
        public bool IsBitParam7;
        public bool IsBitParam8;
        #endregion

        #region 行動の状態
        /// <summary>動けなかった続きの回数</summary>
        public int moveStopCounter;
        public int moveWaitCounter;
        public bool IsViewPlayer;
        public bool IsAttackedPlayer;
        /// <summary>最後に攻撃してきたのがプレイヤーか</summary>
        public bool IsLastAttackedPlayer;
        public bool IsMinimap;
        public bool IsEscapePlayer;
        public bool IsDangerEscape;

        /// <summary>盗みを済ませた</summary>
        public bool StealFlag;
        /// <summary>
        /// This is a read-only view; the flag is set through StealFlag.
        /// </summary>
        public bool IsSteal { get { return StealFlag; } }
        /// <summary>正体(擬態)を現した</summary>
        public bool RevelationFlag;
        /// <summary>
        /// This is a read-only view; it is set through RevelationFlag.
        /// </summary>
        public bool IsRevelation { get { return RevelationFlag; } }
        #endregion
    }
}
