/*
 * Each time the attached UITexture renders, hands the map root's world position to its material as
 * _PlayerPosition; without a UITexture it does nothing.
 */
using UnityEngine;

//フォグ表示補正
//60_lozenge_barrierのmaterialとシェーダーに適用する
public class ShaderPositionCorrector : MonoBehaviour
{
	private Vector4 pos = Vector4.zero;

	void Start ()
	{
		UITexture texture = GetComponent<UITexture>();
		if( texture == null ){
			return;
		}
		texture.onRender += delegate( Material mat ){
			mat.SetVector("_PlayerPosition", (Vector4)GameManager.instance._mapRoot.transform.position);
		};
	}
}
