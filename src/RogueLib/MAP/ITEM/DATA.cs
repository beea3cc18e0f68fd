/*
 * Item lying on a floor cell: ItemData plus two byte flags, each also readable and writable as a
 * bool.
 */
using System;

namespace RogueLib.MAP.ITEM
{
	// =============================================================
	//
	// 床上のアイテム情報
	//
	// =============================================================
	public class DATA : ItemData, ICloneable
	{
		public byte _isFloorBit;
		public byte _isShowBit;

		public DATA()
		{
			Reset();
		}

		/// <summary>
		/// No Reset here; Copy alone fills every field from the source.
		/// </summary>
		public DATA(DATA data)
		{
			Copy(data);
		}

		public byte isFloorBit
		{
			get { return _isFloorBit; }
			set { _isFloorBit = value; }
		}

		public bool IsFloor
		{
			// Any non-zero byte reads as true; the bool setter only ever writes 1 or 0.
			get { return _isFloorBit == 0 ? false : true; }
			set { _isFloorBit = (byte)(value ? 1 : 0); }
		}

		public byte isShowBit
		{
			get { return _isShowBit; }
			set { _isShowBit = value; }
		}

		public bool IsShow
		{
			get { return _isShowBit == 0 ? false : true; }
			set { _isShowBit = (byte)(value ? 1 : 0); }
		}

		/// <summary>
		/// Shallow memberwise copy returned as object, so callers cast it back to DATA.
		/// </summary>
		public object Clone()
		{
			return base.MemberwiseClone();
		}

		/// <summary>
		/// This hides the base Reset rather than overriding it: called through an ItemData
		/// reference, only the base part is cleared and both flags keep their values.
		/// </summary>
		public new void Reset()
		{
			base.Reset();
			_isFloorBit = 0;
			_isShowBit = 0;
		}

		public void Copy(DATA data)
		{
			base.Copy(data);
			this.isFloorBit = data.isFloorBit;
			this.isShowBit = data.isShowBit;
		}
	}
}
