using UnityEngine;

/// <summary>
/// GameObject helpers the screens use.
/// </summary>
public static class GameObjectPartial
{
    /// <summary>
    /// SetActive that does nothing for a missing object.
    /// </summary>
    public static void SafeActive(GameObject obj, bool active)
    {
        if (obj != null)
        {
            obj.SetActive(active);
        }
    }
}
