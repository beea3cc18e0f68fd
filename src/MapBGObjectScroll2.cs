/*
 * Works like MapBGObjectScroll, scrolling a UITexture's UV offset by speed and by map movement
 * divided by rangeFloor. It also adds adjustUV to the offset on every frame. Saved event variables
 * can override the speed, the colour and the active flag.
 */
using UnityEngine;
using MapBGObject;

public class MapBGObjectScroll2 : MapBGObjectBase
{
  private UITexture texture = null;

  private Vector2 oldPosition;

  private Vector2 scrollSpeed;

  private Vector2 rangeFloor;

  private Vector2 adjustUV;

  public override void LoadedInitialize()
  {
    texture = GetComponent<UITexture>();
    // Sets the starting point for the map delta, so the first frame does not jump.
    oldPosition = MapChipManager.Instance.LocalPosition;

    MapBGObjectParamScroll2 obj = GetComponent<MapBGObjectParamScroll2>();
    objectName = obj.objectName;
    isActiveFlag = obj.activeFunctionFlag;
    scrollSpeed = obj.scrollSpeed;
    rangeFloor = obj.rangeFloor;
    adjustUV = obj.adjustUV;
  }

  public override void Modification(bool onLoadFlag)
  {
    if (LoadVector2()) scrollSpeed = LoadedVector2;
    if (LoadColor()) texture.color = LoadedColor;
    if (LoadIsActive()) isActiveFlag = LoadedIsActive;

    isInitialized = true;
  }

  /// <summary>
  /// エディタ用の更新処理
  /// </summary>
  public override void ForceEditorUpdate()
  {
    MapBGObjectParamScroll2 obj = GetComponent<MapBGObjectParamScroll2>();
    objectName = obj.objectName;
    isActiveFlag = obj.activeFunctionFlag;
    scrollSpeed = obj.scrollSpeed;
    rangeFloor = obj.rangeFloor;
    adjustUV = obj.adjustUV;
  }

  private void LateUpdate()
  {
    if (!isInitialized) return;

    Vector2 newPosition = MapChipManager.Instance.LocalPosition;
    Vector2 sub = newPosition - oldPosition;
    // Saved even when inactive, so resuming does not apply old movement.
    oldPosition = newPosition;

    if (!isActiveFlag) return;

    // A zero rangeFloor turns off map-following on that axis, which also avoids dividing by zero.
    float x = (rangeFloor.x == 0 ? 0 : sub.x / rangeFloor.x);
    float y = (rangeFloor.y == 0 ? 0 : sub.y / rangeFloor.y);

    Rect rect = texture.uvRect;
    // With adjustUV.x 0.01, the offset drifts by 0.01 every frame on top of the speed, so the
    // drift depends on the frame rate. Repeat then wraps the result into 0 to 1.
    rect.x = Mathf.Repeat(rect.x + adjustUV.x
                          + Time.deltaTime * scrollSpeed.x
                          + x,
                          1f);
    rect.y = Mathf.Repeat(rect.y + adjustUV.y
                          + Time.deltaTime * scrollSpeed.y
                          + y,
                          1f);
    texture.uvRect = rect;
  }
}
