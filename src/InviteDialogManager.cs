/*
 * Shows a dialog where the player enters an invite code, sends it to the server, applies any
 * reward it grants and reports the outcome. startDialog shows the object, and OnOk reads the input
 * field and posts the code to "/user/register_invite_id". The response callback logs analytics
 * events, closes the dialog through endDialog, then opens a common dialog with a success or error
 * message. Cancel and close go straight to endDialog, which also tells the home manager the dialog
 * closed.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using FiveRocksUnity;
using RenriRia.CS;

public class InviteDialogManager : MonoBehaviour {

    public UILabel messageLabel;
    public GameObject buttonOk;
    public GameObject buttonCancel;
    public GameObject buttonClose;
    public UIInput input;

    /// <summary>
    /// Holds the code taken from the input field when OK is pressed.
    /// </summary>
    private string inputCode = string.Empty;

    /// <summary>
    /// ダイアログの画面描画
    /// </summary>
    public void startDialog()
    {
        SoundManager.PlaySE("button_on");
        gameObject.SetActive(true);
    }

    /// <summary>
    /// ダイアログの画面削除
    /// </summary>
    public void endDialog()
    {
        SoundManager.PlaySE("button_on");
        gameObject.SetActive(false);
        // Finds the home manager by object name on every close, so a scene object named
        // "_HomeManager" with a HomeManager component must exist; cancel, close and both response
        // branches all pass through here.
        GameObject.Find("_HomeManager").GetComponent<HomeManager>().OnInviteDialogClose();
    }

    /// <summary>
    /// OKボタンが押された時の挙動を記載
    /// </summary>
    public void OnOk()
    {
        SoundManager.PlaySE("button_on");
        inputCode = input.value;
        registerInviteId(inputCode);
    }

    private void registerInviteId(string inviteId)
    {
        var parameter = new JObject();

        parameter["invite_id"] = inviteId;
        // The dialog stays open until the response callback runs, since endDialog is only called
        // from inside it.
        MonoAutoSingleton<WebApiManager>.Instance.Request("/user/register_invite_id", parameter, (res) =>
        {
            switch ((string)res["result"]) {
                case "success":
                    FiveRocks.TrackEvent("others", "register_invite_id", inviteId, string.Empty, 1);

                    // Balances are read before the result is applied so the granted amounts can be
                    // taken as differences.
                    var beforeE = UserData.Instance.Emerald;
                    var beforeG = UserData.Instance.Gold;
                    var beforeS = UserData.Instance.Scale;

                    var t = JsonUtil.Deserialize<UserData.PresentCommandResult>(res["action_result"]);
                    // The message is built from the action before UpdateUserData applies it to the
                    // user.
                    var message = string.Format(StringManager.T("System:INVITE_SUCCESS"), t.Action.ToPresentCommand().ToDescriptionString(false));
                    // From here on UserData.Instance holds the new balances that the checks below
                    // compare against.
                    t.UpdateUserData(UserData.Instance);

                    HomeManager.instance.updateStaminaInfo(true);

                    // An event is only sent for a currency whose balance changed; e.g. emeralds
                    // going from 100 to 130 logs an "emerald" event with value 30.
                    if (beforeE != UserData.Instance.Emerald)
                    {
                        FiveRocks.TrackEvent("emerald", "invite", inviteId, string.Empty, UserData.Instance.Emerald - beforeE);
                    }

                    if (beforeG != UserData.Instance.Gold)
                    {
                        FiveRocks.TrackEvent("gold", "invite", inviteId, string.Empty, UserData.Instance.Gold - beforeG);
                    }

                    if (beforeS != UserData.Instance.Scale)
                    {
                        FiveRocks.TrackEvent("scale", "invite", inviteId, string.Empty, UserData.Instance.Scale - beforeS);
                    }

                    // The input dialog is closed before the result dialog opens, in both branches.
                    endDialog();
                    CommonDialog.Instance.Open(StringManager.T("System:INVITE"),
                                               message,
                                               null,
                                               "DEFAULT_CLOSE");

                    // Marks the invite as used today locally, after the reward has been applied.
                    UserData.Instance.InviteInfo.UsedInToday = true;
                    break;

                default:
                    // The error text key comes from the server's result code in upper case, e.g. a
                    // result of "expired" looks up "System:INVITE_EXPIRED".
                    var errorDescription = "System:INVITE_" + ((string)res["result"]).ToUpper();

                    // In this failure event the result code takes the place the invite id has in
                    // the success event, the id moves to the next field, and the value is 0.
                    FiveRocks.TrackEvent("others", "register_invite_id", (string)res["result"], inviteId, 0);

                    endDialog();
                    CommonDialog.Instance.Open(StringManager.T("System:ERROR"),
                                               StringManager.T(errorDescription),
                                               null,
                                               "DEFAULT_CLOSE");

                    break;
            }
        }, null);
    }

    /// <summary>
    /// キャンセルボタンが押された時の挙動を記載
    /// </summary>
    public void OnCancel()
    {
        endDialog();
    }

    /// <summary>
    /// 閉じるボタンが押された時の挙動を記載
    /// </summary>
    public void OnClose()
    {
        endDialog();
    }

}
