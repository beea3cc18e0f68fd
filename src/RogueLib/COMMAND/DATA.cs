/*
 * Carries one command: an ACTION plus the data its handler may need, namely a message id, two
 * string payloads, target, item, trap and event numbers, three positions, a direction, an untyped
 * object and the player's hit points at creation. Every short constructor chains to the
 * four-argument one, which resets all fields, and a copy constructor duplicates another DATA. The
 * BGM, SE and From* methods change fields in place and return this, so they can be chained after
 * new.
 */
using RogueLib.ENTITY;

namespace RogueLib.COMMAND
{
    /// <summary>
    /// 操作命令データクラス
    /// </summary>
    public class DATA
    {
        // ------- Fields -----------------------------------------------------
        private ACTION _action;                 // 命令アクション定義

        private string _messageId;              // EXCEL参照ID
        private string _paramJson;              // 命令ごとにRCE上で使用するパラメータ
        private string _dataJson;               // データ

        private int _targetNo;                  // 対象敵 = EntityManagerのセル行位置番号
        private int _targetNo2;

        private int _itemNo;

        /// <summary>
        /// Public like the fields below, so these can be set directly as well as through their
        /// properties.
        /// </summary>
        public int _trapExcelId;                // Excel罠データへの参照

        public int _eventNo;

        public int _hitPoint;                   // プレイヤーのHP

        public POINT _fromPosition;             // 開始位置
        public POINT _toPosition;               // 終了位置

        public POINT _exPosition;

        public DIRECTION _direction;            // 移動方向/向き

        /// <summary>
        /// Untyped payload. The copy constructor passes on the same reference rather than a new
        /// object.
        /// </summary>
        public object _obj;

        // ------- Constructor ---------------------------------------- PUBLIC --
        public DATA()
            : this(ACTION.NONE, string.Empty, string.Empty, string.Empty)
        { }

        public DATA(ACTION action)
            : this(action, string.Empty, string.Empty, string.Empty) { }

        public DATA(ACTION action, string messageId)
            : this(action, messageId, string.Empty, string.Empty) { }

        /// <summary>
        /// A message id alone makes an ACTION.MESSAGE command.
        /// </summary>
        public DATA(string messageId)
            : this(ACTION.MESSAGE, messageId, string.Empty, string.Empty) { }

        public DATA(string messageId, string paramJson)
            : this(ACTION.MESSAGE, messageId, paramJson, string.Empty) { }

        /// <summary>
        /// dataJson defaults to an empty string, so calls with three arguments leave it empty.
        /// </summary>
        public DATA(ACTION action, string messageId, string paramJson, string dataJson = "")
        {
            _action = action;
            _messageId = messageId;
            _paramJson = paramJson;
            _dataJson = dataJson;

            _targetNo = 0;
            _targetNo2 = 0;

            _itemNo = 0;

            // The chained assignment sets both to 0.
            _trapExcelId = _eventNo = 0;

            _direction = DIRECTION.NONE;

            // Every instance gets new POINT objects, so no two commands start out sharing one.
            _fromPosition = new POINT();
            _toPosition = new POINT();
            _exPosition = new POINT();

            _obj = null;

            // Snapshots the player's hitPoint when the command is built. Without a PlayerManager
            // instance, _hitPoint keeps the int default of 0, and later HP changes do not update
            // it.
            if (PlayerManager.Instance != null) {
                _hitPoint = PlayerManager.Instance.playerClass.hitPoint;
            }
        }

        // ------- Constructor ------------------------------------------
        public DATA(DATA p)
        {
            // Value fields are copied, positions get new POINT objects built from the source's,
            // and _obj is the same reference as the source's.
            _action = p.action;

            _messageId = p.messageId;
            // paramYml and dataYml are the properties over _paramJson and _dataJson.
            _paramJson = p.paramYml;
            _dataJson = p.dataYml;

            _targetNo = p.targetNo;
            _targetNo2 = p.targetNo2;

            _itemNo = p.itemNo;

            _trapExcelId = p.trapExcelId;

            _eventNo = p.eventNo;

            _direction = p.direction;

            _fromPosition = new POINT(p.fromPosition);
            _toPosition = new POINT(p.toPosition);
            _exPosition = new POINT(p.exPosition);

            _obj = p.obj;

            _hitPoint = p.hitPoint;
        }

        // ------- Property ---------------------------------------------
        public ACTION action
        {
            get { return _action; }
            set { _action = value; }
        }

        public string messageId
        {
            get { return _messageId; }
            set { _messageId = value; }
        }

        public string paramYml
        {
            get { return _paramJson; }
            set { _paramJson = value; }
        }

        public string dataYml
        {
            get { return _dataJson; }
            set { _dataJson = value; }
        }

        public int targetNo
        {
            get { return _targetNo; }
            set { _targetNo = value; }
        }

        public int targetNo2
        {
            get { return _targetNo2; }
            set { _targetNo2 = value; }
        }

        public int itemNo
        {
            get { return _itemNo; }
            set { _itemNo = value; }
        }

        public int trapExcelId
        {
            get { return _trapExcelId; }
            set { _trapExcelId = value; }
        }

        public int eventNo
        {
            get { return _eventNo; }
            set { _eventNo = value; }
        }

        public int hitPoint
        {
            get { return _hitPoint; }
            set { _hitPoint = value; }
        }

        /// <summary>
        /// Unlike FromTo and its siblings, this setter stores the given POINT itself, so the caller
        /// and the command share it.
        /// </summary>
        public POINT fromPosition
        {
            get { return _fromPosition; }
            set { _fromPosition = value; }
        }
        public POINT toPosition
        {
            get { return _toPosition; }
            set { _toPosition = value; }
        }

        public POINT exPosition
        {
            get { return _exPosition; }
            set { _exPosition = value; }
        }

        public DIRECTION direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public object obj
        {
            get { return _obj; }
            set { _obj = value; }
        }

        // ------- Method - BGM -------------------------------------- PUBLIC --
        public DATA BGM(string bgmName)
        {
            _action = ACTION.BGM;
            // Builds the payload by concatenation. For example, BGM("title") gives
            // {"filename":"title"}. The name is inserted as it is, without escaping.
            _paramJson = @"{""filename"":""" + bgmName + @"""}";

            return this;
        }

        // ------- Method - SE --------------------------------------- PUBLIC --
        public DATA SE(string soundName)
        {
			// Same payload shape as BGM, under ACTION.SOUND.
			_action = ACTION.SOUND;
			_paramJson = @"{""filename"":""" + soundName + @"""}";

            return this;
        }

        // ------- Method - FromDirection ---------------------------- PUBLIC --
        public DATA FromDirection(POINT fromPosition, DIRECTION direction)
        {
            // The command keeps a new POINT built from the argument rather than the caller's
            // object.
            _fromPosition = new POINT(fromPosition);
            _direction = direction;

            return this;
        }

        // ------- Method - FromTo ----------------------------------- PUBLIC --
        public DATA FromTo(POINT fromPosition, POINT toPosition)
        {
            // Leaves _direction as it was.
            _fromPosition = new POINT(fromPosition);
            _toPosition = new POINT(toPosition);

            return this;
        }

        // ------- Method - FromToDirection -------------------------- PUBLIC --
        public DATA FromToDirection(POINT fromPosition, POINT toPosition, DIRECTION direction)
        {
            _fromPosition = new POINT(fromPosition);
            _toPosition = new POINT(toPosition);
            _direction = direction;

            return this;
        }
    }
}
