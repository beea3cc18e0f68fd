/*
 * Two frame styles; Normal is 0 and so the default.
 */
using UnityEngine;
using ProtocolBuffers;
using SLua;

public enum FrameType {
    Normal, // 通常
    OldType,	// 旧ランキングの種類枠
}
