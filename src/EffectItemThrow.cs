using RogueLib;
using UnityEngine;

/// <summary>
/// 投げたアイテムが的まで飛ぶエフェクト。
/// </summary>
public class EffectItemThrow : MonoBehaviour {
	public UISprite itemSprite;
	/// <summary>1マス(100)飛ぶのにかかる秒数</summary>
	public float timePerChip = 0.05f;
	public float minTime = 0.1f;

	/// <summary>
	/// 飛ばす。飛び終わるまでの秒数を返す。
	/// </summary>
	public float Throw(DIRECTION direction, int item_id, float from_x, float from_y, float to_x, float to_y) {
		string mapchip = ExcelDataManager.Instance.GetItemData(item_id).Mapchip;
		UIAtlas atlas = MapChipsIconManager.Instance.GetAtlas(mapchip);
		// With no atlas found, the previous atlas stays but the sprite name is still set.
		if (atlas != null) {
			itemSprite.atlas = atlas;
		}
		itemSprite.spriteName = mapchip;

		Vector3 from = new Vector3(from_x, from_y, 0f);
		Vector3 to = new Vector3(to_x, to_y, 0f);
		// One cell is 100 units: 300 units at 0.05 take 0.15 s. Short throws take at least
		// minTime, so one cell takes 0.1 s, not 0.05 s.
		float time = Mathf.Max(minTime, (to - from).magnitude / 100f * timePerChip);
		transform.localPosition = from;
		TweenPosition.Begin(gameObject, time, to);
		Destroy(gameObject, time);
		return time;
	}

	/// <summary>
	/// 右を0度とした飛ぶ向きの角度。動かないときは向いている方向。
	/// </summary>
	public static float Angle(DIRECTION direction, Vector3 move) {
		if (move.x != 0f || move.y != 0f) {
			// Atan2 gives -180..180, so a downward move gives -90, not the 270 in the table below.
			return Mathf.Atan2(move.y, move.x) * Mathf.Rad2Deg;
		}
		switch (direction) {
		case DIRECTION.NORTHEAST: return 45f;
		case DIRECTION.NORTH: return 90f;
		case DIRECTION.NORTHWEST: return 135f;
		case DIRECTION.WEST: return 180f;
		case DIRECTION.SOUTHWEST: return 225f;
		case DIRECTION.SOUTH: return 270f;
		case DIRECTION.SOUTHEAST: return 315f;
		// EAST and any unlisted direction give 0.
		default: return 0f;
		}
	}
}
