using RogueLib;
using UnityEngine;

/// <summary>
/// プレイヤーの攻撃エフェクト。向いている方向に回して出し、アニメーションが終われば消える。
/// </summary>
public class EffectAttackManager : MonoBehaviour {

	public void SetDirection(DIRECTION direction) {
		// A zero move makes the angle come from direction alone.
		transform.localRotation = Quaternion.Euler(0f, 0f, EffectItemThrow.Angle(direction, Vector3.zero));
	}

	void Update() {
		Animation anim = GetComponent<Animation>();
		// The effect removes itself on the first frame it has no Animation, or once the animation
		// stops. An Animation that is not playing yet removes it at once.
		if (anim == null || !anim.isPlaying) {
			Destroy(gameObject);
		}
	}
}
