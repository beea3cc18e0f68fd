/*
 * Derives PvP behaviour flags for one Character. The skill-based flags read a Special built once
 * in the constructor from the master SkillAttackCommand JSON. The movement and driver-param flags
 * are read from the live enemy on every access. FORMATION.TYPE lists the placement modes with
 * display names.
 */
namespace RoguePVP {
	using RogueLib;
	using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public class Attribute
	{

		private Character character{ get; set; }

		private Special special{ get; set; } // 特技効果

		/// <summary>
		/// special stays null when SkillAttackCommand is null or empty, and every skill-based
		/// property then returns false. A non-empty value must be valid JSON or the deserialize
		/// call throws here.
		/// </summary>
		public Attribute(Character _character)
		{
			character = _character;
			string skillCommandStr = character.enemyClass.ExcelData.SkillAttackCommand;
			if (!string.IsNullOrEmpty(skillCommandStr))
			{
				JObject jsonObject = JsonConvert.DeserializeObject<JObject>(skillCommandStr);
				special = SpecialUtil.CreateSpecialFromSkillJson(jsonObject, null, SpecialScope.TargetType.ENEMY, null, AttackType.SKILL);
				special.Attribute = new Special.PvpAttribute(special);
			}
		}
		public string MoveType
		{
			get
			{
				// Built from the current agility, for example 3 gives "agl_3".
				return "agl_" + this.character.enemyClass.agility;
			}
		}
		public bool IsArcher
		{
			get
			{
				if (this.special==null)
				{
					return false;
				}
				return this.special.Attribute.IsArcher;
			}
		}
		public bool IsArcherWithPierce
		{
			get
			{
				if (this.special == null)
				{
					return false;
				}
				return this.special.Attribute.IsArcherWithPierce;
			}
		}
		public bool IsMagic
		{
			get
			{
				if (this.special == null)
				{
					return false;
				}
				return this.special.Attribute.IsMagic;
			}
		}
		public bool IsMagicCircle
		{
			get
			{
				if (this.special==null)
				{
					return false;
				}
				return this.special.IsMagicCircle;
			}
		}
		public bool IsFLY
		{
			get
			{
				return this.character.enemyClass.IsDriverParam("FLY");
			}
		}
		public bool IsObjeAttacker
		{
			get
			{
				// Only the exact substring "Obje_Attacker:100" counts here, while
				// Character.UpdateTarget treats the same param as a percentage chance.
				return this.character.enemyClass.DriverParamToString().Contains("Obje_Attacker:100");
			}
		}
		public bool IsHeavy
		{
			get
			{
				string driverParam = this.character.enemyClass.DriverParamToString();
				// True for BIND2:1 or NotMOVE, so every IsNotMove unit is also IsHeavy.
				return driverParam.Contains("BIND2:1") || driverParam.Contains("NotMOVE");
			}
		}
		public bool IsNotMove
		{
			get
			{
				string driverParam = this.character.enemyClass.DriverParamToString();
				return driverParam.Contains("NotMOVE");
			}
		}

        public string DSkillType
        {
            get 
            {
				// Charge values 3, 5 and 8 map to type1, type2 and type3. A missing PvP skill or
				// any other charge gives an empty string.
				if (null == this.character.fang.PvpSkill) return string.Empty;
                string strType = string.Empty;
                switch (this.character.fang.PvpSkill.Charge)
                {
                    case 3:
                        strType = "type1";
                        break;
                    case 5:
                        strType = "type2";
                        break;
                    case 8:
                        strType = "type3";
                        break;
                    default:
                        break;
                }
                return strType;
            }
        }
	}
	
    public class FORMATION {
		public enum TYPE {
            [Name( "未定義" )]						UNDEFINED	= 0,
			[Name( "ランダム" )]						RANDOM		= 1,
			[Name( "番号指定配置" )]					FIXNUMBER	= 2,
		}
	}
}
