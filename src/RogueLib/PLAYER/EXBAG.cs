/*
 * Holds an item id and a count in ObscuredInt fields, so the values stay encoded in memory while
 * the int properties read and write them.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
namespace RogueLib.PLAYER
{
    public class EXBAG
    {
        private ObscuredInt _itemId;
        private ObscuredInt _itemNum;
        public EXBAG(int id, int val)
        {
            // Plain ints convert implicitly to ObscuredInt on assignment.
            _itemId = id;
            _itemNum = val;
        }
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
        public int itemNum
        {
            get { return _itemNum; }
            set { _itemNum = value; }
        }
    }
}
