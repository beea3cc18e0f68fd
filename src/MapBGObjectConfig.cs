/*
 * Keeps a scene reference to the background layer configuration asset.
 */
using UnityEngine;

public class MapBGObjectConfig : MonoBehaviour
{
  public MapBGObjectConfigScriptableObject data = null;
}
