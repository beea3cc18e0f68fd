/*
 * Jumps the texture's UV offset to the value MapBGManager shares, either on a timer or when an
 * animation event arrives.
 */
using UnityEngine;
using MapBGObject;

public class MapBGObjectRandom : MapBGObjectBase
{
  private UITexture texture = null;

  private float time = 0f;

  private float deltaTime = 0f;

  public override void LoadedInitialize()
  {
    texture = GetComponent<UITexture>();
    deltaTime = 0f;

    MapBGObjectParamRandom obj = GetComponent<MapBGObjectParamRandom>();
    objectName = obj.objectName;
    isActiveFlag = obj.activeFunctionFlag;
    time = obj.time;
  }

  public override void Modification(bool onLoadFlag)
  {
    if (LoadIsActive())
    {
      isActiveFlag = LoadedIsActive;
    }

    isInitialized = true;
  }

  public override void OnAnimationEvent()
  {
    MoveRandom();
  }

  void LateUpdate()
  {
    if (!isInitialized) return;
    // A time of zero turns off the timer; animation events still move it.
    if (time == 0f) return;

    deltaTime -= Time.deltaTime;
    if (deltaTime > 0f) return;
    // Adds rather than resets, so the cadence holds. With time 0.5 and a 0.016 s frame, the
    // counter starts at 0, falls to -0.016 and becomes 0.484, so the first move comes on the first
    // frame.
    deltaTime += time;

    // The timer keeps running while inactive.
    if (!isActiveFlag) return;
    MoveRandom();
  }

  private void MoveRandom()
  {
    Rect rect = texture.uvRect;
    // All random objects read the same shared value, so they land on the same offset.
    rect.x = MapBGManager.Instance.RandomValue.x;
    rect.y = MapBGManager.Instance.RandomValue.y;
    texture.uvRect = rect;
  }
}
