/*
 * Drains HP from a target that is neither drain-protected nor of the STONES race. A target with
 * the NotDrain driver param only shows a protected message. Otherwise, the public fields of this
 * special are copied into a new Attack, which hits the target. They are then copied into a new
 * Heal, which restores the attacker by the damage the Attack dealt. The Heal has no source and is
 * flagged as a drain.
 */
namespace RogueLib.Specials
{
	using System.Reflection;
	
    /// <summary>
    /// 攻撃してHPを吸収する
    /// Attackクラスで攻撃し、
    /// 与えたダメージ量をHealクラスで自分に回復する。
    /// </summary>
    [SpecialID("hpdrain")]
	class HpDrain : Special
	{
        public override void EffectToCharacter(CharacterData target)
        {
            if (!target.IsProtected("HPDRAIN", true) && !target.IsRaceType("STONES"))
            {
                //ドレイン無効化属性
                if (target.IsDriverParam ("NotDrain")) {
                    SpecialUtil.ShowEffect (target.position, null, "protected", -1, StringManager.Format ("P141", new object[] {
                        target.Name
                    }));
                    return;
                }

                //攻撃クラスオブジェクトを作って、預かってきたスペシャル情報（this）を渡す
                Attack attack = new Attack ();
                // Attack receives this special's public field values, so it hits with the same
                // settings.
                attack = copyFieldsToInheritedClass<Attack, HpDrain> (attack, this);
                attack.EffectToCharacter(target);

                //回復クラスオブジェクトを作る
                Heal heal = new Heal ();
                heal = copyFieldsToInheritedClass<Heal, HpDrain> (heal, this);
                //HPドレインするダメージ量は、今与えた攻撃ダメージ
                heal.amount = attack.DamageNum;
                // This runs after the copy, so it overrides the copied source on the Heal.
                heal.fromCharacter = null;

                heal.drain = true;
                heal.EffectToCharacter(this.fromCharacter);
            }
        }

        /// <summary>
        /// コピー元の公開フィールドをコピー先へコピーする
        /// </summary>
        /// <param name="child">コピー先オブジェクト</param>
        /// <param name="parent">コピー元オブジェクト</param>
        /// <returns>コピー先オブジェクト</returns>
        public T copyFieldsToInheritedClass <T, K>(T child, K parent) {
            //reflection
            System.Type child_type = typeof (T);
            // Fields are read from the compile-time type K, so only the public instance fields
            // declared or inherited by K are copied.
            System.Type parent_type = typeof (K);

            //公開フィールド取得
            FieldInfo[] fields = parent_type.GetFields(BindingFlags.Instance | BindingFlags.Public);
            foreach (FieldInfo field in fields){
                // GetField returns null for a name that T lacks, so each public field of K must
                // also exist on T.
                child_type.GetField(field.Name).SetValue(child, field.GetValue(parent));
            }

            return child;
        }
	}
}
