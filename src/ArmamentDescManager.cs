/*
 * Shows an armament's name, status, status icon and ability slots, and redraws lazily. Setting
 * item marks the view dirty and passes the armament to the icon; LateUpdate calls Refresh, which
 * draws once and clears the flag. Every reference is checked for null before use except the icon
 * in the item setter. Each ability object must carry a UILabel and a child named
 * "Sprite(Background)".
 */
using System;
using UnityEngine;

/*
 *説明部品化に対応
 */
public class ArmamentDescManager : MonoBehaviour {

	//遅延・通常 両対応
	public ArmamentIconManager icon;

	//遅延・通常対応済み
	public UILabel nameLabel;

	// 遅延・通常対応済み
	public UISprite statusIconSprite;
	public UILabel statusLabel;

	// Abilitiesに対しては変更イベントはない
	public GameObject[] abilityObjects;


	//============================================================
	// Reflesh
	private Armament _item;
	/// <summary>
	/// This starts true, so the first LateUpdate draws (or clears) even if item is never set.
	/// </summary>
	private bool dirty = true;

	public Armament item{
		get{
			return _item;
		}
		set{
			// The check compares references. Setting the same armament again after its data has
			// changed does not trigger a redraw.
			if( value != _item ){
				dirty = true;
				icon.item = value;
				_item = value;
			}
		}
	}

	void LateUpdate() {
		Refresh ();
	}

	private void Refresh() {
		if ( !this.dirty ) {
			return;
		}

		// With no armament, the labels are emptied and every ability object is hidden. The status
		// icon keeps its old sprite.
		if (item == null) {
			if(this.nameLabel != null) this.nameLabel.text = string.Empty;
			if(this.statusLabel != null) this.statusLabel.text = string.Empty;

			// Abilities
			if(this.abilityObjects != null){
				foreach ( var go in this.abilityObjects ) {
					go.SetActive ( false );
				}
			}
		} else {
			if(this.nameLabel != null) {
				this.nameLabel.text = item.GetNameWithLevel();
			}
			if(this.statusLabel != null) {
				string status = item.StatusStr;
				this.statusLabel.text = status;
			}

			if( this.statusIconSprite != null ) {
				this.statusIconSprite.spriteName = item.StatusIcon;
			}

            // Abilities
            if ( this.abilityObjects != null ) {
                int idx = 0;
                // ability.StatusをNONE=0, BLANK, NORMAL, SEALEDで変更、Prefabも修正
                var abilities = item.AbilitiesWithEmpty;
                foreach ( var ao in this.abilityObjects ) {
                    if ( idx >= abilities.Length ) {
                        ao.SetActive ( false );
                        continue;
                    }

                    var ability = abilities [idx];

                    ao.SetActive ( true );

                    // エレメント取得
                    var labelControl = ao.GetComponent<UILabel> ();

                    // The switch below writes to this sprite without a null check, so the child
                    // must exist.
                    var spriteControl = Util.FindByName<UISprite> ( ao, "Sprite(Background)" );

                    // update tag
                    switch ( ability.Status ) {
                    case Ability.StatusInfo.None:
                        spriteControl.spriteName = string.Empty;
                        labelControl.text = string.Empty;
                        break;
                    case Ability.StatusInfo.Native:
                        spriteControl.spriteName = "frame_ability_native_small";
                        labelControl.text = abilities [idx].NameWithLevel ();
                        break;
                    case Ability.StatusInfo.Blank:
                        spriteControl.spriteName = "frame_ability_base_small";
                        labelControl.text = StringManager.T ("System:ARMAMENT_EMPTY_SLOT");
                        break;
                    case Ability.StatusInfo.Normal:
                        spriteControl.spriteName = "frame_ability_base_small";
                        labelControl.text = abilities [idx].NameWithLevel ();
                        break;
                    case Ability.StatusInfo.Sealed:
                        spriteControl.spriteName = "frame_ability_sealed_small";
                        labelControl.text = string.Empty;
                        break;
                    }

                    // Keyhole表示
                    var keyhole = Util.FindByName ( ao, "Sprite(KeyHole)" );
                    // The keyhole is made once by cloning the background sprite and renaming it.
                    // Later refreshes find it by that name and only toggle it.
                    if ( ability.IsSealed ) {
                        if ( keyhole == null ) {
                            keyhole = (GameObject)UnityEngine.Object.Instantiate ( spriteControl.gameObject );
                            keyhole.transform.SetParent ( ao.transform, false );
                            var sprite = keyhole.GetComponent<UISprite> ();
                            sprite.depth = 100;
                            sprite.spriteName = "keyhole";
                            sprite.width = 24;
                            sprite.height = 40;
                            sprite.transform.localScale = new Vector3 ( 0.6f, 0.6f );
                            sprite.name = "Sprite(KeyHole)";
                        }
                        keyhole.SetActive ( true );
                    } else if ( keyhole ) {
                        keyhole.SetActive ( false );
                    }
                    idx++;
                }
            }
		}
		// The flag is cleared only after a full draw, so later frames return at once until item
		// changes.
		dirty = false;
	}
}
