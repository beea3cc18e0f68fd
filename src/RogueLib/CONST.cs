/*
 * Holds fixed tuning integers and floats plus five damage settings that are read from Configure on
 * every access rather than cached. Each damage property chooses its key prefix the same way: any
 * scene other than "03_Game" uses "Pvp.", and inside that scene the GameManager singleton's
 * IsHelHeim2 flag selects "Hell2." over "Game.". The fallback default for a given property is the
 * same under all three prefixes, so only values present in Configure make the modes differ.
 */
using UnityEngine;

namespace RogueLib
{
    public class CONST {

		public const int HIT_POINT = 20;
		public const int ATTACK_BASE = 0;
		public const int DEFENSE_BASE = 0;
		public const int BAG_SIZE = 8;

		public const int CRITICAL_HIT_RATE = 5;

		public const int PLUS_TURN_SMALL = 10;				
		public const int PLUS_TURN_MEDIUM = 20;	

		public const int ROOM_MEDIUM = 40;

		public const int ENEMY_SPAWN_SLEEP = 60;

		public const int MAX_ENEMY_FLOOR = 128;
		public const int MAX_ENEMY_FLOOR_SPAWN = 64;
		public const int WAKEUP_NEIGHBOR = 50;

		public const int WAKEUP_ROOM_IN = 60;

		public const int WAKEUP_ROOM_OUT = 50;

		public const float RECOVERY_HP_RATE = 100.0f;
	
		public const float DAMAGE_ARROW_RATE = 60.0f;
	
		public const float MAX_DAMAGE_VALUE = 9999.0f;
	
		/// <summary>
		/// The lookup runs on each get, so a scene or mode change is picked up on the next read
		/// without any reset.
		/// </summary>
		public static float DAMAGE_GRADIENT_1	
		{
			get {
				// The scene check comes first, so the GameManager instance is only consulted
				// inside "03_Game".
				if(DfangUtil.GetSceneName() != "03_Game")
					return Configure.GetFloat("Pvp.DamageGradient1",0.33f) ;
				else
                    if (MonoSingleton<GameManager>.instance.IsHelHeim2)
                        return Configure.GetFloat("Hell2.DamageGradient1", 0.33f);
                    else
                        return Configure.GetFloat("Game.DamageGradient1", 0.33f);
			} 
		}
        
		public static float DAMAGE_GRADIENT_2	
		{
			get {			
				if(DfangUtil.GetSceneName() != "03_Game")
					return Configure.GetFloat("Pvp.DamageGradient2",1.0f) ;
				else
                    if (MonoSingleton<GameManager>.instance.IsHelHeim2)
                        return Configure.GetFloat("Hell2.DamageGradient2", 1.0f);
                    else
                        return Configure.GetFloat("Game.DamageGradient2", 1.0f);
			} 
		}
        
		public static float DAMAGE_GRADIENT_3	
		{
			get {
				if(DfangUtil.GetSceneName() != "03_Game")
					return Configure.GetFloat("Pvp.DamageGradient3",0.33f);
				else
                    if(MonoSingleton<GameManager>.instance.IsHelHeim2)
                        return Configure.GetFloat("Hell2.DamageGradient3", 0.33f);
                    else
                        return Configure.GetFloat("Game.DamageGradient3", 0.33f);
			}
		}
        
		/// <summary>
		/// With no configured values, this threshold falls back to 0.6 and DAMAGE_TH_2_3 to 1.3, so
		/// the defaults keep the first threshold below the second.
		/// </summary>
		public static float DAMAGE_TH_1_2	
		{																
			get {
				if(DfangUtil.GetSceneName() != "03_Game")
					return Configure.GetFloat("Pvp.DamageTh1_2",0.6f);
				else
                    if (MonoSingleton<GameManager>.instance.IsHelHeim2)
                        return Configure.GetFloat("Hell2.DamageTh1_2", 0.6f);
                    else
                        return Configure.GetFloat("Game.DamageTh1_2", 0.6f);
			}
		}
        
		/// <summary>
		/// This follows the same prefix selection as the gradient properties above, with 1.3 as the
		/// default for all three keys.
		/// </summary>
		public static float DAMAGE_TH_2_3	
		{																
			get {
				if(DfangUtil.GetSceneName() != "03_Game")
					return Configure.GetFloat("Pvp.DamageTh2_3",1.3f);
				else
                    if (MonoSingleton<GameManager>.instance.IsHelHeim2)
                        return Configure.GetFloat("Hell2.DamageTh2_3", 1.3f);
                    else
                        return Configure.GetFloat("Game.DamageTh2_3", 1.3f);
			}
		}
	}
}
