using RogueLib;
using UnityEngine;

/// <summary>
/// 矢(魔法なら魔法弾)を撃つエフェクト。撃った位置から的まで飛んで消える。
/// </summary>
public class EffectArrowManager : MonoBehaviour {
	public GameObject arrowSprite;
	public GameObject magicSprite;
	public float flightTime = 0.2f;

	public void Fire(DIRECTION direction, float from_x, float from_y, float to_x, float to_y, bool is_magic) {
		// Only one of the two sprites shows.
		arrowSprite.SetActive(!is_magic);
		magicSprite.SetActive(is_magic);
		Vector3 from = new Vector3(from_x, from_y, 0f);
		Vector3 to = new Vector3(to_x, to_y, 0f);
		transform.localPosition = from;
		// The angle comes from the move vector. direction is used only when from equals to.
		transform.localRotation = Quaternion.Euler(0f, 0f, EffectItemThrow.Angle(direction, to - from));
		TweenPosition.Begin(gameObject, flightTime, to);
		// The object is removed when the tween ends, and no callback follows.
		Destroy(gameObject, flightTime);
	}
}
