/*
 * Handles expansion of the fang storage box. Limit comes from configuration (default 1000),
 * ExpandPitch is 5 slots per unit and the bulk size is 50. Confirm checks the limit and the
 * emerald balance, then asks yes or no; yes calls Expand. Expand sends the unit count to the
 * server, applies the returned capacity and emerald balance, records the bonus, and offers to
 * repeat through Confirm. The bonus field links Expand to IsBoxLimitReached.
 */
using FiveRocksUnity;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using Request = RenriRia.CS.Request;

public class FangBox
{
    public readonly int ExpandManyDefault;
    public readonly int Limit;
    public readonly int ExpandPitch;
    private int bonus;

    public FangBox()
    {
        this.Limit = Configure.GetInt("MonsterBoxMax", 1000);
        this.ExpandManyDefault = 50;
        this.ExpandPitch = 5;
    }

    public int ExpandMany
    {
        get { return ExpandManyDefault; }
    }

    public int NeedEmeraldExpandMany
    {
        // 50 slots / 5 per unit = 10 emeralds.
        get { return this.ExpandMany / this.ExpandPitch; }
    }

    public bool IsFangBoxOver
    {
        // True only when fangs exceed capacity, for example 101 fangs in a 100-slot box.
        get { return Singleton<UserData>.Instance.Fangs.Count > Singleton<UserData>.Instance.MonsterBoxMax; }
    }

    public bool IsBoxLimitReached
    {
        // Bonus slots are left out of the limit check. Example: capacity 1010 with bonus 10 gives
        // 1000 >= 1000, so the limit is reached. bonus stays 0 until the first Expand response.
        get { return Singleton<UserData>.Instance.MonsterBoxMax - this.bonus >= this.Limit; }
    }

    public int Count
    {
        get { return Singleton<UserData>.Instance.MonsterBoxMax; }
    }

    public void Confirm(int expandNum, int emerald)
    {
        SoundManager.PlaySE("button_on");
        if (this.IsBoxLimitReached) {
            CommonDialog.Instance.Open(StringManager.T("System:FANG_BOX_MAX_TITLE"), StringManager.T("System:FANG_BOX_MAX", new object[0]), null, "DEFAULT_CLOSE");
            return;
        }
        var user = Singleton<UserData>.Instance;
        // Slots become units by integer division: 50 gives 10, and 5 gives 1. This unit count is
        // what gets checked and shown.
        var expandManySpec = expandNum / this.ExpandPitch;
        if (!user.HasEmerald(expandManySpec)) {
            // The shortage amount shown is the emerald argument minus the current balance.
            CommonDialog.Instance.Open(StringManager.T("System:SHORTTAGE_EMERALD_TITLE"), StringManager.T("System:SHORTTAGE_EMERALD", new object[]{emerald - user.Emerald}), null, "DEFAULT_CLOSE");
            return;
        }
        CommonDialog.Instance.Open2(StringManager.T("System:FANG_BOX_EXPAND_CONFIRM_TITLE"), StringManager.T("System:FANG_BOX_EXPAND_CONFIRM", new object[]{expandManySpec, expandNum}), delegate (int n2)
        {
            // Only choice 0, the first listed button, goes ahead with the expansion.
            if (n2 == 0) {
                this.Expand(expandNum, emerald);
            }
        }, "DEFAULT_YES", "DEFAULT_NO", null);
    }

    private void Expand(int expandNum, int emerald)
    {
        var user = Singleton<UserData>.Instance;
        var old_max = user.MonsterBoxMax;
        JObject jObject = new JObject();
        // The server receives units, not slots: an expandNum of 5 sends 1.
        jObject["count"] = expandNum / this.ExpandPitch;
        MonoAutoSingleton<WebApiManager>.Instance.Request("/user/extent_fang_box", jObject, delegate (JToken res)
        {
            var before = (int)res["fang_box"];
            var after = (int)res["fang_box_with_bonus"];
            // The bonus is the gap between the two capacities, for example 110 - 100 = 10.
            bonus = after - before;
            // The old capacity shown in the result message has the new bonus taken off.
            old_max -= bonus;
            user.MonsterBoxMax = after;
            user.UpdateEmerald(res);
            FiveRocks.TrackEvent("emerald", "extent_fang_box", string.Empty, string.Empty, -1);
            FiveRocks.TrackEvent("fangbox", "extent_fang_box", user.MonsterBoxMax.ToString(), string.Empty, 1);
            SoundManager.PlaySE("playerLevelup");
            CommonDialog.Instance.Open2(StringManager.T("System:FANG_BOX_EXPANDED_TITLE"), StringManager.T("System:FANG_BOX_EXPANDED_WITH_AGAIN", (object)old_max, before), delegate (int n2)
            {
                if (n2 == 0) {
                    // Going again re-enters Confirm with the same amounts, so the limit and
                    // emerald checks run again.
                    this.Confirm(expandNum, emerald);
                }
            }, "DEFAULT_YES", "DEFAULT_NO", null);
            MonoSingleton<HomeManager>.instance.UpdateUserAllForce(null);
        }, null);
    }
}
