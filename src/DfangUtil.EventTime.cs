using System;
using System.Collections.Generic;
using RenriRia.CS;

/// <summary>
/// 期間・イベントの表示(UserDataのサーバー時刻を使う)
/// </summary>
public static partial class DfangUtil
{
    /// <summary>disabledAtまでの残り時間("日と時間"か"時間と分"か"分")。終わっていたら空</summary>
    public static string RestTimeString(DateTime disabledAt)
    {
        var rest = disabledAt - Singleton<UserData>.Instance.ServerNow;
        // At or past disabledAt the result is an empty string.
        if (rest <= TimeSpan.Zero) return string.Empty;
        // These are components, not totals. 1 day 3 h 20 min gives 1 and 3, and the minutes are
        // dropped.
        if (rest.Days > 0) return StringManager.T("System:REST_DAY_HOUR", rest.Days, rest.Hours);
        if (rest.Hours > 0) return StringManager.T("System:REST_HOUR_MINUTE", rest.Hours, rest.Minutes);
        // Under a minute still shows 1: 30 seconds gives 1.
        return StringManager.T("System:REST_MINUTE", Math.Max(1, rest.Minutes));
    }

    /// <summary>disabledAtまでの残り時間を一番大きい単位だけで。終わっていたら空</summary>
    public static string RestTimeShort(DateTime disabledAt)
    {
        var rest = disabledAt - Singleton<UserData>.Instance.ServerNow;
        if (rest <= TimeSpan.Zero) return string.Empty;
        if (rest.Days > 0) return StringManager.T("System:REST_DAY", rest.Days);
        if (rest.Hours > 0) return StringManager.T("System:REST_HOUR", rest.Hours);
        return StringManager.T("System:REST_MINUTE", Math.Max(1, rest.Minutes));
    }

    /// <summary>イベントダンジョンの倍率(10分の1単位、10で等倍)のうち等倍でないものを一行ずつ</summary>
    public static string BonusMessage(UserData.EventDungeon evt)
    {
        var lines = new List<string>();
        Action<string, int> add = (key, rate) =>
        {
            // The rate is in tenths: 15 gives "1.5" and 20 gives "2". 10 and 0 give no line, and
            // no bonuses give an empty string.
            if (rate != 10 && rate != 0) lines.Add(StringManager.T(key, (rate / 10f).ToString("0.#")));
        };
        add("System:EVENT_BONUS_STAMINA", evt.StaminaRate);
        add("System:EVENT_BONUS_BURST", evt.BurstRate);
        add("System:EVENT_BONUS_EXP", evt.ExpRate);
        add("System:EVENT_BONUS_DROP", evt.DropRate);
        add("System:EVENT_BONUS_GOLD", evt.GoldRate);
        add("System:EVENT_BONUS_ITEM", evt.ItemRate);
        add("System:EVENT_BONUS_STACK_ITEM", evt.ExStackItemRate);
        add("System:EVENT_BONUS_ARMAMENT", evt.ArmRate);
        add("System:EVENT_BONUS_OPEN_SLOT", evt.OpenSlotRate);
        return string.Join("\n", lines.ToArray());
    }
}
