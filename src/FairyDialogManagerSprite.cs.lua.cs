/*
 * Keeps a widget's draw depth inside its parent's band of 16 each frame: depth mod 16 stays as the
 * widget's own offset, and the band comes from parentGameObject's widget.
 */
using UnityEngine;

/// <summary>
/// 妖精ウィンドウのスプライトのデプスを計算
/// </summary>
public class FairyDialogManagerSprite : MonoBehaviour 
{
    public GameObject parentGameObject = null;
    void Update()
    {

        var image = this.GetComponent<UIWidget>();
        if (image == null) return;
        var subdepth = image.depth % 16; // 自分のデプスを管理
        // 親子関係が設定されていないためデプスが正常に動かない
        // アニメーションで親子関係を操作しているのでアニメーションを使わない
        // ここに親が変わればデプスも変更するよう記述
        if (parentGameObject == null) return;
        var parentImage = parentGameObject.GetComponent<UIWidget>();
        if (parentImage == null) return;
        // Example: own depth 35 keeps offset 3; parent depth 50 is band 3, so the new depth is
        // 3*16+3 = 51.
        var parentdepth = parentImage.depth / 16; // 親のデプス取得
        // 子スプライトのデプスを更新
        image.depth = parentdepth * 16 + subdepth;
    }
}
