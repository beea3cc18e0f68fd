using System.Linq;
using System.Reflection;
using UnityEngine;
using static Host.Frames;

namespace Host
{
    /// <summary>
    /// The scene content of the PvP jobs that the scene files hold (not in the repository): the
    /// frames the home screen loads by name for the duel party, the duel start, the restore-DP
    /// question and the duel history (the engine stand-in loads a blank prefab for each), and in
    /// the PvP scene the system buttons and the result dialog that the battle's end shows.
    /// </summary>
    public static class FramesPvp
    {
        public static void Home()
        {
            // The home screen's PvP button opens the PvP top; the top's five fang buttons (its labels and icons are
            // filled by Frame) and its buttons to the party screen, the duel start, the history and the ranking (a web page).
            EventDelegate.Set(Child<UIButton>(HomeManager.instance.gameObject, "Button(PvP)").onClick, () => WindowManager.PushFrame("Panel(31_PvP)"));
            // The frames' back button (shown over a second frame) goes back a frame.
            var windows = MonoSingleton<WindowManager>.instance;
            EventDelegate.Set(windows.backButton.onClick, new EventDelegate(windows, "OnBackKeyPushed"));
            var top = Frame<PvpMainManager>("Panel(31_PvP)");
            if (top != null)
            {
                top.fangButtons = Enumerable.Range(0, 5).Select(i => PlusBadge(Part<FangButtonManager>(top.gameObject, "Fang" + i, 1))).ToArray();
                foreach (var name in new[] { "Equip", "Battle", "History", "Ranking" }) Button(top.gameObject, "Button(" + name + ")", top, "On" + name + "Click");
            }
            // The party screen: the party page it copies five times, with its five plates and fang buttons; the drag area's collider.
            var equip = Frame<PvpEquipManager>("Panel(32_PvpEquip)");
            if (equip != null)
            {
                var party = equip.pvpEquipPartyBase;
                Fill(party, 1);
                party.fangButtons = Enumerable.Range(0, 5).Select(i => PlusBadge(Part<FangButtonManager>(party.gameObject, "Fang" + i, 1))).ToArray();
                // Each slot is a button that knows its index and tells its page it was clicked.
                for (int i = 0; i < 5; i++)
                {
                    party.fangButtons[i].index = i;
                    EventDelegate.Set(party.fangButtons[i].gameObject.AddComponent<UIButton>().onClick, new EventDelegate(party, "OnFangClick"));
                }
                party.fangPlates = Enumerable.Range(0, 5).Select(i => Part<EquipFangPlate>(party.gameObject, "Plate" + i, 1)).ToArray();
                foreach (var plate in party.fangPlates) PlusBadge(plate.fangButton);
                equip.scrollPanel.AddComponent<BoxCollider>();
                EventDelegate.Set(equip.leftButton.onClick, new EventDelegate(equip, "OnLeftClick"));
                EventDelegate.Set(equip.rightButton.onClick, new EventDelegate(equip, "OnRightClick"));
                EventDelegate.Set(Part<UIButton>(equip.gameObject, "Button(AutoEquip)", 0).onClick, new EventDelegate(equip, "OnAutoEquipClick"));
            }
            // A filled slot's menu: close (0), equip (1), remove (2), detail (3).
            var menu = Frame<GenericDialog>("DialogFangMenu");
            for (int i = 0; menu != null && i < 4; i++)
            {
                EventDelegate.Set(Part<UIButton>(menu.gameObject, "Button:" + i, 0).onClick, new EventDelegate(menu, "OnButtonClick"));
            }
            // The duel start screen: its five fang buttons and its buttons.
            var ready = Frame<PvpReadyManager>("PvpReady");
            if (ready != null)
            {
                ready.fangButtons = Enumerable.Range(0, 5).Select(i => PlusBadge(Part<FangButtonManager>(ready.gameObject, "Fang" + i, 1))).ToArray();
                EventDelegate.Set(Part<UIButton>(ready.gameObject, "Button(Battle)", 0).onClick, new EventDelegate(ready, "OnBattleClick"));
                EventDelegate.Set(ready.leftButton.onClick, new EventDelegate(ready, "OnLeftClick"));
                EventDelegate.Set(ready.rightButton.onClick, new EventDelegate(ready, "OnRightClick"));
                EventDelegate.Set(ready.autoEquipButton.onClick, new EventDelegate(ready, "OnAutoEquipClick"));
            }
            // The duel history: its row template, whose replay button starts the replay; the drag area's collider.
            var history = Frame<PvpHistoryManager>("PvpHistory");
            if (history != null)
            {
                history.scrollPanel.gameObject.AddComponent<BoxCollider>();
                PlusBadge(history.itemBase.targetFang);
                EventDelegate.Set(history.itemBase.replayButton.onClick, new EventDelegate(history, "OnReplayClick"));
            }
            // The question when DP has run out: close (0), restore with an emerald (1), use a DP potion (2).
            var restore = Frame<GenericDialog>("PvpReadyConfirmRestoreCp");
            for (int i = 0; restore != null && i < 3; i++)
            {
                EventDelegate.Set(Part<UIButton>(restore.gameObject, "Button:" + i, 0).onClick, new EventDelegate(restore, "OnButtonClick"));
            }
        }

        /// <summary>
        /// The PvP scene's system buttons under the UI root (pause, speed, result: the battle finds
        /// them by name and its end turns them off) and the result dialog, hidden until the end shows it.
        /// </summary>
        public static void Pvp(PVPManager pvp)
        {
            var uiRoot = GameObject.Find("UI Root") ?? new GameObject("UI Root");
            foreach (var (name, method) in new[] { ("Button(Pause)", "OnPause"), ("Button(Speed)", "OnChangeSpeed"), ("Button(Result)", "OnResult") })
            {
                EventDelegate.Set(Part<UIButton>(uiRoot, name, 0).onClick, new EventDelegate(pvp, method));
            }
            // The parts under the scene's root that hold the scene's game manager hold the PvP manager.
            foreach (var part in pvp.GetComponentsInChildren<MonoBehaviour>(true))
            {
                foreach (var f in part.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.FieldType == typeof(GameManager) && f.GetValue(part) == null))
                {
                    f.SetValue(part, pvp);
                }
            }
            // Each party's fang medal is a sprite the player can press, with a detail window hidden until then.
            foreach (var medal in pvp.GetComponentsInChildren<PVPFangMedalManager>(true))
            {
                medal._detailManager.gameObject.SetActive(false);
                foreach (var slot in medal.spriteFangs)
                {
                    slot.gameObject.AddComponent<UISprite>();
                    slot.gameObject.AddComponent<UIButton>();
                }
            }
            // The item menu's three card slots (a button holding the card's sprite and its back), which its start clears.
            var menu = pvp._itemManager;
            for (int i = 0; i < menu.spriteMonster.Length; i++)
            {
                menu.spriteMonster[i] = Child<UISprite>(Child<UIButton>(menu.panelFang, "ButtonFang0" + (i + 1)).gameObject, "spriteMonster");
                Child<UISprite>(menu.spriteMonster[i].gameObject, "Sprite(Back)");
            }
            var result = EngineLoop.CreateBlank("Panel(90_ResultDialog)", uiRoot.transform);
            ResultButtons(result.AddComponent<PVPResultDialogManager>(), pvp);
            result.SetActive(false);
        }

        /// <summary>A fang button whose plus label sits on a badge of its own: the button shows or hides the label's parent, not itself.</summary>
        static FangButtonManager PlusBadge(FangButtonManager button)
        {
            FramesB.Badge(button.labelPlus.transform, button.transform);
            return button;
        }

        /// <summary>A result dialog's Next (home) and Replay buttons, under buttonsNext where the dialog finds them.</summary>
        internal static void ResultButtons(PVPResultDialogManager dialog, PVPManager pvp)
        {
            Button(dialog.buttonsNext, "Button (Next)", pvp, "OnBackHome");
            Button(dialog.buttonsNext, "Button (Replay)", pvp, "OnReplay");
        }
    }
}
