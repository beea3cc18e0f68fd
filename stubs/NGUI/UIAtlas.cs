// Stand-in for NGUI's UIAtlas and UISpriteData: an atlas is a material and the list of its sprites
// (name, size, padding).
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int width;
    public int height;
    public int paddingLeft;
    public int paddingRight;
    public int paddingTop;
    public int paddingBottom;
}

public class UIAtlas : MonoBehaviour
{
    [SerializeField] Material material;
    [SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

    public Material spriteMaterial { get { return material; } }

    public List<UISpriteData> spriteList { get { return mSprites; } }

    // The sprite of that name, or null.
    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData sp in mSprites)
            if (sp != null && sp.name == name) return sp;
        return null;
    }
}
