/*
 * Exposes the armament held by the ArmamentMerge clone under Anchor(01_Top). It is read once, when
 * the mode manager is constructed.
 */
using UnityEngine;


/// <summary>
/// 武器合成モードマネージャ
/// </summary>
public class MergeAbilityModeManager
{
    public MergeAbilityModeManager()
    {
        Armament = GameObject.Find("Anchor(01_Top)").transform
            .FindChild("ArmamentMerge(Clone)").gameObject.GetComponent<ArmamentMergeManager>().item;
    }

    /// <summary>
    /// 武器
    /// </summary>
    public Armament Armament { get; private set; }
}
