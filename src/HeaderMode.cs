using System;
using System.Diagnostics;
using System.Linq.Expressions;
using AnimationOrTween;
using ArmamentEnhanceControllManager;
using BestHTTP;
using BestHTTP.JSON;
using CodeStage.AdvancedFPSCounter;
using CodeStage.AdvancedFPSCounter.CountersData;
using DG.Tweening;
using FileManager;
using Messages;
using Newtonsoft.Json;
using ProtocolBuffers;
using Promise;
using SLua;
using Steamworks;
using RenriRia.CS;
using RenriRia.CS.Granule;
using UnityEngine;
using Debug = FileManager.CustomDebug;
using Random = System.Random;
/// <summary>
/// Serializable so Unity can store it in fields; Hidden is 0, so an unset field means the hidden
/// state.
/// </summary>
[Serializable]
public enum HeaderMode
{
    Hidden,		// 表示しない
    Visible,	// 通常表示（ 戻る,ティザー画像 ）
    Summon,		// 召喚表示（ 戻る,宝箱,天秤 ）
}
