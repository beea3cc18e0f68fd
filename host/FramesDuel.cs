using UniRx;
using UnityEngine;
using static Host.Frames;

namespace Host
{
    /// <summary>
    /// The scene content of the tower (solo duel) and friend gacha jobs that the build's prefabs
    /// hold (not in the repository): the behaviours of the frames the home screen loads by name
    /// (the engine stand-in loads a blank prefab for each), their slots and their buttons.
    /// </summary>
    public static class FramesDuel
    {
        public static void Home()
        {
            // The home screen's tower button opens the tower's main screen, whose battle button opens the duel's
            // ready screen (FramesPvp's; the main screen's start hook has made the tower ready). The main screen
            // has no method for it: its copy's button is given the call as the screen opens.
            EventDelegate.Set(Child<UIButton>(HomeManager.instance.gameObject, "Button(Tower)").onClick, () => WindowManager.PushFrame("SoloDuelMain")
                .Subscribe(main => EventDelegate.Set(main.transform.Find("Button(Battle)").GetComponent<UIButton>().onClick, () => WindowManager.PushFrame("PvpReady"))));
            var tower = Frame<SoloDuelMainManager>("SoloDuelMain");
            if (tower != null)
            {
                Child<UIButton>(tower.gameObject, "Button(Battle)");
                // Its party button (the party screen in tower mode), its assist button (the friend assist frame, which has no
                // behaviour in the project: a blank frame) and its detail button (the tower's page in the web view).
                foreach (var name in new[] { "Equip", "Assist", "Detail" }) Button(tower.gameObject, "Button(" + name + ")", tower, "On" + name + "Click");
            }
            FriendGacha();
        }

        /// <summary>
        /// The duel scene's tower parts: the overkill and silent-demo filters, hidden until the battle
        /// shows them; the overkill panel and the tower's result dialog (hidden) under the UI root; the
        /// lost floor's dialog and its buttons; the tower's treasure frame.
        /// </summary>
        public static void Pvp(PVPManager pvp)
        {
            pvp.objOverKillFilter.SetActive(false);
            pvp.ObjSilentDemoFilter.SetActive(false);
            var uiRoot = GameObject.Find("UI Root") ?? new GameObject("UI Root");
            EngineLoop.CreateBlank("Panel(20_OverKill)", uiRoot.transform).AddComponent<OverKillManager>();
            var result = EngineLoop.CreateBlank("Panel(91_SoloDuelResultDialog)", uiRoot.transform);
            var dialog = result.AddComponent<PVPResultDialogManager>();
            FramesPvp.ResultButtons(dialog, pvp);
            // The win, lose and withdrawal marks are hidden until the result shows the one that applies.
            foreach (var mark in new[] { dialog.objWin, dialog.objLose, dialog.objDrawal }) mark.SetActive(false);
            result.SetActive(false);
            // The lost floor's dialog (continue or retire), hidden until a floor is lost.
            Fill(pvp.dialogGameOver, 0);
            pvp.dialogGameOver.gameObject.SetActive(false);
            EventDelegate.Set(pvp.dialogGameOver.buttonContinue.AddComponent<UIButton>().onClick, new EventDelegate(pvp, "ContinueSoloDuel"));
            EventDelegate.Set(pvp.dialogGameOver.buttonRetire.AddComponent<UIButton>().onClick, new EventDelegate(pvp, "RetireSoloDuel"));

            // The treasure frame a cleared tower shows: its next button, and the parts of the box
            // template the frame fills in.
            var treasure = Frame<SoloDuelTreasureManager>("SoloDuelTreasure");
            if (treasure == null) return;
            var box = treasure.treasureBoxBase.gameObject;
            foreach (var name in new[] { "Sprite(BoxAfter)", "Sprite(BoxBefore)", "Sprite(Reward)", "Sprite(FangBack)" }) Child<UISprite>(box, name);
            Child<UILabel>(box, "Label(Number)");
            box.AddComponent<Animation>();
            box.AddComponent<AnimationExtension>();
            EventDelegate.Set(Child<UIButton>(treasure.gameObject, "Button(Next)").onClick, new EventDelegate(treasure, "OnNextClick"));
        }

        /// <summary>
        /// The altar's friend panel: its open button, the room list (a row template that joins the
        /// room it names, a create button) on the panel's top dialog, the room (its bet and start
        /// buttons) and the draw's result beside it; and the system panel the altar asks on opening.
        /// </summary>
        static void FriendGacha()
        {
            var root = GameObject.Find("UI Root") ?? new GameObject("UI Root");
            Child<GeneralDialogManager>(root, "Panel(80_System)");

            var altar = Resources.Load<GameObject>("PanelGacha").GetComponent<GachaManager>().altarManager;
            var top = altar.friendPanel.transform.Find("Container/Panel(Dialogs)/Sprite(DialogFriendTop)").gameObject;
            var listObject = top.transform.Find("RoomList").gameObject;
            if (listObject.GetComponents(typeof(FriendGachaRoomListManager)).Length > 0) return;
            EventDelegate.Set(altar.FriendGachaButtonContainer.transform.Find("Button(FriendGacha)").GetComponent<UIButton>().onClick, new EventDelegate(altar, "ClickFriendGachaButton"));
            altar.friendPanel.SetActive(false);

            var room = altar.friendPanel.transform.Find("Room").gameObject.AddComponent<FriendGachaRoomManager>();
            Fill(room, 1);
            room.gameObject.SetActive(false);
            Object.DestroyImmediate(room.friendGachaPanel);
            room.friendGachaPanel = top;
            // The draw's result shows beside the room, which it hides.
            room.GachaResultController.transform.SetParent(altar.friendPanel.transform, false);
            Object.DestroyImmediate(room.GachaResultController.gachaRoomPanel);
            room.GachaResultController.gachaRoomPanel = room.gameObject;
            room.GachaResultController.gameObject.SetActive(false);
            // Each player's plate shows the player's fang.
            Fill(room.PlayerButtonBase.transform.Find("Button(Monster01)").GetComponent<MonsterButton>(), 0);
            EventDelegate.Set(room.BetButton.GetComponent<UIButton>().onClick, new EventDelegate(room, "BetGacha"));
            EventDelegate.Set(room.GoButton.GetComponent<UIButton>().onClick, new EventDelegate(room, "DrawGacha"));

            var list = listObject.AddComponent<FriendGachaRoomListManager>();
            list.FriendGachaRoom = room;
            Fill(list, 0);
            list.friendGachaPanel = top;
            list.RoomButtonBase.SetActive(false);
            Fill(list.RoomButtonBase.transform.Find("Button(Monster01)").GetComponent<MonsterButton>(), 0);
            EventDelegate.Set(list.RoomButtonBase.GetComponent<UIButton>().onClick, new EventDelegate(list, "JoinRoom"));
            EventDelegate.Set(top.transform.Find("Button(CreateRoom)").GetComponent<UIButton>().onClick, new EventDelegate(list, "CreateRoom"));
        }
    }
}
