/*
 * Drives the three fang buttons of one menu row, with each method taking a slot index and passing
 * a display state to that slot's FangButton. SetMonster looks up a fang by its position in
 * UserData.Instance.Fangs and hands it to SetMonsterFang. SetMonsterFang shows or hides the slot,
 * fills it, stores the fang's cost and picks the parameter view from the last sort option.
 * SetCostLimit compares against that stored cost, so it depends on SetMonsterFang having run for
 * the slot.
 */
using UnityEngine;
using System;
using RenriRia.CS;

public class FangMenuMonsterButtonManager : MonoBehaviour {
        private MonsterFang fang;
        /// <summary>
        /// Three slots, so every slot index passed to the methods below must be 0 to 2.
        /// </summary>
        public FangButton[] monsterButton = new FangButton[3];
        /// <summary>
        /// Written only when a non-null fang is set, so an emptied slot keeps its previous cost, or
        /// 0 if it was never set.
        /// </summary>
        private int[] monsterCost = new int[3];

        public void Setup (FangMenuManager fangMenuManger) {
                // Gives every slot the same menu manager reference.
                Array.ForEach (monsterButton, delegate (FangButton mb) {
                        mb.FangMenuManager = fangMenuManger;
                });
        }

        public void SetMonsterFang (MonsterFang _fang, int button_no) {
                fang = _fang;
                // button_no is a position in the whole fang list and the remainder picks the slot,
                // e.g. 7 % 3 = 1 puts list item 7 in the second button, while SetMonster still
                // receives the full 7.
                int no = button_no % 3;

                // A filtered fang hides the button but is still filled in below and its cost
                // stored.
                bool active = (fang != null) && !fang.Filtered;
                monsterButton [no].gameObject.SetActive (active);

                if (fang != null) {
                        monsterButton [no].SetMonster (button_no, fang, false, false);
                        monsterCost [no] = fang.Cost;

                        var sortOption = UserData.Instance.GetLastSortOption ();
                        // Only the GOLD sort key shows gold, and every other key falls back to the
                        // default view.
                        switch (sortOption.SortKey) {
                                case SortKey.GOLD:
                                        monsterButton [no].SetParamGold ();
                                        break;

                                default:
                                        monsterButton [no].SetDefault ();
                                        break;
                        }
                }
        }

        public void SetMonster (int no, int button_no) {
                var fangs = UserData.Instance.Fangs;
                // When indexing Fangs throws ArgumentOutOfRangeException, the slot is treated as
                // empty and its button hidden.
                try {
                        SetMonsterFang (fangs [button_no], button_no);
                } catch (ArgumentOutOfRangeException) {
                        SetMonsterFang (null, button_no);
                }
        }

        public void SetSelected (int no, int mark_no, bool selectable = true) {
                monsterButton [no].SetSelected (mark_no, selectable);
        }

        public void UnsetSelected (int no) {
                monsterButton [no].UnsetSelected ();
        }

        public void SetEnable (int no) {
                monsterButton [no].SetEnable ();
        }

        public void SetDisable (int no) {
                monsterButton [no].SetDisable ();
        }

        public void SetCostLimit (int no, int cost) {
                // Equal counts as affordable, so a cost of 5 under a limit of 5 enables the button
                // and a cost of 6 shows cost-over.
                if (monsterCost [no] <= cost) {
                        monsterButton [no].SetEnable ();
                } else {
                        monsterButton [no].SetCostOver ();
                }
        }

        public void SetProtect (int no) {
                monsterButton [no].SetProtect ();
        }

        public void SetEquip (int no) {
                monsterButton [no].SetEquip ();
        }

        public void SetAttribute (int no) {
                monsterButton [no].SetAttribute ();
        }

        public void SetBusy (int no) {
                monsterButton [no].SetBusy ();
        }

        public void SetBusyPVP (int no) {
                monsterButton [no].SetBusyPVP ();
        }

        public void SetBaseMonster (int no, bool is_main = false) {
                monsterButton [no].SetBaseMonster (is_main);
        }

        public void SetLimitBreakAvailable(int no) {
                monsterButton[no].SetLimitBreakAvailable();
        }

        public void SetLimitBreakFeeds(int no, MonsterFang target_fang) {
                monsterButton[no].SetLimitBreakFeeds(target_fang);
        }

        public void SetLimitBreakItem(int no) {
                monsterButton[no].SetLimitBreakItem();
        }

		public void  SetAbilityUpMark (int no, Armament base_anim)
		{
                monsterButton[no].SetAbilityUpMark(base_anim);
		}

        public void ShowAbility(int no, ArmKind armKind) {
                // Kinds other than Weapon and Shield leave the button unchanged.
                switch (armKind) {
                        case ArmKind.Weapon:
                                monsterButton[no].SetParamWeaponAblity();
                                return;
                        case ArmKind.Shield:
                                monsterButton[no].SetParamShieldAbility();
                                return;
                }
        }

        public void Initialize (int no) {
                monsterButton [no].Initialized ();
        }
}
