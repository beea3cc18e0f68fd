/*
 * Decides and triggers passive effects from equipped fangs and equipment abilities for the player.
 * Fang checks walk the fang slots and use either the normal or the burst parameter and power,
 * depending on the fang's burst state. On a match they queue a skill-invoke announcement through
 * soulInvoke and return the power. Skill JSON is turned into a Special, aimed from the player's
 * position and facing (or from a given point), and executed. Equipment abilities are filtered by
 * trigger type, rolled against their Num with the shared dungeon random source, announced through
 * queued commands, and then run as skills.
 */
using RogueLib.COMMAND;
using DATA = RogueLib.COMMAND.DATA;
using Master;
using Newtonsoft.Json.Linq;
using RogueDefine;
using System;
using System.Collections.Generic;
using RenriRia.CS;
using UnityEngine;
using RogueLib.PLAYER;
namespace RogueLib
{
    public partial class PlayerManager
    {
        //===========================================
        // ▼ここから牙スキルの爆発抑制判定
        //===========================================
        /// <summary>
        /// 使用する牙スキルの発動判定
        /// </summary>
        public int fangSkillExplosionRegist()
        {
            // Only the first three slots are checked, in order. The first EXPLOSION fang whose
            // roll succeeds wins and later slots are not rolled; if slot 0 has EXPLOSION and fails
            // its roll, slot 1 is still considered.
            for (int i = 0; i < 3; i++)
            {
                PLAYER.FANG fang = playerClass.equippedFangs[i];
                if (fang != null && fang.fang != null && fang.fang.PSkill != null)
                {
                    string param = fang.fang.PSkill.Param;
                    int pPow = fang.fang.PSkill.Pow;
                    // A bursted fang replaces both the parameter name and the power, so its burst
                    // form can carry a different effect altogether.
                    if (fang.bursted){
                        param = fang.fang.PSkill.BurstParam;
                        pPow = fang.fang.PSkill.BurstPow;
                    }
                    var name = fang.fang.Name;
                    var skillName = fang.fang.PSkill.Name;
                    // Because && short-circuits, the random source is drawn from only when the
                    // active param is EXPLOSION.
                    if (param == "EXPLOSION" && RogueDataManager.Random.Probability(pPow))
                    {
                        soulInvoke(name, skillName);
                        return pPow;
                    }
                }
            }
            // 0 means no fang fired; a fang whose power is itself 0 gives the same result.
            return 0;
        }

        /// <summary>
        /// 牙のパッシブスキル判定
        /// </summary>
        /// <param name="name">パッシブスキルJson内の"name"</param>
        public int FangPowerCheck(string name)
        {
            // Unlike fangSkillExplosionRegist, there is no roll and every entry of equippedFangs
            // is scanned. The first fang whose active param equals name fires and its power is
            // returned, so slot order decides which of several matching fangs counts.
            foreach (PLAYER.FANG f in playerClass.equippedFangs)
            {
                if (f != null && f.fang != null && f.fang.PSkill != null)
                {
                    string param = f.fang.PSkill.Param;
                    int pPow = f.fang.PSkill.Pow;
                    if (f.bursted){
                        param = f.fang.PSkill.BurstParam;
                        pPow = f.fang.PSkill.BurstPow;
                    }
                    var monsterName = f.fang.Name;
                    var skillName = f.fang.PSkill.Name;
                    if (param == name)
                    {
                        soulInvoke(monsterName,skillName);
                        return pPow;
                    }
                }
            }
            return 0;
        }

        //モンスタースキルの撃発処理
        void soulInvoke(string monster_name, string skill_name,Master.PassiveSkill skill = null)
        {
            // The sound and the P77 command are queued rather than played at once, so the
            // announcement follows anything already queued.
            RogueLib.COMMAND.Helper.AddSE("monsterSkillAttack");
            // Monster and skill names go into the payload text as keys "0" and "1".
            var d = new DATA("P77", StringBufferTemporary.Sbt.i +
                "{\"0\":\"" + monster_name + "\",\"1\":\"" + skill_name + "\"}");
            // eventNo is set to 1 only when a passive skill of Type MAP is passed in.
            if(skill != null){
                if(skill.Type == "MAP"){
                    d.eventNo = 1;
                }
            }
            RogueLib.COMMAND.Helper.Add(d);
        }

        //モンスタースキルの撃発処理
        public void SoulInvoke(string monster_name, string skill_name,Master.PassiveSkill skill = null)
        {
            // Public entry that behaves exactly like soulInvoke.
            soulInvoke(monster_name,skill_name,skill);
        }

        //前方に敵もしくは対象がいるかどうか
        public bool IsEnemyAttackPosition()
        {
            // The checked tile is one step ahead of the player; a non-zero enemyNo there counts as
            // an enemy.
            POINT targetPosition = this.playerClass.position + playerClass.direction;
            if (MapManager.Instance.mapArray[targetPosition.x, targetPosition.y].enemyNo != 0)
            {
                return true;
            }
            return false;
        }

        //=========================================
        // ▼ここから装備品や牙の発動処理
        //=========================================
        //Json形式で保存してあるDocumentの発動処理
        //Newtonスタイル

        public Special UseSkill(string param, bool withEffect = false, int fangNo = -1)
        {
            // Parses the JSON text and delegates with AttackType.OTHER.
            return UseSkill(Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(param),withEffect, fangNo, AttackType.OTHER);
        }
        public Special UseSkill(JObject param, bool withEffect = false, int fangNo = -1, AttackType attackType = AttackType.OTHER)
        {
            // A fangNo of -1 means no fang source; otherwise the fang in that slot is handed to
            // the Special factory.
            var fang = fangNo != -1 ? this.playerClass.equippedFangs[fangNo].fang : null;
            // Skills used through this path target enemies only.
            var spc = SpecialUtil.CreateSpecialFromSkillJson(param, MapManager.Instance, SpecialScope.TargetType.ENEMY, fang, attackType);
            UseSkill(spc, withEffect,fangNo);
            return spc;
        }

        public void UseSkill(Special special, bool withEffect = false, int fangNo = -1)
        {
            // Targets are found from the player's position and facing, with a range of 255.
            List<POINT> scopes = special.Scope.FindTargets(playerClass.position, playerClass.direction, 255);
            //牙でも装備品でも発動時に杖のエフェクトをだす
            if (withEffect)
            {
                // The effect runs as a queued command callback on GameManager's player manager,
                // and the callback returns 0f.
                COMMAND.Helper.Do(() =>
                {
                    MonoSingleton<GameManager>.instance._playerManager.SetFangAttack(fangNo);               
                    return 0f;
                });
            }
            // The path is shown only when both configuration flags are true; both default to
            // false.
            if((Configure.GetBool("DF-1973", false)) && Configure.GetBool("FloorFlash.PlayerSkill", false)){
                special.ShowPath();
            }
            special.Execute(playerClass.position, scopes, playerClass.direction);
        }

        /// <summary>
        /// Targets both sides from an arbitrary position, with no facing and no fang, as
        /// AttackType.SKILL.
        /// </summary>
        public Special UseSkill(string skillJson, POINT position)
        {
            var json_splited = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(skillJson);
            var spc = SpecialUtil.CreateSpecialFromSkillJson(json_splited, MapManager.Instance,SpecialScope.TargetType.BOTH,null, AttackType.SKILL);
            var scopes = spc.Scope.FindTargets(position, DIRECTION.NONE, 255);
            if((Configure.GetBool("DF-1973", false)) && Configure.GetBool("FloorFlash.PlayerSkill", false)){
                spc.ShowPath();
            }
            spc.Execute(position, scopes, DIRECTION.NONE); //向き無し
            return spc;
        }

        //============================================================
        //▼ここから各特殊判定
        //============================================================

        public struct CollectSkillsResult
        {
            public int seqID;
            public int Index;
            public MonsterFang Fang;
            public Special Special;
            public JToken Param;
            public PassiveSkill PassiveSkill;
        }

        /// <summary>
        /// Groups a fang, its passive skill and the Special built from it; GetAppendWandNum
        /// iterates collected passives as this type.
        /// </summary>
        public struct SpecialFangPair
        {
            public MonsterFang Fang;
            public PassiveSkill PSkill;
            public Special Special;
        }

        //フィールド使用追加判定
        int GetAppendWandNum(Master.Item item)
        {
            // Sums the bonuses of every on_get_wand passive whose OnEvent returns a value and
            // whose code list is absent or contains the item's code. For example, passives
            // returning 1 (no code list) and 2 (list containing the item) give 3, and both are
            // announced.
            int appendval = 0;
            var fips = this.CollectPassiveSkills("on_get_wand");
            //指定の発動条件を持つ場合対象とする
            foreach (SpecialFangPair fip in fips)
            {
                var jtoken = fip.Special.OnEvent(null);
                bool flag = false;
                if (jtoken != null)
                {
                    // A missing "code" key means the bonus applies to any item.
                    if (fip.Special.param["code"] == null)
                    {
                        flag = true;
                    } else
                    {
                        foreach (string code in fip.Special.param["code"].ToJArray())
                        {
                            if (code == item.ItemCode)
                            {
                                flag = true;
                                break;
                            }
                        }
                    }
                    if (flag)
                    {
                        this.SoulInvoke(fip.Fang.Name, fip.PSkill.Name);
                        appendval += (int)jtoken;
                    }
                }
            }
            return appendval;
        }

        int WandCheck(int use_durability)
        {
            // A zero cost returns at once, so no passive is rolled and nothing is announced.
            if(use_durability == 0){
                return use_durability;
            }
            // Each on_get_wand passive rolls its durability percentage (0 if the key is missing)
            // in turn. The first success sets the cost to 0 and stops, so at most one announcement
            // is made.
            var fips = this.CollectPassiveSkills("on_get_wand");
            //指定の発動条件を持つ場合対象とする
            foreach (var fip in fips)
            {
                if(Configure.GetBool("Game.Debug.PassiveSkillLog",false)){
                Debug.Log("on_get_wand発動判定:" + fip.Special.param.GetOrDefault<int>("durability", 0) + "%");
                }
                //発動判定
                if (RogueDataManager.Random.Probability(fip.Special.param.GetOrDefault<int>("durability", 0)))
                {
                    this.soulInvoke(fip.Fang.Name, fip.PSkill.Name);
                    use_durability = 0;
                    break;
                }
            }
            return use_durability;
        }

        //フロアがスタートした時に呼ばれる関数
        //NEW_FLOORと全てのモンスターが生成された後の２つある
        bool CheckFloorStartSoulInvoke(string eventName)
        {
            // Every collected passive for the event is announced without a roll; the result is
            // true if at least one existed.
            var ret = false;
            var fips = this.CollectPassiveSkills(eventName);
            //指定の発動条件を持つ場合対象とする
            foreach (var fip in fips)
            {
                this.soulInvoke(fip.Fang.Name, fip.PSkill.Name);
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// NONE is 0 and the other members follow from 1 in declaration order.
        /// </summary>
        private enum COMMANDLIST
        {
            NONE = 0,
            SWING,//振る
            SHOT,//撃つ
            PICKUP,//拾う
            UNDERFOOT,//足元
            DROP,//落とす
            THROW,//投げる
            USE,//使う
            SKILL,//スキル
            FLOORTHROW,//床に投げる
            FLOORUSE,//床で使う
            PICKUPANDPUTDOWN,//持ち替え
            PICKUPANDMOVEFOLDER,//拾って移動
            MOVEFOLDER,//移動
        };

        /// <summary>
        /// 武器防具アビリティを起動させる時の処理　
        /// </summary>
        public void BootAbilityOnAttack(){
            // Empty slots and slots without armament are skipped. Each ON_ATTACK ability rolls on
            // its own, so several can fire on one attack.
            foreach (PLAYER.ARMAMENT equipped in this.playerClass.equippedArmament){
                if (equipped == null || equipped.armament == null){
                continue;
                }
                foreach(Ability ab in equipped.armament.Abilities){
                    if(ab.Special == AbilityTemplate.Types.Special.ON_ATTACK)
                    {
                        if(Configure.GetBool("Game.DebugLog.Equip")){
                            Debug.Log("ON_ATTACK:");
                            Debug.Log("name:"+ab.Name);
                            Debug.Log("prob:"+ab.Num);
                        }
                        // The roll happens before the Json check. The E106 message is queued
                        // before UseSkill, so it comes ahead of the skill's effects.
                        if(RogueDataManager.Random.Probability(ab.Num) && ab.Json != string.Empty){
                            var d = new DATA("E106", StringBufferTemporary.Sbt.i +
                                "{\"0\":\""+ab.Name+"\",\"1\":\"" + ab.Template.LogTextId + "\"}");
                            COMMAND.Helper.Add(d);
                            UseSkill(ab.Json);
                        }
                    }
                }

            }
        }

                /// <summary>
        /// 武器防具アビリティを起動させる時の処理　
        /// </summary>
        public void BootAbilityOnKilledEnemy(){
            // Same pattern as BootAbilityOnAttack, but for ON_KILLED abilities.
            foreach (PLAYER.ARMAMENT equipped in this.playerClass.equippedArmament){
                if (equipped == null || equipped.armament == null){
                continue;
                }
                foreach(Ability ab in equipped.armament.Abilities){
                    if(ab.Special == AbilityTemplate.Types.Special.ON_KILLED)
                    {
                        if(Configure.GetBool("Game.DebugLog.Equip")){
                            Debug.Log("ON_KILLED:");
                            Debug.Log("name:"+ab.Name);
                            Debug.Log("prob:"+ab.Num);
                        }
                        if(RogueDataManager.Random.Probability(ab.Num) && ab.Json != string.Empty){
                            var d = new DATA("E106", StringBufferTemporary.Sbt.i +
                                "{\"0\":\""+ab.Name+"\",\"1\":\"" + ab.Template.LogTextId + "\"}");
                            COMMAND.Helper.Add(d);
                            UseSkill(ab.Json);
                        }
                    }
                }

            }
        }

                /// <summary>
        /// 武器防具アビリティを起動させる時の処理　
        /// </summary>
        public bool BootAbilityOnProtect(string name,bool showInvoke){
            // Returns true at the first PROTECT ability whose Param text equals name and whose
            // roll succeeds. The name is compared first, so abilities for other names draw no
            // random value.
            bool ret = false;
            foreach (PLAYER.ARMAMENT equipped in this.playerClass.equippedArmament){
                if (equipped == null || equipped.armament == null){
                continue;
                }
                foreach(Ability ab in equipped.armament.Abilities){
                    if(ab.Special == AbilityTemplate.Types.Special.PROTECT)
                    {
                        if(Configure.GetBool("Game.DebugLog.Equip")){
                            Debug.Log("PROTECT:");
                            Debug.Log("name:"+ab.Name);
                            Debug.Log("prob:"+ab.Num);
                        }
                        if(name == ab.Param.ToString() && RogueDataManager.Random.Probability(ab.Num)){
                            // showInvoke only suppresses the E107 message; the protection still
                            // counts.
                            if(showInvoke){
                                var d = new DATA("E107", StringBufferTemporary.Sbt.i +
                                    "{\"0\":\""+ab.Name+"\",\"1\":\"" + ab.Template.LogTextId + "\"}");
                                COMMAND.Helper.Add(d);
                            }
                            ret=true;
                            return ret;
                        }
                    }
                }

            }
            return ret;
        }

        /// <summary>
        /// 武器防具アビリティを起動させる時の処理　
        /// </summary>
        public  void BootAbilityOnDamage(){
            // Same pattern as BootAbilityOnAttack, but for ON_DAMAGE abilities.
            foreach (PLAYER.ARMAMENT equipped in this.playerClass.equippedArmament){
                if (equipped == null || equipped.armament == null){
                continue;
                }
                foreach(Ability ab in equipped.armament.Abilities){
                    if(ab.Special == AbilityTemplate.Types.Special.ON_DAMAGE)
                    {
                        if(Configure.GetBool("Game.DebugLog.Equip")){
                            Debug.Log("ON_DAMAGE:");
                            Debug.Log("name:"+ab.Name);
                            Debug.Log("prob:"+ab.Num);
                        }
                        if(RogueDataManager.Random.Probability(ab.Num) && ab.Json != string.Empty){
                            var d = new DATA("E106", StringBufferTemporary.Sbt.i +
                                "{\"0\":\""+ab.Name+"\",\"1\":\"" + ab.Template.LogTextId + "\"}");
                            COMMAND.Helper.Add(d);
                            UseSkill(ab.Json);
                        }
                    }
                }

            }
        }

        private struct DamageRate
        {
            /// <summary>
            /// Chaining to this() zero-initializes the struct before its auto-properties are
            /// assigned.
            /// </summary>
            public DamageRate(float _gurard, float _weak) : this()
            {
                gurad = _gurard;
                weak = _weak;
            }
            public float gurad { get; set; }
            public float weak { get; set; }
        }

        class SkillSoulInvokeTableData
        {
            public string name;
            public string monster_name;
            public string skill_name;
            public int value;
            //名前　モンスター名　スキル名　定数の割り振り
            public SkillSoulInvokeTableData():this(string.Empty,string.Empty,string.Empty){

            }
            public SkillSoulInvokeTableData(string name,string monsterName,string skillName)
            {
                this.name = name;
                this.monster_name = monsterName;
                this.skill_name = skillName;
            }
        }
        /// <summary>
        /// Plays the zone_soul sound and the player's skill-square display, then returns 0 as a
        /// float so it can serve as a float-returning callback.
        /// </summary>
        private static float cgs()
        {
            SoundManager.PlaySE("zone_soul");
            MonoSingleton<PlayerDispManager>.instance.SkillSquarePlayer();
            return 0;
        }
    }
}
