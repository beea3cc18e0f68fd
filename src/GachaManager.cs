/*
 * Sets up the gacha screen when its frame activates. It builds the list of gacha types and gives
 * the same list to GachaInfoManager and AltarManager so their indexes line up. It connects their
 * events so carousel moves drive the altar and altar popups lock the carousel, and it refreshes
 * both on every user data change. On deactivation it removes that wiring, leaves any friend room
 * and destroys the Steam multiplayer object.
 */
using UnityEngine;
using System.Collections.Generic;
using RenriRia.CS;
using UniRx;
using System;

public class GachaManager : FrameWindowBase
{
    public AltarManager altarManager;
    public GachaInfoManager gachaInfoManager;
    IDisposable userChangeEvent;
    public override IObservable<Unit> OnFrameStart(FrameOption opt)
    {
        return Observable.Return(Unit.Default);
    }

    /// <summary>
    /// Types come from the "GachaList" timetable JSON list of names, sorted and parsed
    /// case-insensitively. Premium follows if the is_tutorial pref is true, which is its default
    /// when unset, and Friend and Normal are appended on every activation. E.g. ["premium"] with
    /// the pref true yields Premium, Premium, Friend, Normal. An unknown name makes Enum.Parse
    /// throw.
    /// </summary>
    public override IObservable<Unit> OnFrameActivate()
    {
		UserData userData = UserData.Instance;
		List<GachaType> keyList = new List<GachaType>();
		string timeTableContent = userData.GetTimeTableContent ("GachaList");
		if (!String.IsNullOrEmpty(timeTableContent)){
			List<String> arrays = JsonUtil.Deserialize<List <String>> (timeTableContent);
			arrays.Sort ();
			foreach (string val in arrays) {
				keyList.Add ((GachaType)System.Enum.Parse (typeof(GachaType), val, true));
			}
		}
		bool isTutorial = RenriRia.CS.PlayerPrefs.GetBool ( "is_tutorial",true);
		if( isTutorial )
		{
			keyList.Add( GachaType.Premium );
		}

		keyList.Add ( GachaType.Friend );
        keyList.Add(GachaType.Normal);
        gachaInfoManager.SetData(keyList);
        altarManager.SetData(keyList);
        // Removes the old handlers first, so activating again does not attach them twice.
        ResetEvents();
        gachaInfoManager.OnMoveRight += altarManager.MoveRight;
        gachaInfoManager.OnMoveLeft += altarManager.MoveLeft;
        altarManager.GachaStarted += gachaInfoManager.DisableButtons;
        altarManager.PopupOpened += gachaInfoManager.DisableButtons;
        altarManager.PopupClosed += gachaInfoManager.ActivateButtons;
        // Exceptions from either refresh are logged here instead of being thrown back into the
        // OnChange stream.
        userChangeEvent = UserData.Instance.OnChange.Subscribe(_ =>
        {
            try
            {
                this.altarManager.UpdateUI();
                this.gachaInfoManager.UpdateUI();
            }
            catch (Exception ex)
            {
                Debug.LogError(ex);
            }
        });

        SteamManager.SetRichPresence("#StatusGacha", "");

        return Observable.Return(Unit.Default);
    }

    public override IObservable<Unit> OnFrameDeactivate()
    {
        ResetEvents();
        if (HomeManager.Instance.friendRoom != null)
        {
            HomeManager.Instance.friendRoom.ExitRoom();
        }
        Destroy(SteamMultiplayer.Instance.gameObject);

        return Observable.Return(Unit.Default);
    }

    /// <summary>
    /// Removing a handler that was never added has no effect, so this can run before the first
    /// wiring.
    /// </summary>
    void ResetEvents() {
        gachaInfoManager.OnMoveRight -= altarManager.MoveRight;
        gachaInfoManager.OnMoveLeft -= altarManager.MoveLeft;
        altarManager.PopupOpened -= gachaInfoManager.DisableButtons;
        altarManager.PopupClosed -= gachaInfoManager.ActivateButtons;
        if(userChangeEvent != null)
            userChangeEvent.Dispose();
    }
}
