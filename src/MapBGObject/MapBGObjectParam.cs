/*
 * Parameter components, set per object in the inspector, that the Scroll, Scroll2, ColorChange and
 * Random behaviours copy into their own fields in LoadedInitialize. objectName is the prefix for
 * the event variables those behaviours look up. MapBGObjectParamRandom also forwards animation
 * events to the random behaviour on the same object.
 */
using UnityEngine;

namespace MapBGObject
{
  public class MapBGObjectParamAlphaChange : MonoBehaviour
  {
    public string objectName;
    public float time;
  }

  public class MapBGObjectParamAnimation : MonoBehaviour
  {
    public string objectName;
  }

  public class MapBGObjectParamColorChange : MonoBehaviour
  {
    public string objectName;
    public float time;
  }

  public class MapBGObjectParamRandom : MonoBehaviour
  {
    public string objectName;
    public bool activeFunctionFlag = true;
    public float time;

    /// <summary>
    /// アニメーションイベントから呼ばれます
    /// </summary>
    public void OnAnimationEvent()
    {
      MapBGObjectRandom mptp = GetComponent<MapBGObjectRandom>();
      // Does nothing when the object has no MapBGObjectRandom.
      if (mptp) mptp.OnAnimationEvent();
    }
  }

  public class MapBGObjectParamScroll : MonoBehaviour
  {
    public string objectName;
    public bool activeFunctionFlag = true;
    public Vector2 scrollSpeed = Vector2.zero;
    /// <summary>
    /// Map movement is divided by this to give a UV shift; a zero component turns off map-following
    /// on that axis.
    /// </summary>
    public Vector2 rangeFloor = Vector2.zero;
  }

  public class MapBGObjectParamScroll2 : MonoBehaviour
  {
    public string objectName;
    public bool activeFunctionFlag = true;
    public Vector2 scrollSpeed = Vector2.zero;
    public Vector2 rangeFloor = Vector2.zero;
    /// <summary>
    /// Added to the UV offset on every frame, not once, so it acts as an extra per-frame drift.
    /// </summary>
    public Vector2 adjustUV = Vector2.zero;
  }

  public class MapBGObjectParamSpawnObject : MonoBehaviour
  {
    public string objectName;
    public bool activeFunctionFlag = true;
    public UnityEngine.Object[] spawnObjects;
    public bool randomFlag = true;
    public int count = 1;
    public float time = 0f;
    public Vector2 rangeFloor = Vector2.zero;

    /// <summary>
    /// アニメーションイベントから呼ばれます
    /// </summary>
    public void OnAnimationEvent()
    {
    }
  }
}
