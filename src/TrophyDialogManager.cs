/*
 * Extends the general dialog with a label for a maximum soul value.
 */
using UnityEngine;

public class TrophyDialogManager : GeneralDialogManager {

	public UILabel MaxSoul;

}
