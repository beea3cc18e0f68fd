/*
 * Shows one fang's name, cost, level, brave gauge, HP, attack and defense next to a fang button.
 * Assigning the fang property sets the dirty flag, and Update calls Redraw, which passes the fang
 * to the button and fills the labels or clears them.
 */
using UnityEngine;

using ConnectionAsset;

public class EquipFangPlate : MonoBehaviour
{
    public FangButtonManager    fangButton;
    public UILabel              nameLabel;
    public UILabel              costLabel;
    public UILabel              levelLabel;
    public UILabel              braveLabel;
    public UILabel              hpLabel;
    public UILabel              attackLabel;
    public UILabel              defenseLabel;

    public int index;

    private MonsterFang _fang;
    private bool dirty = true;


    public MonsterFang fang {
        get {
            return _fang;
        }

        set {
            // The object casts force a reference comparison, so reassigning the same instance does
            // not set dirty.
            if((object)_fang != (object)value) {
                dirty = true;
                _fang = value;
            }
        }
    }

    private void Update()
    {
        Redraw();
    }

    private void Redraw()
    {
        if(!dirty)
            return;

        // The button gets the fang even when it is null; the labels are handled below.
        fangButton.fang = fang;

        if(fang != null) {
            nameLabel.text    = fang.Name;
            costLabel.text    = "" + fang.Cost;
            levelLabel.text   = "" + fang.Level;
            braveLabel.text   = "" + fang.BraveGuage;
            hpLabel.text      = "" + fang.Hp;
            attackLabel.text  = "" + fang.Attack;
            defenseLabel.text = "" + fang.Defense;
        } else {
            // A null fang blanks every stat label.
            nameLabel.text    = string.Empty;
            costLabel.text    = string.Empty;
            levelLabel.text   = string.Empty;
            braveLabel.text   = string.Empty;
            hpLabel.text      = string.Empty;
            attackLabel.text  = string.Empty;
            defenseLabel.text = string.Empty;
        }
    }

}
