/*
 * Holds the armament box expansion rules and runs the expansion purchase. Confirm checks the limit
 * and the emerald balance, then asks the player. On yes, Expand calls the server, applies the new
 * capacity and balance, and offers to run Confirm again. The price is one emerald per ExpandPitch
 * slots.
 */
using RenriRia.CS;
using UnityEngine;
using Newtonsoft.Json.Linq;

/*
 * 武装ボックス拡張
 */
public class ArmamentBox {

	public readonly int ExpandManyDefault;
	public readonly int Limit ;
	public readonly int ExpandPitch;

	public ArmamentBox(){
	    // Capacity can grow only up to the "ArmamentBoxMax" setting, 1000 when it is unset. The
	    // bulk option buys 50 slots at 50 / 5 = 10 emeralds.
	    Limit = Configure.GetInt("ArmamentBoxMax", 1000);
	    ExpandManyDefault = 50;
		ExpandPitch = 5;
	}

	public int ExpandMany {
		get{
			return ExpandManyDefault;
		}
	}
	public int NeedEmeraldExpandMany{
		get{
			// This is integer division: 50 / 5 = 10.
			return ExpandMany / ExpandPitch;
		}
	}
	public bool IsBoxOver
	{
		get{
			// The box counts as over when the owned armaments exceed capacity, for example 51 in a
			// box of 50.
			return UserData.Instance.Armaments.Count > UserData.Instance.UserArms.ArmamentBox;
		}
	}
	public bool IsBoxLimitReached
	{
		get{
			return UserData.Instance.UserArms.ArmamentBox >= Limit;
		}
	}
	public int Count
	{
		get
		{
			return (UserData.Instance.UserArms.ArmamentBox);
		}
	}

	public void Confirm(int expandNum, int emerald){
		SoundManager.PlaySE( "button_on" );

		if ( IsBoxLimitReached == true ) {
			CommonDialog.Instance.Open(StringManager.T("System:FANG_BOX_MAX_TITLE"),
			                           StringManager.T("System:EXTENT_ARMBOX_ALREADY_MAX"),
			                           null, "DEFAULT_CLOSE");
			return;
		}

		// The cost rounds down: 50 slots cost 10 emeralds, and a count below 5 would cost 0.
		var useEmerald = expandNum / ExpandPitch;
		var userData = UserData.Instance;
		if ( userData.HasEmerald( useEmerald ) == false ) {
			// The shortage shown is worked out from the caller's emerald argument, not from
			// useEmerald.
			CommonDialog.Instance.Open( StringManager.T("System:SHORTTAGE_EMERALD_TITLE"),
			                           StringManager.T("System:SHORTTAGE_EMERALD", emerald - userData.Emerald),
			                           null, "DEFAULT_CLOSE");
			return;
		}

		CommonDialog.Instance.Open2( StringManager.T("System:EXTENT_ARMBOX_CONFIRM_TITLE"),
                                     StringManager.T("System:EXTENT_ARMBOX_CONFIRM_NEW", useEmerald, expandNum),
                                     ( n2 ) => {
			// Button 0 is the "yes" choice.
			if( n2 == 0 ){
				Expand( expandNum, emerald );
			}
		}, "DEFAULT_YES", "DEFAULT_NO");
	}
	private void Expand(int expandNum, int emerald){
		var userData = UserData.Instance;
		var param = new JObject();
		// The server is sent the number of emerald units, not the number of slots.
		param["count"] = expandNum / ExpandPitch;


		// ArmamentBoxを拡張してから書き込みを行う
		MonoAutoSingleton<WebApiManager>.Instance.Request("/user/extent_armament_box", param, (res) => {

			SoundManager.PlaySE( "playerLevelup" );

			int boxOld = userData.UserArms.ArmamentBox;
			int boxNew = (int)res["armament_box"];
			// The new capacity comes from the response, not from local arithmetic.
			userData.UserArms.ArmamentBox = boxNew;

			// UserData/HomeUIへの反映
			userData.UpdateEmerald(res);
			MonoSingleton<HomeManager>.instance.updateStaminaInfo(true);

			CommonDialog.Instance.Open2(
				StringManager.T("System:EXTENT_ARMBOX_TITLE"),
				StringManager.T("System:EXTENT_ARMBOX_WITH_AGAIN", boxOld, userData.UserArms.ArmamentBox),
				( n2 ) => {
					// Choosing yes runs Confirm again with the same amounts, so the limit and the
					// balance are checked afresh.
					if( n2 == 0){
						// もう一度開く
						Confirm(expandNum, emerald);
						return;
					}
				}, "DEFAULT_YES", "DEFAULT_NO");
		});
	}
}
