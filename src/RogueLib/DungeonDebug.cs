/*
 * Dungeon debug commands that write their reports through the Debugger log methods.
 * DropFangInformation walks the enemy classes from EnemyManager and reports how each one's fang
 * drop is set up, with warnings where a setting is missing. StatusAilment builds a Status object:
 * its Initialize collects the player and the affected enemies, and its Show logs each active
 * effect with its counter. StatusAilment is virtual and Status is protected, so a derived debugger
 * can gather characters from somewhere else.
 */
using System.Collections.Generic;
using System.Linq;
using RogueLib.ELEMENT;
using Master;

namespace RogueLib
{
    /// <summary>
    /// ダンジョンのデバッグコード置き場
    /// </summary>
    public class DungeonDebug : Debugger
    {
        /// <summary>
        /// ドロップ設定が存在しないファングがあるかチェックする
        /// </summary>
        /// <param name="filter"></param>
        public void DropFangInformation(System.Predicate<EnemyClass> filter = null)
        {
            // When filter is given, only enemy classes it returns true for are reported; a null
            // filter reports every class.
            foreach (EnemyClass enemyClass in EnemyManager.Instance.enemyClasses)
            {
                // Classes with excelId 0 are skipped before the filter runs.
                if (0 == enemyClass.excelId) continue;
                if (filter != null && !filter(enemyClass)) continue;

                string mes = string.Format("ID:{0} {1}", enemyClass.excelId, enemyClass.Name);
                // The ROCK warning does not end the checks, so the same class still gets a drop
                // report below.
                if (enemyClass.IsDriverParam("ROCK"))
                {
                    LogWarning(string.Format("{0}\nはdriverParamにROCKが設定されているのでファングドロップしない", mes));
                }

                // With haveFangNo 0, CardId decides which warning is logged: zero means no card ID
                // is set, and any other value is printed so it can be checked.
                if (0 == enemyClass.haveFangNo)
                {
                    if (0 == enemyClass.ExcelData.CardId)
                    {
                        LogWarning(string.Format("{0}\nCardIDが設定されていない", mes));
                    }
                    else
                    {
                        LogWarning(string.Format("{0}\nドロップ設定されていないか、抽選に漏れている(cardIDは{1})", mes, enemyClass.ExcelData.CardId));
                    }
                }
                else
                {
                    // The instance made here is overwritten by TryGetValue in both outcomes; only
                    // a found entry's Name is ever logged.
                    FangTemplate masterFang = new FangTemplate();
                    if (FangTemplate.Dict.TryGetValue(enemyClass.haveFangNo, out masterFang))
                    {
                        Debugger.Log(string.Format("{0}\nドロップファングは{1}:{2}", mes, enemyClass.haveFangNo, masterFang.Name));
                    }
                    else
                    {
                        // A fang number with no entry in FangTemplate.Dict is logged as a warning
                        // instead of being thrown.
                        LogWarning(string.Format("{0}\n設定されているCardId:{1}は存在しないFangID", mes, enemyClass.haveFangNo));
                    }
                }
            }
        }

        /// <summary>
        /// ステイタス異常の情報表示する
        /// </summary>
        public virtual void StatusAilment()
        {
            // Initialize must run before Show, or Show finds an empty list and logs that nobody is
            // affected.
            Status status = new Status();
            status.Initialize();
            status.Show();
        }

        /// <summary>
        /// ステイタス異常デバッグ表示実装
        /// </summary>
        protected class Status
        {
            /// <summary>
            /// Characters to report, in the order they were added: the player first, then enemies.
            /// Derived classes append to it.
            /// </summary>
            protected List<CharacterData> Characters = new List<CharacterData>();

            public Status()
            {
            }

            /// <summary>
            /// 初期化
            /// </summary>
            public void Initialize()
            {
                PlayerClass player = PlayerManager.Instance.playerClass;
                // The player is added on IsStatusAilment alone, while enemies below also qualify
                // through IsSilence2 or IsBind2.
                if (player.IsStatusAilment())
                {
                    Characters.Add(player);
                }

                IEnumerable<EnemyClass> enemies = EnemyManager.Instance.FindAll((EnemyClass e) => { return e.IsStatusAilment() || e.IsSilence2 || e.IsBind2; });
                // Each enemy is cast to CharacterData so it can share the list with the player.
                IEnumerable<CharacterData> es = enemies.Select((EnemyClass e) => { return (CharacterData)e; });
                Characters.AddRange(es);
            }

            /// <summary>
            /// 状態異常のキャラクターを表示する
            /// </summary>
            public void Show()
            {
                // With an empty list only this message is logged, and the loop below does nothing.
                if (Characters.Count == 0)
                {
                    Debugger.Log("誰も状態異常にかかっていません\n");
                }

                // Every active effect of a character gets one line with its name and counter, in
                // this fixed order, and a blank line closes the character.
                foreach (CharacterData c in Characters)
                {
                    Debugger.Log(c.Name);

                    if (c.IsBind)
                    {
                        // Localized effect names come from Element.GetStatusName, fed with the
                        // TYPE value's DefineName.
                        Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.BIND.DefineName()), c.bindRateCount));
                    }
                    if (c.IsBind2)
                    {
                        // BIND2 and SILENCE2 are printed with literal labels instead of a
                        // localized name.
                        Debugger.Log(string.Format("{0}:{1}ターン", "<BIND2>", c.bind2RateCount));
                    }
                    if (c.IsBlind)
                    {
                        Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.BLIND.DefineName()), c.blindRateCount));
                    }
                    if (c.IsConfuse)
                    {
                        Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.CONFUSE.DefineName()), c.confuseRateCount));
                    }
                    if (c.IsDeepSleep)
                    {
                        Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.DEEPSLEEP.DefineName()), c.deepSleepRateCount));
                    }
                    if (c.IsHallucinatory)
                    {
                        Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.HALLUCINATORY.DefineName()), c.hallucinatoryRateCount));
                    }
                    if (c.IsHaste)
                    {
                        Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.HASTE.DefineName()), c.hasteRateCount));
                    }
                    if (c.IsInvincible)
                    {
                        Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.INVINCIBLE.DefineName()), c.invincibleRateCount));
                    }
                    if (c.IsInvisible)
                    {
                        Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.INVISIBLE.DefineName()), c.invisibleRateCount));
                    }
                    if (c.IsKeepBrave)
                    {
                        Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.KEEPBRAVE.DefineName()), c.keepBraveRateCount));
                    }
                    if (c.IsPoison)
                    {
                        Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.POISON.DefineName()), c.poisonRateCount));
                    }
                    if (c.IsPowerUp)
                    {
                        Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.POWERUP.DefineName()), c.powerUpRateCount));
                    }
                    if (c.IsProtect)
                    {
                        Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.PROTECT.DefineName()), c.protectRateCount));
                    }
                    if (c.IsSeal)
                    {
                        Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.SEAL.DefineName()), c.sealRateCount));
                    }
                    if (c.IsSilence)
                    {
                        Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.SILENCE.DefineName()), c.silenceRateCount));
                    }
                    if (c.IsSilence2)
                    {
                        Debugger.Log(string.Format("{0}:{1}ターン", "<SILENCE2>", c.silence2RateCount));
                    }
                    if (c.IsSleep)
                    {
                        // Sleep shows the localized name only when the character's element is SLEEP.
                        // Any other sleep state is labelled as a nap, using the same counter.
                        if (ELEMENT.TYPE.SLEEP == c.GetElement())
                        {
                            Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.SLEEP.DefineName()), c.sleepRateCount));
                        }
                        else
                        {
                            Debugger.Log(string.Format("{0}:{1}ターン", "<仮眠>", c.sleepRateCount));
                        }
                    }
                    if (c.IsSleepParalysis)
                    {
                        Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.SLEEP_PARALYSIS.DefineName()), c.sleepParalysisRateCount));
                    }
                    if (c.IsSlow)
                    {
                        Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.SLOW.DefineName()), c.slowRateCount));
                    }
                    if (c.IsWeakened)
                    {
                        // The weakened state is labelled with the ACID status name.
                        Debugger.Log(string.Format("{0}:{1}ターン", Element.GetStatusName(TYPE.ACID.DefineName()), c.weakenedRateCount));
                    }

                    Debugger.Log(string.Empty);
                }
            }
        }
    }
}
