/*
 * Holds one item instance's own state (ids, durability, adjustments, stack count, flag bytes and a
 * free-form JSON parameter string) and answers rule questions by combining that state with the
 * master row that ExcelDataManager looks up by excelId. The param string and the parsed paramJson
 * object are two views of the same data, and each setter rebuilds the other. Judged state, the
 * displayed name and the steal and release percentages also read shared master and engine state,
 * so their results can change while this object stays the same. Reset and Copy both go through the
 * public setters, so assigning param always reparses it.
 */
using System;
using System.Linq;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ProtocolBuffers;
using RogueLib.MAP.ITEM;
using RogueLib.PLAYER;
using RogueService;
using SLua;
using RenriRia.CS;

namespace RogueLib
{
    [CustomLuaClass]
    public class ItemData : IItemData
    {
        /// <summary>
        /// Numbers and the param string are held in ObscuredInt and ObscuredString, which keep
        /// values encoded in memory; the public int and string properties convert to and from plain
        /// values on each access.
        /// </summary>
        private ObscuredInt _itemNo;
        private ObscuredInt _parentNo;
        private ObscuredInt _excelId;
        private ObscuredInt _durability;
        private ObscuredInt _attackAdjust;
        private ObscuredInt _defenseAdjust;
        private ObscuredInt _attackPercent;
        private ObscuredInt _defensePercent;
        private ObscuredInt _stackCount;
        private ObscuredInt _fitted;
        private ObscuredString _param;

        /// <summary>
        /// Each flag byte has two views: a raw byte property that stores any value unchanged, and a
        /// bool property whose setter writes only 0 or 1. Except for IsJudge, the bool getter reads
        /// any nonzero byte as true.
        /// </summary>
        private byte _isGetNotificationBit;
        private byte _isPickupedBit;
        private byte _isJudgeBit;
        private byte _isCurseBit;
        private byte _isCoatingBit;

        /// <summary>
        /// Parsed form of _param; it starts as an empty object, so IsValue and SetBool work before
        /// any param is assigned.
        /// </summary>
        private JObject _paramJson = new JObject();

        public int itemNo { get { return _itemNo; } set { _itemNo = value; } }
        public int parentNo { get { return _parentNo; } set { _parentNo = value; } }
        public int excelId { get { return _excelId; } set { _excelId = value; } }
        public int durability { get { return _durability; } set { _durability = value; } }

        /// <summary>
        /// Adds value, clamps durability to 0..99 and returns the change that fit. Old 5 plus -8
        /// clamps to 0 and returns 5, a positive count of what was removed. Old 95 plus 10 clamps
        /// to 99 and returns 4. An add that needs no clamp returns value unchanged.
        /// </summary>
        public int AddDurability(int value)
        {
            var result = _durability;
            _durability += value;
            if (_durability < 0) {
                _durability = 0;
                return result;
            } else if (_durability > 99) {
                _durability = 99;
                return _durability - result;
            }
            return value;
        }

        public int attackAdjust { get { return _attackAdjust; } set { _attackAdjust = value; } }
        public int defenseAdjust { get { return _defenseAdjust; } set { _defenseAdjust = value; } }
        public int attackPercent { get { return _attackPercent; } set { _attackPercent = value; } }
        public int defensePercent { get { return _defensePercent; } set { _defensePercent = value; } }
        public int stackCount { get { return _stackCount; } set { _stackCount = value; } }
        public int fitted { get { return _fitted; } set { _fitted = value; } }
        public string param {
            get { return _param.ToString(); }
            set {
                _param = value;
                // A string starting with '{' replaces _paramJson with a newly parsed object. Any
                // other string, the empty one included, clears the current object in place, so a
                // reference taken earlier from paramJson is emptied as well.
                if (_param.ToString().StartsWith("{")) {
                    _paramJson = JsonConvert.DeserializeObject<JObject>(_param.ToString());
                } else {
                    _paramJson.RemoveAll();
                }
            }
        }

        public JObject paramJson {
            get { return _paramJson; }
            // Keeps the given object by reference and reserializes it into _param. Later edits
            // made directly on that object reach _param only when SetBool or this setter runs
            // again.
            set {
                _paramJson = value;
                _param = JsonConvert.SerializeObject(_paramJson);
            }
        }

        public byte isGetNotificationBit { get { return _isGetNotificationBit; } set { _isGetNotificationBit = value; } }
        public bool IsGetNotification {
            get { return _isGetNotificationBit == 0 ? false : true; }
            set { _isGetNotificationBit = (byte)(!value ? 0 : 1); }
        }
        public byte isPickupedBit { get { return _isPickupedBit; } set { _isPickupedBit = value; } }
        public bool IsPickuped {
            get { return _isPickupedBit == 0 ? false : true; }
            set { _isPickupedBit = (byte)(!value ? 0 : 1); }
        }
        public byte isJudgeBit { get { return _isJudgeBit; } set { _isJudgeBit = value; } }
        /// <summary>
        /// Reading ignores _isJudgeBit. An item with excelId 0 counts as judged; otherwise the
        /// judged state comes from the name cache entry for its item code, and a code missing from
        /// the cache also counts as judged.
        /// </summary>
        public bool IsJudge {
            get {
                // 所持なし場合は強制的に表示
                if (excelId == 0) {
                    return true;
                }
                if (ExcelDataManager.Instance.nameDictCache.ContainsKey(ExcelData.ItemCode)) {
                    return ExcelDataManager.Instance.nameDictCache[ExcelData.ItemCode].isJudge;
                }
                return true;
            }
            set {
                _isJudgeBit = (byte)(!value ? 0 : 1);
                // Setting true also marks the shared cache entry for the item code, so every item
                // with that code reads as judged from then on. Setting false only clears the byte,
                // and the cache stays judged.
                if (value) {
                    if (ExcelDataManager.Instance.nameDictCache.ContainsKey(ExcelData.ItemCode)) {
                        ExcelDataManager.Instance.nameDictCache[ExcelData.ItemCode].isJudge = true;
                    }
                }
            }
        }
        public byte isCurseBit {
            get { return _isCurseBit; }
            set { _isCurseBit = value; }
        }
        public bool IsCurse {
            get { return _isCurseBit == 0 ? false : true; }
            set { _isCurseBit = (byte)(!value ? 0 : 1); }
        }
        public byte isCoatingBit {
            get { return _isCoatingBit; }
            set { _isCoatingBit = value; }
        }
        public bool IsCoating {
            get { return _isCoatingBit == 0 ? false : true; }
            set { _isCoatingBit = (byte)(!value ? 0 : 1); }
        }

        /// <summary>
        /// Reads a boolean flag from the parsed param object, with false as the default for a
        /// missing name.
        /// </summary>
        public bool IsValue(string valueName)
        {
            return _paramJson.GetOrDefault(valueName, false);
        }

        /// <summary>
        /// Reserializes at once so that param and paramJson stay in step.
        /// </summary>
        public void SetBool(string valueName, bool value)
        {
            _paramJson[valueName] = value;
            _param = JsonConvert.SerializeObject(_paramJson);
        }

        #region 判定
        /// <summary>
        /// Looked up from ExcelDataManager on every access, so each use in the members below
        /// repeats the lookup by excelId.
        /// </summary>
        public Master.Item ExcelData { get { return ExcelDataManager.Instance.GetItemData(excelId); } }
        /// <summary>
        /// The base name is chosen in this order: the real name when judged, then a configured
        /// dummy name, then a name returned by the Lua function JudgeItemName, then a placeholder
        /// for the fitting type. Attack and defense adjustments are then appended as signed
        /// numbers, so a judged item with adjustments 3 and -2 shows as the name followed by +3-2.
        /// </summary>
        public string JudgedName {
            get {
                var stringBulder = new StringBuilder();
                if (IsJudge) {
                    stringBulder.Append(ExcelData.Name);
                } else {
                    // ダミー名が設定されていれば置き換える
                    var result = ExcelDataManager.Instance.GetName(ExcelData.DummyItemNameNo);
                    if (result != string.Empty) {
                        stringBulder.Append(result);
                    } else {
                        // A non-null script result is returned as it is, without the adjustment
                        // suffix. A result that is not a string becomes null through the as cast.
                        if (ScriptMachine.Instance.HasFunction("JudgeItemName")) {
                            var str = ScriptMachine.Instance.Execute("JudgeItemName", this);
                            if (str != null) {
                                return str as string;
                            }
                        }
                        // The keys potion and posion share one placeholder. Any other fitting type
                        // returns the generic unjudged text at once, also without the suffix.
                        switch (ExcelData.FittingType) {
                            case "arrow":
                                stringBulder.Append("弓？");
                                break;
                            case "potion":
                            case "posion":
                                stringBulder.Append("薬？");
                                break;
                            case "scrool":
                                stringBulder.Append("巻物？");
                                break;
                            case "staff":
                                stringBulder.Append("杖？");
                                break;
                            default:
                                return "未鑑定";
                        }
                    }
                }
                if (attackAdjust > 0) {
                    stringBulder.Append(string.Format("+{0}", attackAdjust));
                } else if (attackAdjust < 0) {
                    stringBulder.Append(string.Format("-{0}", Math.Abs(attackAdjust)));
                }
                if (defenseAdjust > 0) {
                    stringBulder.Append(string.Format("+{0}", defenseAdjust));
                } else if (defenseAdjust < 0) {
                    stringBulder.Append(string.Format("-{0}", Math.Abs(defenseAdjust)));
                }
                return stringBulder.ToString();
            }
        }

        /// <summary>
        /// The four capability checks return false when excelId has no master row. Otherwise they
        /// read the row's flag or compare its action type with NOT.
        /// </summary>
        public bool IsUse {
            get {
                if (ExcelData != null && ExcelData.IsUse) {
                    return true;
                }
                return false;
            }
        }
        public bool IsPickup {
            get {
                if (ExcelData != null && ExcelData.IsPickup) {
                    return true;
                }
                return false;
            }
        }
        public bool IsPutOn {
            get {
                if (ExcelData != null && ExcelData.IfPutOn != Master.Item.ACTION_PUTON_TYPE.NOT) {
                    return true;
                }
                return false;
            }
        }

        public bool IsThrow {
            get {
                if (ExcelData != null && ExcelData.IfThrow != Master.Item.ACTION_THROW_TYPE.NOT) {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// The base version returns 0 for any item inside a container. For other items it returns
        /// the property block's release value, which defaults to 100 when the block or the key is
        /// missing.
        /// </summary>
        public virtual int PercentOfRelease {
            get {
                if (parentNo != 0) { // 中に入っているアイテムの場合は中身では判定しない
                    return 0;
                }
                var percentOfRelease = 100;
                if (ExcelData.ParamJson["property"] != null) {
                    percentOfRelease = ExcelData.ParamJson["property"].GetOrDefault<int>("release", 100);
                }
                return percentOfRelease;
            }
        }
        /// <summary>
        /// Starts from the item's own stolen value, which defaults to 100, and returns it directly
        /// for a top-level item. For an item in a container it combines that value through
        /// Calculation.CalcPercent with the container's in_item_stolen value, which defaults to 0.
        /// A bag entry finds its container in the player's bag and any other item finds it in the
        /// map's item dictionary. A missing map container, or a container without a property block,
        /// gives 0.
        /// </summary>
        public virtual int PercentOfStolen {
            get {
                var percentOfStolen = 100;
                if (ExcelData.ParamJson["property"] != null) {
                    percentOfStolen = ExcelData.ParamJson["property"].GetOrDefault<int>("stolen", 100);
                }
                if (parentNo == 0) {
                    return percentOfStolen;
                }
                {
                    var bagItem = this as RogueLib.PLAYER.BAG;
                    if (bagItem != null) {
                        // The container is looked up by parentNo - 1 as a bag index, so this relies
                        // on bag slots being numbered from 1 in bag order.
                        var data = RogueEngine.Instance.playerManager.playerClass.bag[parentNo - 1];
                        if (data.ExcelData.ParamJson["property"] != null) {
                            var val = data.ExcelData.ParamJson["property"].GetOrDefault<int>("in_item_stolen", 0);
                            return Calculation.CalcPercent(percentOfStolen, val);
                        }
                    } else {
                        if (RogueEngine.Instance.mapManager.itemDict.ContainsKey(parentNo)) {
                            var mapItem = RogueEngine.Instance.mapManager.itemDict[parentNo];
                            if (mapItem.ExcelData.ParamJson["property"] != null) {
                                var val = mapItem.ExcelData.ParamJson["property"].GetOrDefault<int>("in_item_stolen", 0);
                                return Calculation.CalcPercent(percentOfStolen, val);
                            }
                        }
                    }
                }
                return 0;
            }
        }
        /// <summary>
        /// 取り出せるアイテムかどうか
        /// </summary>
        public bool IsInReadyItem {
            get { return true; }
        }
        /// <summary>
        /// 入れられるアイテムかどうか
        /// </summary>
        public bool IsIntoReadyItem {
            get { return true; }
        }
        #endregion
        /// <summary>
        /// Sets both percentages and durability to 100 and everything else to zero. param goes
        /// through its setter, so the parsed object is also cleared in place.
        /// </summary>
        public void Reset()
        {
            itemNo = 0;
            parentNo = 0;
            excelId = 0;
            durability = 100;
            attackAdjust = 0;
            defenseAdjust = 0;
            attackPercent = 100;
            defensePercent = 100;
            stackCount = 0;
            fitted = 0;
            param = string.Empty;
            isGetNotificationBit = 0;
            isPickupedBit = 0;
            isJudgeBit = 0;
            isCurseBit = 0;
            isCoatingBit = 0;
        }

        /// <summary>
        /// Copies field by field through the setters. The flag bytes are copied raw, and param is
        /// reparsed, so this item gets its own JSON object instead of sharing the one in data.
        /// </summary>
        public void Copy(ItemData data)
        {
            itemNo = data.itemNo;
            parentNo = data.parentNo;
            excelId = data.excelId;
            durability = data.durability;
            attackAdjust = data.attackAdjust;
            defenseAdjust = data.defenseAdjust;
            attackPercent = data.attackPercent;
            defensePercent = data.defensePercent;
            stackCount = data.stackCount;
            fitted = data.fitted;
            param = data.param;
            isGetNotificationBit = data.isGetNotificationBit;
            isPickupedBit = data.isPickupedBit;
            isJudgeBit = data.isJudgeBit;
            isCurseBit = data.isCurseBit;
            isCoatingBit = data.isCoatingBit;
        }
    }
}
