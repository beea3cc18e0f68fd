/*
 * PvP debug commands built on DungeonDebug. Attribute rebuilds the attack attributes of each
 * character in party 1 and compares them with the attributes listed on its fang's master data,
 * logging matches and warning where they differ. StatusAilment is overridden so that PvpStatus
 * lists the affected enemies from PVPEnemyManager.
 */
using System.Collections.Generic;
using System.Linq;
using RogueLib.ELEMENT;
using Master;
using RoguePVP;

namespace RogueLib
{
    public class PvpDebug : DungeonDebug
    {
        /// <summary>
        /// 味方の攻撃属性を確認する
        /// </summary>
        public void Attribute()
        {
#pragma warning disable CS0219
            PvpAttribute attribute = new PvpAttribute();
            attribute.Show();
#pragma warning restore CS0219
        }

        /// <summary>
        /// ステイタス異常の情報表示する
        /// </summary>
        public override void StatusAilment()
        {
#pragma warning disable CS0219
            // Initialize is not called, so only the enemies that the PvpStatus constructor gathers
            // are shown.
            PvpStatus status = new PvpStatus();
            status.Show();
#pragma warning restore CS0219
        }

        /// <summary>
        /// 味方の攻撃属性情報表示実装
        /// </summary>
        protected class PvpAttribute
        {
            public PvpAttribute()
            {

            }

            public void Show()
            {
                foreach (Character c in PVPEngine.characters.FindInParty(1))
                {
                    Character character = c;
                    // A freshly built RoguePVP.Attribute is assigned to the character before the
                    // checks, replacing whatever Attribute it held.
                    character.Attribute = new RoguePVP.Attribute(character);
                    Debugger.Log("キャラクター名:" + character.enemyClass.Name);

                    // 移動タイプを表示する
                    Master.PvpAttribute moveType = character.fang.PvpAttributes.FirstOrDefault((Master.PvpAttribute v) => v.Id.Contains("agl_"));
                    if (null == moveType)
                    {
                        Debugger.LogWarning(string.Format("masterに移動タイプが設定されていません！"));
                    }
                    else if (moveType.Id == character.Attribute.MoveType)
                    {
                        Debugger.Log(string.Format("{0}タイプです", moveType.Name));
                    }
                    else
                    {
                        // The mismatch warning prints the enemy's agility and the computed
                        // MoveType.
                        Debugger.LogWarning(string.Format("移動タイプの設定が一貫していません！\nenemyのagilityは{0}、masterには{1}が設定されています！ ",
                            character.enemyClass.agility, character.Attribute.MoveType));
                    }

                    // 指定の攻撃属性を表示する
                    System.Action<bool, string> show = (bool condition, string key) =>
                    {
                        // show handles four cases: computed and listed in master logs the master
                        // name; computed but not listed warns; listed but not computed warns;
                        // neither logs nothing.
                        if (condition)
                        {
                            if (character.fang.PvpAttributes.ToList().Exists((Master.PvpAttribute v) => v.Id.Equals(key)))
                            {
                                Debugger.Log(string.Format("{0}タイプです", Master.PvpAttribute.Dict[key].Name));
                            }
                            else
                            {
                                Debugger.LogWarning(string.Format("{0}タイプの設定が一貫していません！\nenemyは{0}なのに、masterに{0}が設定されていません！", key));
                            }
                        }
                        else
                        {
                            if (character.fang.PvpAttributes.ToList().Exists((Master.PvpAttribute v) => v.Id.Equals(key)))
                            {
                                Debugger.LogWarning(string.Format("{0}タイプの設定が一貫していません！\nmasterに{0}が設定さているのに、enemyは{0}ではありません！", key));
                            }
                        }
                    };
                    show(character.Attribute.IsArcher, "archer");
                    show(character.Attribute.IsArcherWithPierce, "p_archer");
                    show(character.Attribute.IsMagic, "magic");
                    show(character.Attribute.IsMagicCircle, "magic_square");
                    show(character.Attribute.IsFLY, "fly");
                    show(character.Attribute.IsObjeAttacker, "obje");
                    show(character.Attribute.IsHeavy, "heavy");
                    // heavy must also appear among the enemy's race types.
                    if (character.Attribute.IsHeavy && !character.enemyClass.IsRaceType("heavy"))
                    {
                        Debugger.LogWarning(string.Format("enemyのraceTypeに{0}が設定されていません！", "heavy"));
                    }
                    show(character.Attribute.IsNotMove, "notmove");
                    string dskilltype = character.Attribute.DSkillType;
                    // With an empty DSkillType the condition is false, so only the
                    // listed-in-master check runs, against an empty key.
                    show(!string.IsNullOrEmpty(dskilltype), dskilltype);
                    if (!string.IsNullOrEmpty(dskilltype) && !character.enemyClass.IsRaceType(dskilltype))
                    {
                        Debugger.LogWarning(string.Format("enemyのraceTypeに{0}が設定されていません！", dskilltype));
                    }
                    Debugger.Log(string.Empty);
                }
            }
        }

        /// <summary>
        /// ステイタス異常デバッグ表示実装
        /// </summary>
        protected class PvpStatus : Status
        {
            public PvpStatus() : base()
            {
                // This runs after the base constructor has made the empty list, and it fills the
                // list with PVP enemies found through FindAllEnemy.
                List<EnemyClass> enemies = PVPEnemyManager.Instance.FindAllEnemy((EnemyClass e) => { return e.IsStatusAilment() || e.IsSilence2 || e.IsBind2; });
                IEnumerable<CharacterData> es = enemies.Select((EnemyClass e) => { return (CharacterData)e; });
                Characters.AddRange(es);
            }
        }
    }
}
