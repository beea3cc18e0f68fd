using UnityEngine;

/// <summary>
/// クリティカルヒットのエフェクト。文字を焼いたテクスチャを貼る。
/// </summary>
public class Effect008_CriticalHit : MonoBehaviour {
	public UITexture textTexture;
	public ParticleSystem SpriteCriticalPS;

	public void SetTexture(Texture texture) {
		// Only the text texture changes here. SpriteCriticalPS is not touched.
		textTexture.mainTexture = texture;
	}
}
