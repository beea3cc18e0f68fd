using UnityEngine;
using static Host.Frames;

namespace Host
{
    /// <summary>
    /// The home screen's menu buttons (shop, missions, item box, options in the header, invites) and
    /// what their screens hold: the shop's item page with the ticket list and its row template, the
    /// no-emerald notice, the options frame's key rows and buttons, the invite dialog with its code label, the emerald dialog's buttons.
    /// </summary>
    public static class FramesMenus
    {
        public static void Home(HomeManager home)
        {
            EventDelegate.Set(home.ShopButton.AddComponent<UIButton>().onClick, new EventDelegate(home, "OpenShop"));
            home.ShopButton.AddComponent<BoxCollider>();
            Button(home.gameObject, "Button(NewQuest)", home, "OpenMissionButton");
            Button(home.gameObject, "Button(ItemBoxManager)", home, "OpenItemBox");
            Button(home.gameObject, "Button(InviteDialog)", home, "OnInviteDialog");
            home.panelHeader.AddComponent<HomeHeaderPanel>();

            // The shop under its panel; its item page is the ticket list's dialog (the list, in its scroll view, closes it
            // when emeralds run short), reached from the emerald menu's tab.
            var shop = home._shopManager;
            shop.transform.SetParent(home.panelShop.transform, false);
            Object.DestroyImmediate(shop.itemPage);
            var page = shop.itemPage = home.dialogBuyTicketList.gameObject;
            page.transform.SetParent(shop.emeraldMenu.transform, false);
            Button(shop.emeraldMenu, "Button(Item)", home, "OpenItemInShop");
            var list = Child<BuyTicketListManager>(Child<UIScrollView>(page, "ScrollView").gameObject, "BuyTicketListManager");
            var row = EngineLoop.CreateBlank("TicketButtonBase", list.transform);
            row.SetActive(false);
            Button(row.transform.Find("Sprite(Base)").gameObject, "Button(Change)", list, "BuyTicketConfirm");
            var noEmerald = home._noEmeraldDialog;
            noEmerald.SetActive(false);
            Button(noEmerald, "Button(Close)", noEmerald.GetComponent<GeneralDialogManager>(), "OnClose");

            var invite = home.inviteDialogManager;
            invite.gameObject.SetActive(false);
            Child<UILabel>(invite.gameObject, "MyInviteCodeLabel").gameObject.AddComponent<MyInviteCodeLabel>();
            foreach (var (button, method) in new[] { (invite.buttonOk, "OnOk"), (invite.buttonCancel, "OnCancel"), (invite.buttonClose, "OnClose") })
            {
                EventDelegate.Set(button.AddComponent<UIButton>().onClick, new EventDelegate(invite, method));
            }
            // The emerald dialog (a link opens it): its enter-code button opens the invite dialog, its close button closes it;
            // the all-done label waits hidden.
            var emerald = home.dialogGetEmerald;
            EventDelegate.Set(emerald.buttonEnterCode.AddComponent<UIButton>().onClick, new EventDelegate(home, "OnInviteDialog"));
            Button(emerald.gameObject, "Button(Close)", emerald, "OnClose");
            emerald.labelDoneAllEnterCode.gameObject.SetActive(false);

            var options = Frame<OptionManager>("NewOptionPanel");
            if (options == null) return;
            EventDelegate.Set(options.SaveButton.onClick, new EventDelegate(options, "Save"));
            Button(options.gameObject, "Button(ResetAccount)", options, "ResetAccount");
            Button(options.gameObject, "Button(Effect)", options, "ClickEffect");
            // A key row's keyboard side: the click selects the row's left (keyboard) key for the next press. The editor
            // passes a value only as an object's member: the button's own isEnabled, true whenever it takes a click.
            var keyRow = options.keyBindingManager.baseKeyBindingComponent;
            var left = Child<UIButton>(keyRow.gameObject, "Button(Left)");
            var select = new EventDelegate(keyRow, "ClickButton");
            select.parameters[0].obj = left;
            select.parameters[0].field = "isEnabled";
            EventDelegate.Set(left.onClick, select);
        }
    }
}
