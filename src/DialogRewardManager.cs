/*
 * Shows a present's icon and name in a reward dialog, then runs the Lua hook Hooks.OnSetReward
 * with the dialog object.
 */
using UnityEngine;

[SLua.CustomLuaClass]
public class DialogRewardManager : MonoBehaviour
{
    public UISprite spriteReward;
    public UILabel labelReward;
    public UserData.Present prst;

	void Start ()
    {
    }
	
	void Update ()
    {
    }

    public void SetReward(UserData.Present present)
    {
        prst = present;

        // Atlas, sprite name and label text all come from this one display info.
        Master.PresentAction.DisplayInfo displayInfo = present.ActionInfo.GetDisplayInfo();
        spriteReward.atlas = displayInfo.atlas;
        spriteReward.spriteName = displayInfo.spriteName;
        labelReward.text = displayInfo.itemName;

        ScriptMachine.Instance.ExecuteSafe("Hooks.OnSetReward", new object[]{ gameObject });
    }

    public void OnClose()
    {
        DialogManager.Close();
    }

    /// <summary>
    /// Unlike OnClose, this plays the button sound and only hides this object instead of going
    /// through DialogManager.
    /// </summary>
    public void OnCloseDeactive()
    {
        SoundManager.PlaySE("button_on");
        gameObject.SetActive(false);
    }
}
