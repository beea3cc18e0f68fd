using System.Collections.Generic;

namespace RogueLib.MAP.ROOM
{
	// =============================================================
	//
	// 部屋イベント情報
	//
	// =============================================================
	public class DATA
	{
		//! コマンド文字列
		public string eventCommand = string.Empty;

		//! 座標
		public List<POINT> position = new List<POINT>();

		//! マスクパターン
		public Dictionary<int, int> maskPattern = new Dictionary<int, int>();
	}
}
