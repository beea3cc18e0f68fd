/*
 * A redirect target enum with None as default, and a four-state enum for fang behaviour.
 */
using System;
using BestHTTP;
using BestHTTP.JSON;
using DG.Tweening;
using FileManager;
using LitJson;
using Messages;
using Newtonsoft.Json;
using ProtocolBuffers;
using SLua;
using Steamworks;
using RenriRia.CS;
using RenriRia.CS.Granule;
using UnityEngine;
using Object = System.Object;

public enum HomeRedirectEnum
{
    None,
    DungeonNormal,
    DungeonEvent,
}

public enum HomeFangAI
{
    None,
    Think,
    WalkTo,
    Idle,
}
