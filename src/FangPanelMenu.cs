/*
 * Panel menu choices: None is -1, and Equip through Sell run 0 to 3.
 */
using UnityEngine;
using DG.Tweening;
using ArmamentEnhanceControllManager;
using ProtocolBuffers;

public enum FangPanelMenu
{
    None = -1,
    Equip = 0,
    Synthesis = Equip + 1,
    Merge = Synthesis + 1,
    Sell = Merge + 1
}
