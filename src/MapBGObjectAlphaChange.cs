/*
 * Applies a saved alpha value to this object's UITexture. On load the alpha is set at once; at
 * other times it tweens over the configured duration, and the exact value is set again when the
 * tween finishes. The name and the duration come from the alpha-change parameter component on the
 * same object.
 */
using UnityEngine;

// アルファが変化するBg(ファイターベースとかその辺)は既に作ってあるので実装の一レベル高い物を作る
public class MapBGObjectAlphaChange : MapBGObjectBase
{

    private UITexture texture;
    private float time;

    /// <summary>
    /// Must run before Modification, since it fetches the texture and the tween time that
    /// Modification uses.
    /// </summary>
    public override void LoadedInitialize()
    {
        this.texture = this.GetComponent<UITexture>();
        var paramClass = GetComponent<MapBGObject.MapBGObjectParamAlphaChange>();
        this.objectName = paramClass.objectName;
        this.time = paramClass.time;
    }

    public override void Modification(bool onLoadFlag)
    {

        // When no saved alpha is available, the texture is left unchanged, but the object is still
        // marked initialized.
        if (this.LoadAlpha())
        {
            if (onLoadFlag)
            {
                var tmp = this.texture.color;
                tmp.a = this.LoadedAlpha;
                this.texture.color = tmp;
            }
            else
            {
                var t = TweenAlpha.Begin(this.texture.gameObject, this.time, this.LoadedAlpha);
                EventDelegate.Set(t.onFinished, new EventDelegate.Callback(this.onFinishTweenAlpha));
            }
        }

        this.isInitialized = true;
    }

    /// <summary>
    /// Runs from the tween's onFinished and sets the target alpha directly, so the texture ends on
    /// exactly the loaded value.
    /// </summary>
    private void onFinishTweenAlpha()
    {
        var tmp = this.texture.color;
        tmp.a = this.LoadedAlpha;
        this.texture.color = tmp;
    }
}
