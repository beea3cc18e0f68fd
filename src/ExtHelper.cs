/*
 * Extension helpers that destroy every child of a Transform or GameObject, plus a sprite-name
 * picker that adds a language suffix.
 */
using UnityEngine;

public static class ExtHelper
{
    public static void DestroyChildObjects(this Transform trans)
    {
        foreach (Transform child in trans) {
            // Unity defers Destroy until the end of the frame, so removing children inside the
            // loop does not disturb the iteration.
            Object.Destroy(child.gameObject);
        }
    }

    public static void DestroyChildObjects(this GameObject go)
    {
        foreach (Transform child in go.transform) {
            Object.Destroy(child.gameObject);
        }
    }

    public static string GetSpriteNameBaseOnLocale(string baseName)
    {
        // "Japanese" gets "_jp"; any other language, for example "French", falls to "_en".
        switch (I2.Loc.LocalizationManager.CurrentLanguage) {
        case "Japanese":
            return baseName + "_jp";
        default:
            return baseName + "_en";
        }
    }
}
