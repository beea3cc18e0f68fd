/*
 * Tints the object's UITexture from a saved colour variable. While the map is loading, the colour
 * is set at once. Otherwise it tweens over the configured time.
 */
using UnityEngine;
using MapBGObject;

public class MapBGObjectColorChange : MapBGObjectBase
{
  private UITexture texture = null;

  private float time = 0f;

  public override void LoadedInitialize()
  {
    texture = GetComponent<UITexture>();

    MapBGObjectParamColorChange obj = GetComponent<MapBGObjectParamColorChange>();
    objectName = obj.objectName;
    time = obj.time;
  }

  public override void Modification(bool onLoadFlag)
  {
    if (LoadColor())
    {
      // During a load there is no tween, so the saved state shows immediately.
      if (onLoadFlag == true)
      {
        texture.color = LoadedColor;
      }
      else
      {
        TweenColor tc = TweenColor.Begin(texture.gameObject, time, LoadedColor);
        // The finish callback sets the exact target colour once the tween ends.
        EventDelegate.Set(tc.onFinished, onFinishTweenColor);
      }
    }

    isInitialized = true;
  }

  private void onFinishTweenColor()
  {
    texture.color = LoadedColor;
  }
}
