/*
 * Carries one damage event: a base value, a multiplier, an element and flags for how the damage
 * was produced. Num turns these into the final integer damage by rounding BaseNum times Amplifier,
 * capped by the "SoloDuel.MaxDamage" setting when that is positive. ToString reports the inputs
 * together with Num.
 */
using System;
using UnityEngine;

namespace RogueLib
{
    public struct DamageInfo
    {
        public float BaseNum;
        public float Amplifier;
        public ELEMENT.TYPE Element;
        public bool IsAmplifiedByElement;
        public bool IsAmplifiedByAttribute;
        public bool InstantDeathFlag;
        public string exParam;
        public bool IsOverKill;
        public bool IsDirect;
        public bool IsNoMotion;
        public int OverKillCombo;
        public bool IsOnGurad;

        public DamageInfo(float BaseNum, float Amplifier=1, ELEMENT.TYPE Element=0 , bool InstantDeathFlag = true, bool IsAmplifiedByElement= false, bool IsAmplifiedByAttribute=false, string exParam="", bool IsOverKill=false, bool IsDirect=false,
                          int OverKillCombo = 0, bool IsOnGurad=false)
        {
            this.BaseNum = BaseNum;
            this.Amplifier = Amplifier;
            this.Element = Element;
            this.InstantDeathFlag = InstantDeathFlag;
            this.IsAmplifiedByElement = IsAmplifiedByElement;
            this.IsAmplifiedByAttribute = IsAmplifiedByAttribute;
            this.exParam = exParam;
            this.IsOverKill = IsOverKill;
            this.IsDirect= IsDirect;
            this.OverKillCombo = OverKillCombo;
            // IsNoMotion has no constructor parameter and always starts false.
            this.IsNoMotion = false;
            this.IsOnGurad = IsOnGurad;
        }

        public int Num
        {
            get
            {
                // The getter caps Amplifier at 100000 and stores the capped value back into this
                // instance, so reading Num can change the field.
                if (Amplifier > 100000)
                {
                    Amplifier = 100000;
                }
                int num = Mathf.RoundToInt(BaseNum * Amplifier);
                // A setting of 0 or an absent key (default 0) means no cap. Example: BaseNum 12.5
                // times Amplifier 2 gives 25, which a setting of 20 reduces to 20.
                int max = Configure.GetInt("SoloDuel.MaxDamage", 0);
                if (max > 0 && num > max)
                {
                    num = max;
                }
                return num;
            }
        }
        override public string ToString()
        {
            // Calls Num, so formatting applies the same Amplifier cap and maximum-damage limit.
            return String.Format("DamageInfo Element:{0} BaseNum:{1} Amplifier:{2} IsAmplifiedByAttribute:{3} -> Num:{4}",
                                 this.Element,
                                 this.BaseNum,
                                 this.Amplifier,
                                 this.IsAmplifiedByAttribute,
                                 this.Num
                                );
        }
    }
}
