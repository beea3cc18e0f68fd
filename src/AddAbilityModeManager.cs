/*
 * Exposes the armament held by the ArmamentAddAbility clone under Anchor(01_Top). It is read once,
 * when the mode manager is constructed.
 */
using UnityEngine;


/// <summary>
/// 武器追加能力付与モードマネージャ
/// </summary>
public class AddAbilityModeManager
{
    public AddAbilityModeManager()
    {
        Armament = GameObject.Find("Anchor(01_Top)").transform
            .FindChild("ArmamentAddAbility(Clone)").gameObject.GetComponent<ArmamentAddAbilityManager>().item;
    }

    /// <summary>
    /// 武器
    /// </summary>
    public Armament Armament { get; private set; }
}
