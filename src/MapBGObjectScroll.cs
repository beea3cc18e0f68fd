/*
 * Scrolls a UITexture's UV offset each frame. It combines a constant speed with the map's movement
 * since the last frame, divided by rangeFloor for parallax. Saved event variables can override the
 * speed, the tint and the active flag.
 */
using UnityEngine;
using MapBGObject;

public class MapBGObjectScroll : MapBGObjectBase
{
  private UITexture texture = null;

  private Vector2 oldPosition;

  private Vector2 scrollSpeed;

  private Vector2 rangeFloor;

  public override void LoadedInitialize()
  {
    texture = GetComponent<UITexture>();
    // Baseline for the first frame's map delta, so the first frame does not jump.
    oldPosition = MapChipManager.Instance.LocalPosition;

    MapBGObjectParamScroll obj = GetComponent<MapBGObjectParamScroll>();
    objectName = obj.objectName;
    isActiveFlag = obj.activeFunctionFlag;
    scrollSpeed = obj.scrollSpeed;
    rangeFloor = obj.rangeFloor;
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
    MapBGObjectParamScroll obj = GetComponent<MapBGObjectParamScroll>();
    objectName = obj.objectName;
    isActiveFlag = obj.activeFunctionFlag;
    scrollSpeed = obj.scrollSpeed;
    rangeFloor = obj.rangeFloor;
  }

  private void LateUpdate()
  {
    if (!isInitialized) return;

    Vector2 newPosition = MapChipManager.Instance.LocalPosition;
    Vector2 sub = newPosition - oldPosition;
    // Updated before the active check, so turning the scroll back on later does not apply the
    // movement it missed.
    oldPosition = newPosition;

    if (!isActiveFlag) return;

    // With rangeFloor.x 100 and a 25-unit map move, the UV shifts by 0.25.
    float x = (rangeFloor.x == 0 ? 0 : sub.x / rangeFloor.x);
    float y = (rangeFloor.y == 0 ? 0 : sub.y / rangeFloor.y);

    Rect rect = texture.uvRect;
    // Repeat wraps into 0 to 1; 0.9 plus 0.2 gives 0.1.
    rect.x = Mathf.Repeat(rect.x
                         + Time.deltaTime * scrollSpeed.x
                         + x,
                          1f);
    rect.y = Mathf.Repeat(rect.y
                         + Time.deltaTime * scrollSpeed.y
                         + y,
                          1f);
    texture.uvRect = rect;
  }
}
