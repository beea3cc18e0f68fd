/*
 * Drives the fang box expansion dialog around one shared static FangBox. OpenDialog loads the
 * "FangBoxExpansion" dialog asynchronously, then stops with a message if the limit is reached or
 * the emerald balance is zero. Otherwise it opens the dialog and sends the chosen button to
 * FangBox.Confirm. Start fills the dialog text with the current fang count and capacity, and
 * Format hides the bulk option near the limit.
 */
using System;
using FiveRocksUnity;
using UniRx;
using RenriRia.CS;
using UnityEngine;

public class FangBoxDispManager : MonoBehaviour
{
    public UISprite BackGround;
    public UILabel DialogTitle;
    public UILabel DialogText;
    public UILabel Increase5;
    public UIButton Increase5Command;
    public UILabel Increase50;
    public UIButton Increase50Command;
    public UIButton CloseButoon;
    public UILabel Close;

    public static FangBox FangBox = new FangBox();

    public static void OpenDialog()
    {
        SoundManager.PlaySE("button_on");

        // The checks run only once the dialog component has been created and delivered through the
        // subscription.
        ResourceCache.CreateAsComponent<GenericDialog>("FangBoxExpansion").Subscribe(delegate(GenericDialog dialog)
        {
            var user = Singleton<UserData>.Instance;

            if (FangBox.IsBoxLimitReached) {
                CommonDialog.Instance.Open(StringManager.T("System:FANG_BOX_MAX_TITLE"), StringManager.T("System:FANG_BOX_MAX"), null, "DEFAULT_CLOSE");
                return;
            }

            // Only an exactly zero balance opens the shop; any positive balance goes on, and
            // Confirm checks later whether it is enough.
            if (user.Emerald == 0) {
                MonoSingleton<HomeManager>.Instance.OpenUrl("/shop");
                CommonDialog.Instance.Open(StringManager.T("System:NOT_ENOUGH_EMERALD_TITLE"), StringManager.T("System:NOT_ENOUGH_EMERALD_IN_SHOP"), null, "DEFAULT_CLOSE");
                return;
            }
            dialog.Open().Subscribe(delegate(int n)
            {
                switch (n) {
                case 0:
                    PlacementManager.Show("FangBoxCanceled", null);
                    break;
                case 1:
                    // The small option: ExpandPitch slots (5) for 1 emerald.
                    FangBox.Confirm(FangBox.ExpandPitch, 1);
                    break;
                case 2:
                    // The bulk option: 50 slots for 10 emeralds, which matches
                    // NeedEmeraldExpandMany.
                    FangBox.Confirm(FangBox.ExpandMany, 10);
                    break;
                }
            });
        });
    }

    private void Start()
    {
        this.DialogTitle.text = StringManager.T("System:FANG_BOX_EXPAND_TITLE");
        this.DialogText.text = StringManager.T("System:FANG_BOX_EXPAND") + "\n";

        var user = Singleton<UserData>.Instance;
        // For example, 120 fangs in a 100-slot box gets the over-capacity wording.
        if (FangBox.IsFangBoxOver) {
            this.DialogText.text += StringManager.T("System:FANG_BOX_INFO_OVER", user.Fangs.Count, user.MonsterBoxMax);
        } else {
            this.DialogText.text += StringManager.T("System:FANG_BOX_INFO", user.Fangs.Count, user.MonsterBoxMax);
        }
        // The static field is set when declared, so this fallback matters only if something has
        // set it to null.
        var fang_box = FangBox ?? new FangBox();
        this.Increase5.text = StringManager.T("System:FANG_BOX_EXPAND_MENU", 1, fang_box.ExpandPitch);
        this.Increase50.text = StringManager.T("System:FANG_BOX_EXPAND_MENU", fang_box.NeedEmeraldExpandMany, fang_box.ExpandMany);

        this.Format();
        this.Close.text = StringManager.T("System:CLOSE");
    }

    private void Format()
    {
        // Example: capacity 996 + 5 = 1001 >= 1000, so the text moves down 40, the small option
        // moves down and the bulk option is hidden.
        if (FangBox.Count + FangBox.ExpandPitch >= FangBox.Limit) {
            var pos = this.DialogText.transform.localPosition;
            this.DialogText.transform.localPosition = new Vector3(pos.x, pos.y - 40f, pos.z);
            pos = this.Increase5.transform.localPosition;
            this.Increase5Command.transform.localPosition = new Vector3(pos.x, pos.y - 100f, pos.z);
            this.Increase50Command.gameObject.SetActive(false);
        }
    }
}
