/*
 * Holds one enemy's per-turn decision state: the direction of a planned direct attack or skill,
 * the chosen skill's command, sound, name, rate and option, and facts about the player such as
 * shared room, distance, line of fire and visibility. GatherInformation fills the player facts
 * from the enemy and its target, reusing the position-dependent ones when neither has moved. Skill
 * fields are set from outside, then cleared by CancelBootSkill, the isAttack setter or the next
 * gather, and SetOption pulls a numeric option out of the skill command.
 */
using System;

namespace RogueLib
{
    [SLua.CustomLuaClass]
    public class EnemyDecisionData
    {
        /// <summary>
        /// Positions seen at the last full gather; GatherInformation compares against them to
        /// decide whether the room, distance and player-only line-of-fire results can be kept.
        /// </summary>
        private POINT oldPlayerPosition;
        private POINT oldEnemyPosition;

        public DIRECTION directionAttackDirect;
        public DIRECTION directionAttackSkill;
        public string bootSkillCommand;
        public string bootSkillSound;
        public string bootSkillName;
        public int bootSkillRate;
        public int bootSkillOption;
        public bool bootSkillHaveNothingToDoWithPlayerView;
        public bool bootSkillHaveNothingToDoWithPlayerAdjoin;

        public bool isCounterAttackFlag;
        public bool isCheckAttackFlag;

        public int distanceToPlayer;
        public int rangeToPlayer;

		public bool isSameRoomFlag;
        public bool isLineOfFireForPlayerOnly;
        public bool isLineOfFireForPlayerAndEnemy;

        public bool isTargetViewFlag;
        public int isKeepDistanceMode;

        /// <summary>
        /// While true, CancelBootSkill leaves the skill in place unless forced; every Reset clears
        /// it.
        /// </summary>
        public bool isLockBootSkill;
        public bool isSpecialBootSkill;

        public EnemyDecisionData()
        {
            // Reset sets only value and string fields, so it can run before the position objects
            // exist.
            this.Reset(true);
            this.oldPlayerPosition = new POINT();
            this.oldEnemyPosition = new POINT();
        }

        public bool isBootSkill
        {
            // Reading this has a side effect: a skill direction with no command is dropped, so
            // isAttack may change after isBootSkill is read.
            get{
                if (this.directionAttackSkill != DIRECTION.NONE && this.bootSkillCommand != String.Empty)
                    return true;
                this.directionAttackSkill = DIRECTION.NONE;
                return false;
            }
        }

        public bool isAttack
        {
            get
            {
                // True when either a direct attack or a skill has a direction.
                return (this.directionAttackDirect != DIRECTION.NONE || this.directionAttackSkill != DIRECTION.NONE) ? true : false;
            }

            set
            {
                // Assigning true does nothing; only false clears both attack directions.
                if (!value)
                {
                    this.directionAttackDirect = DIRECTION.NONE;
                    this.directionAttackSkill = DIRECTION.NONE;
                }
            }
        }

        /// <summary>
        /// With false, the room, distance, line-of-fire and keep-distance fields survive; the
        /// per-turn flags, the skill lock and all skill strings are always cleared.
        /// </summary>
        private void Reset(bool fillResetFlag = true)
        {
            this.directionAttackDirect = DIRECTION.NONE;
            this.bootSkillRate = 0;
            this.bootSkillOption = 0;
            this.bootSkillHaveNothingToDoWithPlayerView = false;
            // Adjoin starts true and view starts false on every reset, so the driver parameters in
            // GatherInformation must be checked again each call.
            this.bootSkillHaveNothingToDoWithPlayerAdjoin = true;
            this.isCounterAttackFlag = false;
            this.isCheckAttackFlag = false;
            this.isTargetViewFlag = false;
            this.isSpecialBootSkill = false;

            if (fillResetFlag)
            {
                this.isSameRoomFlag = false;
                this.distanceToPlayer = 0;
                this.rangeToPlayer = 0;
                this.isLineOfFireForPlayerOnly = false;
                this.isLineOfFireForPlayerAndEnemy = false;
                this.isKeepDistanceMode = 0;
            }            

            this.isLockBootSkill = false;
            this.directionAttackSkill = DIRECTION.NONE;
            this.bootSkillCommand = String.Empty;
            this.bootSkillSound = String.Empty;
            this.bootSkillName = String.Empty;
        }

        public void GatherInformation(EnemyClass master, CharacterData target)
        {
            // Position-based cache: when neither enemy nor player has moved since the last call,
            // only per-turn fields are cleared and the costly room, distance and player-only
            // line-of-fire results are kept; the line of fire that counts enemies is recomputed,
            // because other enemies may have moved.
            if(this.oldEnemyPosition.Equals(master.position) == true && this.oldPlayerPosition.Equals(target.position) == true)
            {
                this.Reset(false);
                this.isLineOfFireForPlayerAndEnemy = master.IsLineOfFireTarget(target, 5, true, true, false) != LINETYPE.NONE ? true : false;
            }
            else
            {
                this.Reset(true);
                // Record these positions so the next call can detect that nothing moved.
                this.oldEnemyPosition.Set(master.position);
                this.oldPlayerPosition.Set(target.position);

                this.isSameRoomFlag = master.IsSameRoomTarget(target);
                this.distanceToPlayer = master.CalcRangeTarget(target);
                this.rangeToPlayer = master.CalcRangeTarget(target, false);
                this.isLineOfFireForPlayerOnly = master.IsLineOfFireTarget(target, 5, true, true, true) != LINETYPE.NONE ? true : false;
                this.isLineOfFireForPlayerAndEnemy = master.IsLineOfFireTarget(target, 5, true, true, false) != LINETYPE.NONE ? true : false;
            }
            // Visibility can change without movement, so it is recomputed on both paths.
            this.isTargetViewFlag = !target.IsInvisible;

            // Applied after Reset has restored the defaults, so these flags always reflect the
            // enemy's current driver parameters.
            if (master.IsDriverParam("SKILLPLAYERINVISIBLE") == true)
                this.bootSkillHaveNothingToDoWithPlayerView = true;
            if (master.IsDriverParam("NotSKILLDIRECTATTACK") == true)
                this.bootSkillHaveNothingToDoWithPlayerAdjoin = false;
        }

        /// <summary>
        /// forceFlag overrides the lock; bootSkillOption and the lock itself are not touched here.
        /// </summary>
        public void CancelBootSkill(bool forceFlag = false)
        {
            if (this.isLockBootSkill == false || forceFlag == true)
            {
                this.directionAttackSkill = DIRECTION.NONE;
                this.bootSkillCommand = String.Empty;
                this.bootSkillName = String.Empty;
                this.bootSkillSound = String.Empty;
                this.bootSkillRate = 0;
            }
        }

        public void SetOption(String name)
        {
            // Commands starting with a brace are not name/value lists, so the option keeps its
            // previous value.
            if (this.bootSkillCommand.StartsWith("{")) return;

            // The command is read as name,value pairs: for "RANGE,3,POWER,7", SetOption("POWER")
            // skips index 0, matches index 2 and stores 7. Items are not trimmed one by one, so a
            // space after a comma stops a name from matching.
            String[] items = this.bootSkillCommand.Trim().Split(',');
            for(int i = 0; i < items.Length; i+=2)
            {
                // A name in the last slot has no value and is skipped, ending at the reset to 0
                // unless a later pair matches.
                if (items[i] != name || i + 1 == items.Length) continue;
                int value;
                if (Int32.TryParse(items[i + 1], out value) == true)
                    this.bootSkillOption = value;
                // A matched name with a non-integer value returns here and leaves the old option
                // unchanged.
                return;
            }
            // Reached when no pair matches the name.
            this.bootSkillOption = 0;
            return;
        }

        public override String ToString()
        {
            return String.Format("DA:{0} SA:{1} skillRate:{2}", this.directionAttackDirect, this.directionAttackSkill, this.bootSkillRate);
        }
    }
}
