/*
 * Adds up the stats of equipped fangs and armaments into totals, and into per-element percentage
 * points for fire, water, tree, light and dark. makeInfo does all of the adding. The Create
 * variants build fang and armament arrays from PlayerManager or from UserData and pass them to
 * makeInfo. The other static helpers read the equipped armament from PlayerManager for image ids,
 * the hit effect, element types and attack. Others turn matching elements and abilities into
 * multipliers. GetDamageFloorArmamentAbilityAmp calls Create on every call and turns the element
 * points into a damage factor.
 */
using UnityEngine;
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using RenriRia.CS;

namespace Master
{
	public class PlayerElementInfo
	{
		/// <summary>
		/// Plain sums over every non-null fang or armament that makeInfo is given; they start at
		/// zero on a new instance.
		/// </summary>
		public int fang_hp;
		public int fang_attack;
		public int fang_defense;
		public int fang_burst_count;
		public int arm_hp;
		public int arm_attack;
		public int arm_defense;
		/// <summary>
		/// The same attack and defense sums, but each fang's value is first scaled by
		/// GetFangArmamentBonusAmp and floored, so a small fraction is lost for each fang.
		/// </summary>
		public int fang_attack2;
		public int fang_defense2;

		/// <summary>
		/// Percentage points that are added or taken away by fangs and shields. They can go
		/// negative, and GetDamageFloorArmamentAbilityAmp adds them to 100.
		/// </summary>
		public float fire;
		public float water;
		public float tree;
		public float light;
		public float dark;

		/// <summary>
		/// Index order is 0 fire, 1 water, 2 tree, 3 light, 4 dark; any other index returns 0 and
		/// does not throw.
		/// </summary>
		public float this[int i] {
			get {
				switch (i) {
				case 0:
					return fire;
				case 1:
					return water;
				case 2:
					return tree;
				case 3:
					return light;
				case 4:
					return dark;
				default:
					return 0;
				}
			}
		}

		public override string ToString ()
		{
			return string.Format("[PlayerElementInfo fang hp:{0} atk:{1} def:{2} burst_count:{3} arm hp:{4} atk:{5} def:{6} property fire:{7} water:{8} tree:{9} light;{10} dark{11}]", fang_hp, fang_attack, fang_defense, fang_burst_count, arm_hp, arm_attack, arm_defense, fire, water ,tree, light, dark);
		}

		/// <summary>
		/// Both arrays must be non-null, because foreach over null throws; null slots and slots
		/// with no inner fang or armament are skipped.
		/// </summary>
		public static PlayerElementInfo makeInfo(RogueLib.PLAYER.FANG[] fangs, RogueLib.PLAYER.ARMAMENT[] armaments)
		{
			var info = new PlayerElementInfo ();

			foreach(var fang in fangs) {

				if (fang == null || fang.fang == null) {
					continue;
				}

				// A bursted fang adds BurstedHp in place of Hp and is the only thing that raises
				// fang_burst_count.
				if (fang.bursted) {
					info.fang_hp += fang.fang.BurstedHp;
					info.fang_burst_count++;
				} else {
					info.fang_hp += fang.fang.Hp;
				}
				info.fang_attack += fang.fang.Attack;
				info.fang_defense += fang.fang.Defense;

				// With attack 100 and a same-element weapon at the default 1.2, this adds
				// floor(120.0) = 120; with no match the multiplier is 1, so it adds 100.
				info.fang_attack2 += Mathf.FloorToInt(fang.fang.Attack * GetFangArmamentBonusAmp(ArmKind.Weapon, fang, armaments));
				info.fang_defense2 += Mathf.FloorToInt(fang.fang.Defense * GetFangArmamentBonusAmp(ArmKind.Shield, fang, armaments));

                // Each fang shifts the points in a cycle: fire lowers water and raises tree, water
                // lowers tree and raises fire, tree lowers fire and raises water. Light and dark
                // only raise each other. For example, one fire fang at the default 11 gives water
                // -11 and tree +11.
                float amp = Configure.GetFloat("Game.Equipment.Amplifier.Fang", 11);
                RogueLib.ELEMENT.TYPE type = RogueLib.ELEMENT.Element.GetType(fang.fang.Property);
				switch(type)
				{
					case RogueLib.ELEMENT.TYPE.FIRE:
						info.water -= amp;
						info.tree += amp;
                        break;
					case RogueLib.ELEMENT.TYPE.WATER:
						info.tree -= amp;
						info.fire += amp;
                        break;
					case RogueLib.ELEMENT.TYPE.TREE:
						info.fire -= amp;
						info.water += amp;
                        break;
					case RogueLib.ELEMENT.TYPE.LIGHT:
						info.dark += amp;
                        break;
					case RogueLib.ELEMENT.TYPE.DARK:
						info.light += amp;
                        break;
					default:
						break;
				}
			}

			// Every armament adds Hp. Only weapons add attack, and only shields add defense and
			// shift the element points, with the same cycle as fangs at a default of 5.
			foreach(var arm in armaments) {

				if (arm == null || arm.armament == null) {
					continue;
				}

				info.arm_hp += arm.armament.Hp;
				if (arm.armament.ArmKind == ArmKind.Weapon) {
					info.arm_attack += arm.armament.Attack;
				} else if (arm.armament.ArmKind == ArmKind.Shield) {
					info.arm_defense += arm.armament.Defense;
					float amp = Configure.GetFloat("Game.Equipment.Amplifier.Armament", 5);
                    ArmamentTemplate.PropertyEnum type = ArmamentTemplate.GetProperty(arm.armament.Property);
					switch(type)
					{
						case ArmamentTemplate.PropertyEnum.FIRE:
							info.water -= amp;
							info.tree += amp;
                            break;
						case ArmamentTemplate.PropertyEnum.WATER:
							info.tree -= amp;
							info.fire += amp;
							break;
						case ArmamentTemplate.PropertyEnum.TREE:
							info.fire -= amp;
							info.water += amp;
							break;
						case ArmamentTemplate.PropertyEnum.LIGHT:
							info.dark += amp;
							break;
						case ArmamentTemplate.PropertyEnum.DARK:
							info.light += amp;
							break;
						default:
							break;
					}
				}
			}

			return info;
		}

		/// <summary>
		/// Reads the live equipment from PlayerManager, so its result changes whenever the
		/// equipment changes.
		/// </summary>
		public static PlayerElementInfo Create() {
			var equippedFangs = RogueLib.PlayerManager.Instance.playerClass.equippedFangs;
			var equippedArmament = RogueLib.PlayerManager.Instance.playerClass.equippedArmament;
			return makeInfo (equippedFangs, equippedArmament);
		}

		/// <summary>
		/// Fills all three fang slots from UserData.EquipFangs. The armament array has two slots,
		/// so the current set must hold at most two arms; any slot that is not filled stays null
		/// and makeInfo skips it.
		/// </summary>
		public static PlayerElementInfo CreateByCurrentElements(){
			RogueLib.PLAYER.FANG[] equippedFangs = new RogueLib.PLAYER.FANG[3];
			RogueLib.PLAYER.ARMAMENT[] equippedArmament = new RogueLib.PLAYER.ARMAMENT[2];
			for(int i = 0 ; i < 3 ; i++ ){
				equippedFangs [i] = new RogueLib.PLAYER.FANG ();
				var fang = Singleton<UserData>.Instance.EquipFangs [i];
				equippedFangs [i].SetFang (fang);
			}
			var arms = Singleton<UserData>.Instance.UserArms.GetCurrentArmamentSet();
			for(int i = 0 ; i < arms.Length ; i++ ){
				equippedArmament [i] = new RogueLib.PLAYER.ARMAMENT ();
				equippedArmament [i].SetArmament (arms [i]);
			}
			return makeInfo (equippedFangs, equippedArmament);
		}

		/// <summary>
		/// The armament array is left all null, so armaments add nothing and each fang's bonus
		/// multiplier falls back to 1.
		/// </summary>
		public static PlayerElementInfo CreateWithoutArms(int index){
			RogueLib.PLAYER.FANG[] equippedFangs = new RogueLib.PLAYER.FANG[3];
			RogueLib.PLAYER.ARMAMENT[] equippedArmament = new RogueLib.PLAYER.ARMAMENT[2];
			var fangs = Singleton<UserData>.Instance.EquipFangSets [index];
			for(int i = 0 ; i < 3 ; i++ ){
				equippedFangs [i] = new RogueLib.PLAYER.FANG ();
				var fang = fangs [i];
				equippedFangs [i].SetFang (fang);
			}
			return makeInfo (equippedFangs, equippedArmament);
		}

		/// <summary>
		/// The fang slots stay null and are skipped, so the fang totals stay zero and the element
		/// points come only from shields.
		/// </summary>
		public static PlayerElementInfo CreateWithoutFangs(int index){
			RogueLib.PLAYER.FANG[] equippedFangs = new RogueLib.PLAYER.FANG[3];
			RogueLib.PLAYER.ARMAMENT[] equippedArmament = new RogueLib.PLAYER.ARMAMENT[2];
			var arms = Singleton<UserData>.Instance.UserArms.GetArmamentSet(index);
			for(int i = 0 ; i < arms.Length ; i++ ){
				equippedArmament [i] = new RogueLib.PLAYER.ARMAMENT ();
				equippedArmament [i].SetArmament (arms [i]);
			}
			return makeInfo (equippedFangs, equippedArmament);
		}

		/// <summary>
		/// Both outputs stay 0 when there is no matching armament or no template. Each lookup scans
		/// every template value for a matching Id, and if two armaments of one kind are equipped,
		/// the later one wins.
		/// </summary>
		public static void GetArmamentImageId(out int swordImageId, out int shieldImageId) {

			swordImageId = 0;
			shieldImageId = 0;

			var equippedArmaments = RogueLib.PlayerManager.Instance.playerClass.equippedArmament;

			foreach(var armament in equippedArmaments) {

				if (armament == null || armament.armament == null) {
					continue;
				}

                var template = ArmamentTemplate.Dict.Values.FirstOrDefault(dt => dt.Id == armament.armament.ArmId);
				if (template == null) {
					continue;
				}

				if (armament.armament.ArmKind == ArmKind.Weapon) {
					swordImageId = template.ImageId;
				} else if (armament.armament.ArmKind == ArmKind.Shield) {
					shieldImageId = template.ImageId;
				}
			}
		}

		/// <summary>
		/// Returns an empty string when no weapon with a known template is equipped; if there are
		/// several weapons, the last one wins.
		/// </summary>
		public static string GetArmamentHitEffectName() {
			string hitEffect = string.Empty;

			var equippedArmaments = RogueLib.PlayerManager.Instance.playerClass.equippedArmament;

			foreach(var armament in equippedArmaments) {

				if (armament == null || armament.armament == null) {
					continue;
				}

				var template = ArmamentTemplate.Dict.Values.FirstOrDefault(dt => dt.Id == armament.armament.ArmId);
				if (template == null) {
					continue;
				}

				if (armament.armament.ArmKind == ArmKind.Weapon) {
					hitEffect = template.HitEffect;
				}
			}

			return hitEffect;
		}

        /// <summary>
        /// Returns the element of the first weapon found, taken from the armament's own Property
        /// rather than its template, or NONE when no weapon is equipped.
        /// </summary>
        public static RogueLib.ELEMENT.TYPE GetArmamentSwordElement()
        {
            var equippedArmaments = RogueLib.PlayerManager.Instance.playerClass.equippedArmament;

            foreach (var armament in equippedArmaments)
            {

                if (armament == null || armament.armament == null)
                {
                    continue;
                }

                if (armament.armament.ArmKind == ArmKind.Weapon)
                {
                    return RogueLib.ELEMENT.Element.GetType(armament.armament.Property);
                }
            }

            return RogueLib.ELEMENT.TYPE.NONE;
        }

		/// <summary>
		/// For each id in armIds, counts the equipped armaments with that ArmId, and returns true
		/// only when the count equals the number of ids. For example, ids [10, 20] with 10 and 20
		/// equipped give 2, so true; with only 10 equipped they give 1, so false. An empty array
		/// gives 0, so false. A listed id that is repeated, or two equipped copies of one id, each
		/// add to the count.
		/// </summary>
		public static bool FindArmamentId(JArray armIds)
		{
			int count = 0;
			int[] array = armIds.ToObject<int[]>();
			for (int i = 0; i < array.Length; i++)
			{
                var equippedArmaments = RogueLib.PlayerManager.Instance.playerClass.equippedArmament;
                foreach (var armament in equippedArmaments)
                {

                    if (armament == null || armament.armament == null)
                    {
                        continue;
                    }

                    if (armament.armament.ArmId == array[i])
                    {
                        ++count;
                        continue;
                    }
                    else
                    {
                            continue;
                    }

                }
			}
            if (count == 0)
            {
                // 武器未装備
                return false;
            }
            else if (count == armIds.Count)
            {
                    return true;
            }

            return false;
		}

        /// <summary>
        /// Same search as GetArmamentSwordElement, but for the first shield.
        /// </summary>
        public static RogueLib.ELEMENT.TYPE GetArmamentShieldElement()
        {
            var equippedArmaments = RogueLib.PlayerManager.Instance.playerClass.equippedArmament;

            foreach (var armament in equippedArmaments)
            {

                if (armament == null || armament.armament == null)
                {
                    continue;
                }

                if (armament.armament.ArmKind == ArmKind.Shield)
                {
                    return RogueLib.ELEMENT.Element.GetType(armament.armament.Property);
                }
            }

            return RogueLib.ELEMENT.TYPE.NONE;
        }

		/// <summary>
		/// Sums Attack over every equipped armament, shields included, not just weapons.
		/// </summary>
		public static int GetArmamentAttack() {
			int attack = 0;

			var equippedArmaments = RogueLib.PlayerManager.Instance.playerClass.equippedArmament;

			foreach(var armament in equippedArmaments) {
				if (armament == null || armament.armament == null) {
					continue;
				}

				attack += armament.armament.Attack;
			}

			return attack;
		}

		/// <summary>
		/// Returns the configured multiplier (default 1.2) from the first armament of the given
		/// kind whose element is not NONE and equals the fang's element; otherwise it returns 1.
		/// When such an armament exists, fang.fang must be non-null, since its Property is read.
		/// </summary>
		public static float GetFangArmamentBonusAmp(ArmKind kind, RogueLib.PLAYER.FANG fang, RogueLib.PLAYER.ARMAMENT[] armaments) {

			foreach(var item in armaments) {

				if (item == null || item.armament == null) {
					continue;
				}

				if (item.armament.ArmKind == kind) {

                    var element = RogueLib.ELEMENT.Element.GetType(item.armament.Property);
                    if (element != RogueLib.ELEMENT.TYPE.NONE)
                    {
                        var fangElement = RogueLib.ELEMENT.Element.GetType(fang.fang.Property);
                        if (element == fangElement)
                        {
                            if (item.armament.ArmKind == ArmKind.Weapon)
                            {
                                return Configure.GetFloat("Game.MuchElement.Fang.Weapon", 1.2f);
                            }
                            else if (item.armament.ArmKind == ArmKind.Shield)
                            {
                                return Configure.GetFloat("Game.MuchElement.Fang.Shield", 1.2f);
                            }
                        }
                    }
				}
			}

			return 1f;
		}

		/// <summary>
		/// Starts at 100 percent and adds Num for each ATTACK_UP ability on a weapon. The ability
		/// counts when its Param is "all" in any case, or when it equals the fang's Property
		/// exactly. Otherwise each fang Attribute that equals the lowercased Param adds Num once
		/// more. For example, a fire fang with abilities of 10 for all and 5 for its property gets
		/// 115 / 100 = 1.15.
		/// </summary>
		public static float GetFangArmamentAbilityAttackAmp1(RogueLib.PLAYER.FANG fang, RogueLib.PLAYER.ARMAMENT[] armaments)
		{
			float amp = 100f;
			foreach(var item in armaments) {

				if (item == null || item.armament == null) {
					continue;
				}

				if (item.armament.ArmKind == ArmKind.Weapon) {
					foreach(var ability in item.armament.Abilities) {
						if (ability.Special == AbilityTemplate.Types.Special.ATTACK_UP) {
							string attr = ability.Param.ToString().ToLower();
							if (attr == "all") {
								amp += ability.Num;
							} else if (ability.Param.ToString() == fang.fang.Property) {
								amp += ability.Num;
							} else {
								foreach(var attribute in fang.fang.Attribute) {
									if (attr == attribute) {
										amp += ability.Num;
										continue;
									}
								}
							}
						}
					}
				}
			}
			return amp / 100f;
		}

		/// <summary>
		/// The same matching as GetFangArmamentAbilityAttackAmp1, but for ATTACK_UP_ABS, starting
		/// from 0 and returning the raw sum, not a ratio.
		/// </summary>
		public static float GetFangArmamentAbilityAttackAmp2(RogueLib.PLAYER.FANG fang, RogueLib.PLAYER.ARMAMENT[] armaments)
		{
			float amp = 0f;
			foreach(var item in armaments) {

				if (item == null || item.armament == null) {
					continue;
				}

				if (item.armament.ArmKind == ArmKind.Weapon) {
					foreach(var ability in item.armament.Abilities) {
						if (ability.Special == AbilityTemplate.Types.Special.ATTACK_UP_ABS) {
							string attr = ability.Param.ToString().ToLower();
							if (attr == "all") {
								amp += ability.Num;
							} else if (ability.Param.ToString() == fang.fang.Property) {
								amp += ability.Num;
							} else {
								foreach(var attribute in fang.fang.Attribute) {
									if (attr == attribute) {
										amp += ability.Num;
										continue;
									}
								}
							}
						}
					}
				}
			}
			return amp;
		}

		public static float GetFangArmamentAbilityAmp(RogueLib.EnemyClass enemy)
		{
            return GetDamageFloorArmamentAbilityAmp(enemy.GetElement());
		}

		/// <summary>
		/// Builds the info fresh from the live equipment on every call. If info.fire is 11 against
		/// a fire element, amp is 111 and the result is about 0.901; at -11 it is about 1.124. NONE
		/// or any unlisted element returns 1.
		/// </summary>
		public static float GetDamageFloorArmamentAbilityAmp(RogueLib.ELEMENT.TYPE element)
		{
			var info = PlayerElementInfo.Create();

			float amp = 100f;

            switch (element)
            {
                case RogueLib.ELEMENT.TYPE.FIRE:
                    amp += info.fire;
                    break;
                case RogueLib.ELEMENT.TYPE.WATER:
                    amp += info.water;
                    break;
                case RogueLib.ELEMENT.TYPE.TREE:
                    amp += info.tree;
                    break;
                case RogueLib.ELEMENT.TYPE.LIGHT:
                    amp += info.light;
                    break;
                case RogueLib.ELEMENT.TYPE.DARK:
                    amp += info.dark;
                    break;

            }
			return 1f / (amp / 100f);
		}

		/// <summary>
		/// Mirrors GetFangArmamentAbilityAttackAmp1 for DEFENSE_UP abilities on shields.
		/// </summary>
		public static float GetFangArmamentAbilityDefenseAmp1(RogueLib.PLAYER.FANG fang, RogueLib.PLAYER.ARMAMENT[] armaments)
		{
			float amp = 100f;
			foreach(var item in armaments) {

				if (item == null || item.armament == null) {
					continue;
				}

				if (item.armament.ArmKind == ArmKind.Shield) {
					foreach(var ability in item.armament.Abilities) {
						if (ability.Special == AbilityTemplate.Types.Special.DEFENSE_UP) {
							string attr = ability.Param.ToString().ToLower();
							if (attr == "all") {
								amp += ability.Num;
							} else if (ability.Param.ToString() == fang.fang.Property) {
								amp += ability.Num;
							} else {
								foreach(var attribute in fang.fang.Attribute) {
									if (attr == attribute) {
										amp += ability.Num;
										continue;
									}
								}
							}
						}
					}
				}
			}
			return amp / 100f;
		}

		/// <summary>
		/// Unlike the attack version, the Property check and the attribute loop both run when Param
		/// is not "all". A Param that matches the Property and also an attribute therefore adds Num
		/// twice.
		/// </summary>
		public static float GetFangArmamentAbilityDefenseAmp2(RogueLib.PLAYER.FANG fang, RogueLib.PLAYER.ARMAMENT[] armaments)
		{
			float amp = 0f;
			foreach(var item in armaments) {

				if (item == null || item.armament == null) {
					continue;
				}

				if (item.armament.ArmKind == ArmKind.Shield) {
					foreach(var ability in item.armament.Abilities) {
						if (ability.Special == AbilityTemplate.Types.Special.DEFENSE_UP_ABS) {
							string attr = ability.Param.ToString().ToLower();
							if (attr == "all") {
								amp += ability.Num;
							} else {
								if (ability.Param.ToString() == fang.fang.Property) {
									amp += ability.Num;
								}
								foreach(var attribute in fang.fang.Attribute) {
									if (attr == attribute) {
										amp += ability.Num;
										continue;
									}
								}
							}
						}
					}
				}
			}
			return amp;
		}
	}
}
