/*
 * Asset listing background layers. Each entry pairs a prefab or object with a back or front
 * placement, a layer number, a one-face or two-by-two copy mode, and a size. The enum labels give
 * the display names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MapBGObjectConfigScriptableObject : ScriptableObject
{
  [Serializable]
  public class MapBGLayerData
  {
    [SerializeField]
    public LAYERTYPE layerType;
    [SerializeField]
    public LAYERNO layerNo;
    [SerializeField]
    public COPYTYPE copyType;
    [SerializeField]
    public UnityEngine.Object gameObject;
    [SerializeField]
    public Vector2 size;
  }

  public enum LAYERTYPE
  {
    [EnumLabel("背景")]
    BACK = 0,
    [EnumLabel("前面")]
    FRONT = 1,
  }

  public enum LAYERNO
  {
    [EnumLabel("0")]
    ZERO = 0,
    [EnumLabel("1")]
    ONE = 1,
    [EnumLabel("2")]
    TWO = 2
  }

  public enum COPYTYPE
  {
    [EnumLabel("１面")]
    ONE = 0,
    [EnumLabel("４面（２ｘ２）")]
    FOUR = 1
  }

  /// <summary>
  /// Entries are kept in the order they were authored.
  /// </summary>
  public List<MapBGLayerData> layerData = new List<MapBGLayerData>();
}
