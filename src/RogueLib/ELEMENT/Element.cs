using System.Collections.Generic;

namespace RogueLib.ELEMENT
{
    /// <summary>
    /// 属性・状態の名前とTYPEの変換
    /// </summary>
    public static class Element
    {
        /// <summary>状態の表示名(TYPEの各値の注釈の名前)</summary>
        static readonly Dictionary<TYPE, string> statusNames = new Dictionary<TYPE, string> {
            { TYPE.FIRE, "火" },
            { TYPE.WATER, "水" },
            { TYPE.TREE, "木" },
            { TYPE.LIGHT, "光" },
            { TYPE.DARK, "闇" },
            { TYPE.BLESS, "祝福ダメージ" },
            { TYPE.DRAGONBLESS, "竜祝福＆回復" },
            { TYPE.DEFENSEDRAIN, "防御力吸収" },
            { TYPE.LEVELDRAIN, "レベル吸収" },
            { TYPE.HPDRAIN, "HP吸収" },
            { TYPE.MAXHPDRAIN, "HP吸収" },
            { TYPE.EXPLOSION, "爆発" },
            { TYPE.SUICIDEBOMB, "自爆" },
            { TYPE.SWAP, "入れ替わり" },
            { TYPE.RETURN, "指輪 脱出の杖" },
            { TYPE.TELEPORT, "ランダムワープ" },
            { TYPE.SPLIT, "分裂" },
            { TYPE.TRANSFORM, "変身" },
            { TYPE.CHANGEDRAGON, "幻影变身" },
            { TYPE.REBIRTH, "復活" },
            { TYPE.SLEEP, "睡眠" },
            { TYPE.DEEPSLEEP, "麻痺睡眠" },
            { TYPE.BIND, "金縛り" },
            { TYPE.STUN, "暗闇以外の行動不能" },
            { TYPE.POISON, "毒" },
            { TYPE.PARALYSIS, "麻痺" },
            { TYPE.BLIND, "暗闇" },
            { TYPE.HALLUCINATORY, "幻惑" },
            { TYPE.CONFUSE, "混乱" },
            { TYPE.PETRIFICATION, "石化" },
            { TYPE.WEAKENDED, "衰弱" },
            { TYPE.BERSERK, "狂化" },
            { TYPE.PROTECT, "守護" },
            { TYPE.SILENCE, "沈黙" },
            { TYPE.SHELL, "睡眠" },
            { TYPE.SNEAK, "潜伏" },
            { TYPE.INVISIBLE, "透明" },
            { TYPE.REGEN, "活性化" },
            { TYPE.HASTE, "加速" },
            { TYPE.SLOW, "減速" },
            { TYPE.DISCURSE, "不気味" },
            { TYPE.NIGHTEYE, "暗視" },
            { TYPE.DEATH, "死" },
            { TYPE.RUST, "錆び" },
            { TYPE.STEALGOLD, "金盗み" },
            { TYPE.STEALITEM, "装備破壊" },
            { TYPE.GOLDUP, "賄賂" },
            { TYPE.POWERUP, "パワーアップ" },
            { TYPE.BLOWBACK, "吹き飛ばし" },
            { TYPE.MULTISLASH, "乱れ斬り" },
            { TYPE.SLEEP_PARALYSIS, "睡眠麻痺" },
            { TYPE.INVINCIBLE, "無敵" },
            { TYPE.ANTIDOTE, "解毒" },
            { TYPE.KEEPBRAVE, "勇気" },
            { TYPE.SEAL, "封印" },
            { TYPE.CURE_STATUS, "状態治療" },
            { TYPE.HEAL, "ヒール" },
            { TYPE.POWERDOWN, "パワーダウン" },
        };

        /// <summary>
        /// 名前(大文字小文字は問わない)のTYPE。ファングの属性名GRASSはTREE、DARKNESSはDARK。
        /// 空や知らない名前はNONE。
        /// </summary>
        public static TYPE GetType(string name)
        {
            // Null and empty both give NONE before Trim is reached. A whitespace-only name becomes
            // empty after Trim and fails the letter check below.
            if (string.IsNullOrEmpty(name))
            {
                return TYPE.NONE;
            }
            // ToUpperInvariant keeps matching independent of the current culture.
            string upper = name.Trim().ToUpperInvariant();
            // The fang element names differ from the TYPE names, so GRASS and DARKNESS are mapped
            // first. "TREE" and "DARK" still parse directly below.
            if (upper == FANG_PROPERTY.Kind.GRASS.ToString())
            {
                return TYPE.TREE;
            }
            if (upper == FANG_PROPERTY.Kind.DARKNESS.ToString())
            {
                return TYPE.DARK;
            }
            TYPE type;
            // Requiring a leading letter rejects numeric strings such as "3", which Enum.TryParse
            // would otherwise accept as a raw value.
            if (upper.Length > 0 && char.IsLetter(upper[0]) && System.Enum.TryParse(upper, false, out type))
            {
                return type;
            }
            return TYPE.NONE;
        }

        /// <summary>状態名(TYPEの名前)の表示名。知らない名前は空文字</summary>
        public static string GetStatusName(string name)
        {
            TYPE type = GetType(name);
            string statusName;
            // A TYPE that parses but has no entry in statusNames also returns an empty string.
            if (type != TYPE.NONE && statusNames.TryGetValue(type, out statusName))
            {
                return statusName;
            }
            return string.Empty;
        }
    }
}
