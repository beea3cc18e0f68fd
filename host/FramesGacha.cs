using UnityEngine;
using static Host.Frames;

namespace Host
{
    /// <summary>
    /// The home scene's content of the altar of summons (job 13) and of the home's start: the home
    /// background's parts (its panel manager is the home's own), the altar's transition and left
    /// arrow, the draw result's fang detail, and the portable emerald shop a refusal offers.
    /// </summary>
    public static class FramesGacha
    {
        public static void Home(HomeManager home)
        {
            // The home background: the scene's one panel manager, the hover label's text, the wagon's balloon and girl, the altar sprites.
            var background = home.homeBackground;
            Object.DestroyImmediate(background.PanelManager.gameObject);
            background.PanelManager = home.panelManager;
            Fill(background.HomeHover, 0);
            Fill(background.ShopManager, 1);
            Fill(background.SummonManager, 0);
            // The friend room the home last drew in: none until a room draws (the room is the altar's).
            Object.DestroyImmediate(home.friendRoom.gameObject);
            home.friendRoom = null;
            // The world map waits closed, as the scene holds it, until the home opens it.
            home.panelDungeonSelect.SetActive(false);

            // The altar's transition (Scenes): the home's hill and altars, its own parts; shown while it plays.
            var summon = home.panelManager.Transitions[0].Panel.GetComponent<SummonTransition>();
            summon.Hill = home.panelManager.Hill;
            summon.HomeAltarPremium = background.SummonManager.PremiumAltar;
            summon.HomeAltarNormal = background.SummonManager.NormalAltar;
            Fill(summon, 0);
            summon.gameObject.SetActive(false);
            // The altar turns both ways.
            var gacha = Resources.Load<GameObject>("PanelGacha").GetComponent<GachaManager>();
            EventDelegate.Set(gacha.gachaInfoManager.LeftArrow.onClick, new EventDelegate(gacha.gachaInfoManager, "MoveLeft"));

            // The draw's result: the home's fang detail window, waiting closed under the home (no fang menu behind it).
            var detail = home.DialogFangDetail;
            Object.DestroyImmediate(detail._monsterManager.gameObject);
            detail._monsterManager = null;
            FramesFang.Detail(detail, home.gameObject);

            // The emerald shop that a "not enough" notice opens from any screen, hidden until then; its close button.
            var shop = Part<PortableEmeraldShopManager>(home.gameObject, "PortableEmeraldShopManager", 0);
            Button(shop.dialog, "Button(Close)", shop, "Close");
            shop.dialog.SetActive(false);
            shop.backPanel.SetActive(false);
        }
    }
}
