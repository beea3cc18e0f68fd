/*
 * Fakes a tap by sending OnHover false, OnClick, then OnHover true.
 */
using UnityEngine;
using SLua;

[CustomLuaClass]
public class SimulateUIButtonClick : MonoBehaviour {
    public void Click()
    {
        this.SendMessage("OnHover", false);
        this.SendMessage("OnClick");
        this.SendMessage("OnHover", true);
    }
}
