using UnityEngine;

namespace Host
{
    /// <summary>
    /// The scene content of the dungeon's jobs that the scene files hold (not in the repository):
    /// the belt dialog's buttons on the home screen.
    /// </summary>
    public static class FramesDungeon
    {
        /// <summary>
        /// The belt dialog a dungeon opens (hidden until then): its sword of fang sets, the start
        /// button and the arrow that turns the sets.
        /// </summary>
        public static void Home(HomeManager home)
        {
            var belt = home.panelBeltDialog.GetComponent<PanelBeltDialog>();
            Object.DestroyImmediate(belt.MonsterSwordManager);
            belt.MonsterSwordManager = FramesB.BeltSword(home.panelBeltDialog);
            home.panelBeltDialog.SetActive(false);
            // Its warnings (no fang equipped, cost over) are hidden until shown.
            home.dialogNoEquip.SetActive(false);
            home.dialogEquipCostOver.SetActive(false);
            var sword = belt.MonsterSwordManager.GetComponent<MonsterSwordManager>();
            // The armament panel: the set's two armament icons and the five elemental damage labels.
            sword.armIcons = new[] { Child<ArmamentIconManager>(sword.armPanel, "Arm0"), Child<ArmamentIconManager>(sword.armPanel, "Arm1") };
            for (int i = 0; i < sword.labelElementalDamage.Length; i++) sword.labelElementalDamage[i] = Child<UILabel>(sword.armPanel, "labelElementalDamage" + i);
            // The mark of a super fang for the dungeon sits in the grid of the belt's marks.
            sword.autoSuperSprite.transform.SetParent(Child<UIGrid>(sword.gameObject, "Grid").transform, false);
            EventDelegate.Set(sword.buttonStart.AddComponent<UIButton>().onClick, new EventDelegate(home, "CheckFangEquipAndGoToGame"));
            EventDelegate.Set(sword.arrowRight.AddComponent<UIButton>().onClick, new EventDelegate(sword, "OnButtonRightArrow"));
        }

        /// <summary>A part of a scene panel, under its parent.</summary>
        static T Child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }
    }
}
