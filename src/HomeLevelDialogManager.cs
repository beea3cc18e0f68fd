/*
 * Extends the general dialog manager with one extra number label.
 */
using UnityEngine;

public class HomeLevelDialogManager : GeneralDialogManager
{
    public UILabel Number;
}
