/*
 * Clears the start position and, only when startForcedPoint is non-zero, makes it the start point
 * and the sole entry of startPointList without checking the cell.
 */
using UnityEngine;

namespace RogueLib
{
	namespace MAP
	{
		namespace Spawn
		{
			public class PlayerCamera
			{
				//============================================================
				/// <summary>
				/// [メソッド]
				/// スタート位置設定
				/// </summary>
				//============================================================
				public void generate ()
				{
					MapManager map = MapManager.Instance;
					// スタート位置を空に
					map.startPoint.Clear ();

					// 強制位置指定
					if (map.startForcedPoint.IsZero == false) {
						map.startPoint.Set (map.startForcedPoint);
						map.startPointList.Clear ();
						map.startPointList.Add (map.startForcedPoint);
					}
				}
			}
		}
	}
}
