/*
 * Serializable pair of a sprite and a transform for one area.
 */
using UnityEngine;
using SLua;
using static DG.Tweening.TweenSettingsExtensions;
using System;

[Serializable]
public struct WorldmapAreaData
{
    public UISprite Cloud;
    public Transform Position;
}
