/*
 * Hands map icon atlas lookups by sprite name to the FangIconManager singleton and keeps no atlas
 * state of its own.
 */
using System;
using RenriRia;
using RenriRia.CS;
using IconDef = ProtocolBin.IconDefine;
using UniRx;
using UnityEngine;
using Object = UnityEngine.Object;


public class MapChipsIconManager : MonoImortalSingleton<MapChipsIconManager> {
	
    /// <summary>
    /// マップアイコンのアトラスを取得します。
    /// </summary>
    public UIAtlas GetAtlas(string sprite_name) {
        return FangIconManager.instance.GetAtlas(sprite_name);
    }
}
