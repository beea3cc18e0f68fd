/*
 * A serializable three-state mode; Home is 0, so it is the default.
 */
using SLua;
using UnityEngine;
using FileManager;
using ProtocolBuffers;
using DG.Tweening;
using BestHTTP;
using Messages;
using System;
using FairyGUI;
using ArmamentEnhanceControllManager;

[Serializable]
public enum HillMode
{
    Home,
    Hidden,		// 表示しない
    BackButton, // 『戻る』表示
}
