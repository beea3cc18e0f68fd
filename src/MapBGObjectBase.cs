/*
 * Base for background behaviours. A subclass first copies its settings, including objectName, in
 * LoadedInitialize. Modification then applies any saved event variables and sets isInitialized.
 * Each Load helper builds a key from objectName and a suffix. If RogueLib.MapManager has that
 * variable, the helper stores the value in the matching Loaded field and returns true. Otherwise
 * it leaves the field unchanged and returns false.
 */
using UnityEngine;

public abstract class MapBGObjectBase : MonoBehaviour
{
  /// <summary>
  /// The LateUpdate loops in subclasses do nothing until Modification sets this.
  /// </summary>
  protected bool isInitialized = false;

  protected string objectName = string.Empty;

  protected bool isActiveFlag = false;

  protected bool LoadedIsActive = false;

  protected bool LoadedIsAnim = false;

  protected Vector2 LoadedVector2 = Vector2.zero;

  protected Color LoadedColor = Color.black;

  protected float LoadedAlpha = 0f;

  /// <summary>
  /// イベントで変更した値配置したあとに必要な処理を書く場所です
  /// </summary>
  public abstract void LoadedInitialize();

  public abstract void Modification(bool onLoadFlag);

  /// <summary>
  /// エディタ用の更新処理
  /// </summary>
  public virtual void ForceEditorUpdate()
  {
  }

  /// <summary>
  /// アニメーションイベントの通知が来るので処理を書く場所です
  /// </summary>
  public virtual void OnAnimationEvent()
  {
  }

  /// <summary>
  /// objectName must already be set by LoadedInitialize; otherwise the key is just "_active".
  /// </summary>
  protected bool LoadIsActive()
  {
    bool check = false;
    string name = objectName + "_active";

    if (RogueLib.MapManager.IsEventCommandVariable(name))
    {
      // Any nonzero stored value counts as active.
      LoadedIsActive = RogueLib.MapManager.GetEventCommandVariable(name) == 0 ? false : true;
      check = true;
    }
    return check;
  }

  protected bool LoadIsAnim()
  {
    bool check = false;
    string name = objectName + "_anim";

    if (RogueLib.MapManager.IsEventCommandVariable(name))
    {
      LoadedIsAnim = RogueLib.MapManager.GetEventCommandVariable(name) == 0 ? false : true;
      check = true;
    }
    return check;
  }

  protected bool LoadVector2()
  {
    bool check = false;
    string name = objectName + "_vec2";

    if (RogueLib.MapManager.IsEventCommandVariable(name))
    {
      LoadedVector2 = RogueLib.MapManager.GetEventCommandVariableVector2(objectName);
      check = true;
    }
    return check;
  }

  protected bool LoadColor()
  {
    bool check = false;
    string name = objectName + "_col";

    if (RogueLib.MapManager.IsEventCommandVariable(name))
    {
      LoadedColor = RogueLib.MapManager.GetEventCommandVariableColor(objectName);
      check = true;
    }
    return check;
  }

  protected bool LoadAlpha()
  {
    bool check = false;
    string name = objectName + "_alpha";

    if (RogueLib.MapManager.IsEventCommandVariable(name))
    {
      // The variable holds 0 to 255; 128 becomes about 0.502.
      LoadedAlpha = RogueLib.MapManager.GetEventCommandVariable(name) / 255f;
      check = true;
    }
    return check;
  }
}
