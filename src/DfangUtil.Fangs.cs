using System.Collections.Generic;

/// <summary>
/// ファングの表示と合計値
/// </summary>
public static partial class DfangUtil
{
    /// <summary>パーティの合計値</summary>
    public class FangTotalParam
    {
        public int Hp;
        public int Attack;
        public int Defense;
        public int Brave;
        public int Cost;
    }

    /// <summary>パーティ(空き枠はnull)の HP・攻撃・防御・ブレイブ・コストの合計</summary>
    public static FangTotalParam CalcFangTotalParam(IList<MonsterFang> fangs)
    {
        var total = new FangTotalParam();
        foreach (var fang in fangs)
        {
            // Null slots are skipped, so an empty party gives all zeros.
            if (fang == null) continue;
            total.Hp += fang.Hp;
            total.Attack += fang.Attack;
            total.Defense += fang.Defense;
            // Brave is summed from BraveGuage.
            total.Brave += fang.BraveGuage;
            total.Cost += fang.Cost;
        }
        return total;
    }

    /// <summary>ファングの属性とレア度の背景スプライト名</summary>
    public static string GetFangBackSpriteName(MonsterFang fang)
    {
        // The sprite depends on both Property and Rarity.
        return MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName(fang.Property, fang.Rarity);
    }

    /// <summary>属性の台座スプライト名。知らない属性は空</summary>
    public static string GetFangSpriteNameByProperty(string property)
    {
        // The match is exact and case-sensitive, so "fire" gives an empty string.
        switch (property)
        {
            case "NONE":
                return "fang_base_none";
            case "FIRE":
                return "fang_base_red";
            case "WATER":
                return "fang_base_blue";
            case "TREE":
                return "fang_base_green";
            case "LIGHT":
                return "fang_base_light";
            case "DARK":
                return "fang_base_dark";
            default:
                return string.Empty;
        }
    }
}
