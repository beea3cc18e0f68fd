/*
 * Backs the armament box expansion dialog. The static OpenDialog loads the prefab, checks the box
 * limit and the emerald balance, and sends the chosen button to ArmamentBox.Confirm. Start fills
 * the labels from the shared static ArmamentBox. Format then moves the text and hides the bulk
 * option when the box is near its limit.
 */
using System.Linq;
using UnityEngine;
using RenriRia.CS;
using UniRx;

public class ArmamentBoxDispManager : MonoBehaviour {

	// Made with the class (as FangBoxDispManager's box): OpenDialog reads it before the dialog it opens has started.
	static public ArmamentBox ArmamentBox = new ArmamentBox();

	public UISprite BackGround;
	public UILabel DialogTitle;
	public UILabel DialogText;
	public UILabel Increase5;
	public UIButton Increase5Command;
	public UILabel Increase50;
	public UIButton Increase50Command;
	public UIButton CloseButoon;
	public UILabel Close;
	
	/// <summary>
	/// Opens the expansion dialog; with no emeralds, the shop instead.
	/// </summary>
	public static void OpenDialog() {

		SoundManager.PlaySE( "button_on" );

		// The checks run after the prefab has loaded; when they return early, the loaded dialog is
		// never opened.
		ResourceCache.CreateAsComponent<GenericDialog> ("ArmamentBoxExpansion").Subscribe ( dialog => {
			var userData = UserData.Instance;
			if ( ArmamentBox.IsBoxLimitReached == true ) {
				CommonDialog.Instance.Open(StringManager.T("System:EXTENT_ARMBOX_ALREADY_MAX_TITLE"),
				                           StringManager.T("System:EXTENT_ARMBOX_ALREADY_MAX"),
				                           null, "DEFAULT_CLOSE");
				return;
			}

			var myEmerald = UserData.Instance.Emerald;
			// With zero emeralds, the shop opens along with a message instead of the dialog.
			if ( myEmerald == 0 ) {
				MonoSingleton<HomeManager>.Instance.OpenUrl ("/shop");
				CommonDialog.Instance.Open(StringManager.T("System:NOT_ENOUGH_EMERALD_TITLE"),
				                           StringManager.T("System:NOT_ENOUGH_EMERALD_IN_SHOP"),
				                           null, "DEFAULT_CLOSE");
				return;
			}

			dialog.Open ().Subscribe (n => {
				switch(n){
					// Button 0 only closes. Button 1 buys ExpandPitch slots and button 2 buys
					// ExpandMany, passing 1 and 10 as the emerald figures.
					case 0:
						break;
					case 1:
                        ArmamentBox.Confirm( ArmamentBox.ExpandPitch, 1);
						break;
					case 2:
						ArmamentBox.Confirm(ArmamentBox.ExpandMany, 10);
						break;
				}
			});

		});
	}

	void Start () {

	    // ShopManagerから拝借
		if (ArmamentBox == null) {
			ArmamentBox = new ArmamentBox ();
		}

		this.DialogTitle.text = StringManager.T ("System:EXTENT_ARMBOX_DIALOG_TITLE");
		this.DialogText.text = StringManager.T ("System:EXTENT_ARMBOX_DIALOG");
		this.DialogText.text += "\n";
		var userData = UserData.Instance;
		// The text shows owned armaments against capacity, with a separate message once the box is
		// over.
		if (ArmamentBox.IsBoxOver) {
			this.DialogText.text += StringManager.T ("System:ARM_BOX_INFO_OVER", userData.Armaments.Count, userData.UserArms.ArmamentBox);
		} else {
			this.DialogText.text += StringManager.T ("System:ARM_BOX_INFO", userData.Armaments.Count, userData.UserArms.ArmamentBox);
		}

		var box = ArmamentBox ?? new ArmamentBox ();
		this.Increase5.text = StringManager.T ("System:ARM_BOX_EXPAND_MENU", 1, box.ExpandPitch);
		// With the defaults this reads 10 emeralds for 50 slots.
		this.Increase50.text = StringManager.T ("System:ARM_BOX_EXPAND_MENU", box.NeedEmeraldExpandMany, box.ExpandMany);
		Format ();
		this.Close.text = StringManager.T ("System:CLOSE");        
	}

	void Format()
	{
		// When one more small expansion would reach the limit (995 + 5 >= 1000), the text moves
		// down 40 and the small button goes 100 below its label. The bulk button is hidden.
		if (ArmamentBox.Count + ArmamentBox.ExpandPitch >= ArmamentBox.Limit) {
			var pos2 = this.DialogText.transform.localPosition;
			this.DialogText.transform.localPosition = new Vector3(pos2.x, pos2.y - 40, pos2.z);

			pos2 = this.Increase5.transform.localPosition;
			this.Increase5Command.transform.localPosition = new Vector3(pos2.x, pos2.y - 100, pos2.z);
			
			// 最大値に達したらボタンを表示しない
			this.Increase50Command.gameObject.SetActive (false);
		}
	}

}
