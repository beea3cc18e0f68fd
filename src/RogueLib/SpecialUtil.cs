/*
 * Turns skill JSON into Special objects and plays the visuals for a special's scope.
 * CreateSpecialFromSkillJson builds a SpecialScope and either one typed Special or a Mix wrapping
 * several. The Show*Effect methods schedule map or screen effects through GameEffectCreator.Delay
 * and return how long the caller should wait; ShowJsonEffect dispatches a JSON list of effect
 * entries to them and returns the longest wait. Across these methods a delay, speed or num of -1
 * stands for that method's default. The remaining helpers queue COMMAND entries, copy fields and
 * properties between Special instances, apply floor damage plus a status to the player, and map an
 * element type to a SpecialID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Text;

using RogueLib.COMMAND;

using RenriRia.CS;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenriRia.CS15;
using  System.Reflection;

namespace RogueLib {
    /// <summary>
    /// Exposed to Lua through the SLua attribute; every member shown here is static.
    /// </summary>
    [SLua.CustomLuaClass]
    public class SpecialUtil {

        private static Dictionary<string,int> elementsOrder;
        private static Action elementsAct;

        /// <summary>
        /// Each element's "type" picks the Special subclass, and its JSON becomes that special's
        /// parameters. A single token is first normalised to an array by ToJArray. Select is lazy,
        /// so the specials are built only when the result is enumerated. Enumerating it twice
        /// builds a second, separate set of instances.
        /// </summary>
        public static IEnumerable<Special> CreatePassiveSpecial(JToken param, CharacterData fromCharacter){
            param = param.ToJArray();
            return param.Select(p => {
                            string type = (string)p["type"];
                            var special = Special.Create(type);
                            special.SetParam(p);
                            special.fromCharacter = fromCharacter;
                            return special;
                        });
        }
        /// <summary>
        /// Reads "special" (an object or an array), "effect", "prob" (default 100) and "is_arrow"
        /// (default false) from param. Any exception raised while building is caught and turned
        /// into a null return, for example when "special" is missing. Callers therefore have to
        /// check for null rather than expect an exception.
        /// </summary>
        public static Special CreateSpecialFromSkillJson(JToken param, MapManager map, SpecialScope.TargetType targetType = SpecialScope.TargetType.ENEMY, MonsterFang targetFang = null,AttackType skillType = AttackType.SKILL)
        {
			try{
        
            SpecialScope scope = new SpecialScope(map, param, targetType,targetFang,skillType);
            // An array of specials is wrapped under a "specials" key so that a Mix can hold them.
            // The outer effect, prob, arrow flag and skill type are set on the Mix itself rather
            // than on its children.
            if (param["special"].Type == JTokenType.Array)
            {
                JToken nparam = new JObject();
                nparam["specials"] = param["special"];
                Special sp = new Mix();
                sp.SetParam(nparam);
                sp.Effect = param["effect"];
                sp.Prob = param.GetOrDefault("prob", 100);
                sp.targetFang = targetFang;
                sp.IsArrow = param.GetOrDefault<bool>("is_arrow", false);
                sp.skillType = skillType;
                // SetElement runs only when the named Configure switch is on, a target fang is
                // given, and that fang's IsIncludeVersion check returns false for the given
                // version string; otherwise the step is skipped.
                if(Configure.GetBool("DF-5034",false) && targetFang != null && !targetFang.IsIncludeVersion("3.04") ){
                    sp.SetElement();
                }
                sp.SetScope(scope);
                return sp;
            }
            else
            {
                // The type name is lower-cased before lookup, so "Haste" and "haste" resolve to
                // the same Special subclass.
                string type = ((string)param["special"]["type"]).ToLower();
                Special sp = Special.Create(type);
                sp.SetParam(param["special"]);
                sp.Effect = param["effect"];
                sp.Prob = param.GetOrDefault("prob", 100);
                sp.targetFang = targetFang;
                sp.IsArrow = param.GetOrDefault<bool>("is_arrow",false);
                sp.skillType = skillType;
                if(Configure.GetBool("DF-5034",false) && targetFang != null && !targetFang.IsIncludeVersion("3.04") ){
                    sp.SetElement();
                }
                sp.SetScope(scope);
                return sp;
            }
            }catch{
                return null;
            }
        }


        /// <summary>
        /// Returns the total time the effects take. A null or empty Path returns 0 before the scope
        /// type is even read. When delay is negative, the spacing is min(1/tileCount, 0.2). With 10
        /// tiles that is 0.1 s apart; with 3 tiles it is 0.2 s apart.
        /// </summary>
        public static float TestEffect(SpecialScope scope, string effectName = "54_EffectLight", float delay = -1f, string panelEffect = "23_EffectFloorFlash")
        {
            GameEffectCreator effect = GameEffectCreator.instance;
            int i = 0;
            if (scope.Path == null || scope.Path.Count() <= 0)
            {
                return 0f;
            }
            if (delay < 0)
            {
                delay = Math.Min(1f/scope.Path.Count(),0.2f);
            }
            
            // SELF and PLAYER show nothing and return 0. ROOM and AROUND both hand off to
            // ShowRoomEffect, which uses panelEffect as its effect name; effectName and delay are
            // ignored in those two cases.
            switch (scope.Scope)
            {
                case SpecialScope.ScopeType.SELF:
                    return 0f;
                case SpecialScope.ScopeType.PLAYER:
                    return 0f;
                case SpecialScope.ScopeType.ROOM:
                    return ShowRoomEffect(scope, panelEffect);
                case SpecialScope.ScopeType.AROUND:
                    return ShowRoomEffect(scope, panelEffect);
                default:
                    var path = scope.Path;
                    // Each tile's effects are scheduled at i*delay, with i evaluated when Delay is
                    // called, so the later i++ does not shift them. Both panelEffect and
                    // effectName are skipped when null.
                    path.ForEach(pos =>
                    {
                       
                        effect.Delay(i*delay, () => {
                            
                                if (panelEffect != null)
                                {
                                    effect.CreateEffectOnMapRoot(panelEffect, pos.x, pos.y, Vector3.one);
                                }
                                if (effectName != null)
                                {
                                    effect.CreateEffectOnMapRoot(effectName, pos.x, pos.y, Vector3.one);                                
                                }
                        });
                        i++;
                    });
                    // The result is tileCount × delay. For example, 4 tiles at 0.2 gives 0.8,
                    // which includes one spacing after the last effect starts.
                    return i*delay;
            }
        }

        /// <summary>
        /// All entries start at the same time, so the result is the largest single wait, not the
        /// sum. For example, entries lasting 0.5 and 1.2 return 1.2. A missing "delay" becomes -1,
        /// which each helper treats as its own default.
        /// </summary>
        public static float ShowJsonEffect(SpecialScope scope, JToken jsons)
        {
            float wait = 0f;
            foreach (JToken json in jsons.ToJArray())
            {
                float w = 0f;
                float delay = json.GetOrDefault<float>("delay", -1);
                switch ((string)json["type"])
                {
                    // A "none" type and a missing type both add nothing and contribute a wait of
                    // 0.
                    case "none":
                    case null:
                        w = 0f;
                        break;
                    case "self":
                        w = ShowSelfEffect(scope, (string)json["effect"], (string)json["sound"], delay);
                        break;
                    case "rotate":
                        w = ShowRotateEffect(scope, (string)json["effect"], json.GetOrDefault<int>("rotate", 0), json.GetOrDefault<int>("num", 1),
                            json.GetOrDefault<float>("speed", 1), (string)json["sound"], delay);
                        break;
                    case "wave":
                        w = ShowWaveEffect(scope, (string)json["effect"],json.GetOrDefault<float>("speed", -1), (string)json["sound"], delay);
                        break;
                    case "throw":
                        w = ShowThrowEffect(scope, (string)json["effect"], (string)json["hit_effect"],
                            json.GetOrDefault<bool>("rotate", false), json.GetOrDefault<float>("speed", -1), (string)json["sound"], delay);
                        break;
                    case "around":
                        w = ShowAroundEffect(scope, (string)json["effect"], json.GetOrDefault<float>("speed", -1), (string)json["sound"], delay);
                        break;
                    case "room":
                        w = ShowRoomEffect(scope, (string)json["effect"], json.GetOrDefault<float>("speed", -1), (string)json["sound"], delay);
                        break;
                    case "team_wave":
                        w = ShowTeamWaveEffect(scope, (string)json["effect"], json.GetOrDefault<float>("speed", -1), 
                            json.GetOrDefault<int>("num", -1), (string)json["sound"], delay);
                        break;
                    case "team_rotate":
                        w = ShowTeamRotateEffect(scope, (string)json["effect"], (string)json["sound"], delay);
                        break;
                    // Any other type runs the Lua function "Effects.<type>" on a script thread,
                    // with the scope and this entry as arguments. GameManager.waitFromLuaCoroutine
                    // stays true until the completion callback clears it. The wait for the script
                    // is therefore signalled through that flag, while the returned time stays 0.
                    default:
                        
                        MonoSingleton<GameManager>.instance.waitFromLuaCoroutine = true;
                        ScriptMachine.Instance.ExecuteThread("Effects."+(string)json["type"],new object[]{scope,json},()=>{
                            MonoSingleton<GameManager>.instance.waitFromLuaCoroutine = false;
                        });
                        w = 0f;
                        break;
                }
                wait = Mathf.Max(wait, w);
            }
            return wait;
        }

        /// <summary>
        /// Parses the JSON text first; a malformed string makes JsonConvert throw before any effect
        /// is scheduled.
        /// </summary>
        public static float ShowJsonEffect(SpecialScope scope, string json)
        {
            return  ShowJsonEffect(scope,JsonConvert.DeserializeObject<JToken>(json));
        }
        
        /// <summary>
        /// Plays one effect at scope.From and returns only the delay, so the animation's own length
        /// adds no wait. Only exactly -1 is replaced by 0; any other value is returned unchanged.
        /// </summary>
        public static float ShowSelfEffect(SpecialScope scope, string effectName = null, string sound = null, float delay = -1)
        {
            GameEffectCreator effect = GameEffectCreator.instance;
            if (effectName == null)
            {
                effectName = "72_EffectMagicWand";
            }
            if (delay == -1f)
            {
                delay = 0f;
            }
            effect.CreateEffectOnMapRoot(effectName, scope.From.x, scope.From.y, Vector3.one);
            if (sound != null)
            {
                SoundManager.PlaySE(sound);
            }
            return delay;
        }

        /// <summary>
        /// Plays num rounds, each firing one rotated effect per straight path, with each effect
        /// 0.3/speed seconds after the previous one. The path count falls back to 1 when
        /// StraightPaths is null or empty.
        /// </summary>
        public static float ShowRotateEffect(SpecialScope scope, string effectName = null, int rotate = 0, int num = 1, float speed = 1f, string sound = null, float delay = -1)
        {
            GameEffectCreator effect = GameEffectCreator.instance;
            if (effectName == null)
            {
                effectName = "72_EffectMagicWand";
            }
            if (delay == -1f)
            {
                delay = 0f;
            }
            int paths = scope.StraightPaths == null ? 1 : scope.StraightPaths.Count();
            if(paths <= 0){
                paths = 1;
                
            }
            float w = 0f;
            for (int i = 0; i < num; i++)
            {
                for (int p = 0; p < paths; p++)
                {
                    // Fans the effects 45° apart around the facing direction, using integer
                    // division for paths/2. With 3 paths the offsets are -45, 0 and 45; with 2
                    // paths they are -45 and 0. space is declared inside the loop, so each
                    // scheduled closure keeps its own value.
                    float space = p*45f - paths/2*45f;
                    effect.Delay(w, () =>
                    {
                        effect.CreateEffectOnMapRoot(effectName, scope.From.x, scope.From.y,effectObj => {
                            effectObj.transform.Rotate(0f, 0f, -180f - scope.Dir.ToNumber() * 45f + rotate+space);
                        });
                    });
                    // With num 2, 3 paths and speed 1, six effects start at 0, 0.3, … 1.5 s. w
                    // ends at 1.8, so the method returns delay + 1.8.
                    w += 0.3f / speed;
                }
                
            }
            if (sound != null)
            {
                
                SoundManager.PlaySE(sound);
            }
            return delay + w;

        }

        /// <summary>
        /// Walks each straight path one tile at a time toward its To point, placing an effect
        /// 0.2/speed seconds after the previous one. The caster's own tile gets no effect but still
        /// takes up its time slot. The longest path's time plus delay is returned.
        /// </summary>
        public static float ShowWaveEffect(SpecialScope scope, string effectName = "54_EffectLight", float speed = -1, string sound = null, float delay = -1)
        {
            GameEffectCreator effect = GameEffectCreator.instance;
            if (effectName == null)
            {
                effectName = "54_EffectLight";
            }
            if (speed == -1f)
            {
                speed = 1f;
            }
            if (delay == -1f)
            {
                delay = 0f;
            }
            float maxWait = 0f;
            var path = scope.StraightPaths;
            foreach(var p in path){
                float w = 0f;
       
                DIRECTION dir = DirectionHelper.CalcDirectionLong(p.From,p.To);
                POINT pos = p.From;
                // At most 10 tiles are visited per path, so the walk also ends when stepping by
                // dir never lands exactly on To. A path 3 steps long visits 4 tiles and yields w =
                // 0.8 at speed 1.
                for (int i=0;i<10;i++)
                {
                    // pos is reassigned on every step, so the closure captures tmp to keep the
                    // tile as it was when the effect was scheduled.
                    POINT tmp = pos;
                    if(pos != scope.From){         
                        effect.Delay(w, () =>
                        {
                            effect.CreateEffectOnMapRoot(effectName, tmp.x,tmp.y);;
                        });
                    }
                    w += 0.2f / speed;
                    if (pos == p.To)
                    {
                        break;
                    }
                    pos = pos + dir.ToPos();
                    
                }
                maxWait = Math.Max(w,maxWait);

            }
            if(sound != null){
                SoundManager.PlaySE(sound);
            }
            return maxWait + delay;
        }



        /// <summary>
        /// Sends one projectile per straight path from From to To and destroys it on arrival. The
        /// optional hit effect appears at To after the same flight time. Flight time is the
        /// Chebyshev distance / 7 / speed: from (2,2) to (5,4) that is max(3,2)/7 ≈ 0.43 s at speed
        /// 1.
        /// </summary>
        public static float ShowThrowEffect(SpecialScope scope, string throwEffect = null, string hitEffect = null, bool rotate = false, float speed = -1, string sound = null , float delay = -1)
        {

            GameEffectCreator effect = GameEffectCreator.instance;
            if (delay == -1f)
            {
                delay = 0f;
            }
            if (speed == -1f)
            {
                speed = 1f;
            }
            if (throwEffect == null)
            {
                throwEffect = "54_EffectLight";
            }
            float maxWait = 0f;
            var paths = scope.StraightPaths;
            foreach(var path in paths){
                float wait = Math.Max(Math.Abs(path.From.x-path.To.x), Math.Abs(path.From.y-path.To.y))/7f;
                wait /= speed;
                effect.CreateEffectOnMapRoot(throwEffect, path.From.x, path.From.y, effectObj =>
                {
                    if(rotate){
                        DIRECTION dir = DirectionHelper.CalcDirectionLong(path.From,path.To);
                        effectObj.transform.Rotate(0f,0f, -180f - dir.ToNumber() * 45f);
                    }
                    
                    
                    // The tween target is in map-root space: x × cell width, with y negated
                    // because grid rows grow downward.
                    float grid_width = MonoSingleton<GameManager>.instance.MC_WIDTH;
                    TweenPosition.Begin(effectObj, wait, new UnityEngine.Vector3((path.To.x) * grid_width, -(path.To.y) * grid_width));
                    UnityEngine.Object.Destroy(effectObj, wait);
                    POINT toPos = path.To;
                    if (hitEffect != null)
                    {
                        effect.Delay(wait, () =>
                        {                             

                            effect.CreateEffectOnMapRoot(hitEffect, toPos.x , toPos.y);
                        });
                    }
                    maxWait = Math.Max(wait, maxWait);
                });
            }

            if (sound != null)
            {
                SoundManager.PlaySE(sound);
            }
            // Adds a fixed 0.1 s after the longest flight, on top of delay.
            return maxWait + 0.1f + delay;

        }

        /// <summary>
        /// Each tile in Path lights up after Manhattan distance × 0.1/speed seconds, giving a
        /// diamond-shaped ripple from scope.From. A tile at (3,1) seen from (1,1) has distance 2
        /// and starts at 0.2 s.
        /// </summary>
        public static float ShowRoomEffect(SpecialScope scope, string effectName = null, float speed = -1, string sound = null, float delay = -1)
        {
            GameEffectCreator effect = GameEffectCreator.instance;
            if (delay == -1f)
            {
                delay = 0f;
            }
            if (speed == -1f)
            {
                speed = 1f;
            }
            if (effectName == null)
            {
                effectName = "23_EffectFloorFlash";
            }
            float maxWait = 0f;
            foreach (POINT pos in scope.Path)
            {
                int dist = Math.Abs(scope.From.x - pos.x) + Math.Abs(scope.From.y - pos.y);
                float w = dist * 0.1f / speed;
                POINT tmp = pos;
                effect.Delay(w, () =>
                {
                        effect.CreateEffectOnMapRoot(effectName, tmp.x, tmp.y, Vector3.one);
                });
                maxWait = Math.Max(w, maxWait);

            }
            if(sound != null){
                SoundManager.PlaySE(sound);
            }
            return maxWait + delay;
        }

        /// <summary>
        /// Works like ShowRoomEffect but uses Chebyshev distance, so the ripple spreads in square
        /// rings. A tile at (2,3) seen from (1,1) starts at 0.2 s, against 0.3 s with Manhattan
        /// distance.
        /// </summary>
        public static float ShowAroundEffect(SpecialScope scope, string effectName = null, float speed = -1, string sound = null, float delay = -1)
        {

            GameEffectCreator effect = GameEffectCreator.instance;
            if (delay == -1f)
            {
                delay = 0f;
            }
            if (speed == -1f)
            {
                speed = 1f;
            }
            if (effectName == null)
            {
                effectName = "23_EffectFloorFlash";
            }
            float maxWait = 0f;
            foreach (POINT pos in scope.Path)
            {
                int dist = Math.Max(Math.Abs(scope.From.x-pos.x),Math.Abs(scope.From.y-pos.y)) ;
                float w = dist * 0.1f / speed;
                POINT tmp = pos;
                effect.Delay(w, () =>
                {
                      effect.CreateEffectOnMapRoot(effectName, tmp.x, tmp.y, Vector3.one);
                });
                maxWait = Math.Max(w,maxWait);

            }
            if(sound != null){
                SoundManager.PlaySE(sound);
            }
            return maxWait + delay;

        }

        /// <summary>
        /// Fills the screen on the effect root, not on map tiles. It builds num rows with columns
        /// at every second x, and row y starts at (y/num)/speed seconds. With num 10 and speed 1
        /// the last row starts at 0.9 s, which is the value added to delay.
        /// </summary>
        public static float ShowTeamWaveEffect(SpecialScope scope,string effectName = null,float speed = -1, int num = -1,string sound = null,float delay = -1)
        {
            GameEffectCreator effect = GameEffectCreator.instance;
            if (delay == -1f)
            {
                delay = 0f;
            }
            if (speed == -1f)
            {
                speed = 1f;
            }
            if (num == -1)
            {
                num = 10;
            }
            if (effectName == null)
            {
                effectName = "23_EffectFloorFlash";
            }
            float maxWait = 0f;
            for (int y = 0; y < num; y++)
            {
                for (int x = 0; x < num; x = x + 2)
                {
                    float pp = 1f * y / num; 
                    float w = pp* 1f / speed;
                    float ty = y;
                    float tx = x;
                    effect.Delay(w, () =>
                    {
                        effect.CreateEffectOnEffectRoot(effectName, obj =>
                        {
                            // x = (-0.5 + (y%2 + x)/num) × 640, so odd rows shift by one column to
                            // stagger; y = (0.5 - y/num) × 1200. Both get ±30 of random jitter,
                            // and the vertical position is multiplied by TeamDir. For num 10, row
                            // 0 and column 0 land near (-320, 600 × TeamDir).
                            Vector3 pos = new Vector3(((-0.5f) + (ty % 2f + tx) / (num)) * 640f + UnityEngine.Random.Range(-30f,30f),
                                                        ((0.5f - pp) * 1200f  + UnityEngine.Random.Range(-30f,30f)) * scope.TeamDir);
                            obj.transform.localPosition =  pos;
                        });
                    });
                    maxWait = Math.Max(w, maxWait);

                }
            }

            if(sound != null){
                SoundManager.PlaySE(sound);
            }
            return maxWait + delay;
        }

        /// <summary>
        /// Shows one effect on the effect root, rotated by 90 - TeamDir × 90 degrees. TeamDir 1
        /// gives 0° and -1 gives 180°. Only delay is returned.
        /// </summary>
        public static float ShowTeamRotateEffect(SpecialScope scope, string effectName = null, string sound = null, float delay = -1)
        {
            GameEffectCreator effect = GameEffectCreator.instance;
            if (effectName == null)
            {
                effectName = "72_EffectMagicWand";
            }
            if (delay == -1f)
            {
                delay = 0f;
            }
            
            int dir = - scope.TeamDir * 90;
            effect.CreateEffectOnEffectRoot(effectName,effectObj => {
                effectObj.transform.Rotate(0,0,90+dir);
            });

            if(sound != null){
                SoundManager.PlaySE(sound);
            }
            return delay;
        }

        /// <summary>
        /// Queues a "P152" command carrying the effect parameters instead of drawing anything now;
        /// the command queue plays it later, in order with other queued commands.
        /// </summary>
        public static void ShowEffect(POINT position, string effect = null, string sound = null, float waitDelay = -1f, string message = null)
        {
            COMMAND.Helper.Add(new COMMAND.DATA("P152"){
                fromPosition = new POINT(position),
                obj = new ShowEffectParam(){
                    EffectName = effect,
                    SoundName = sound,
                    Delay = waitDelay,
                    Message = message
                }
            });
        }


        /// <summary>
        /// Queues a "P199" screen-flash command with the colour string and frame count; like
        /// ShowEffect, nothing is drawn immediately.
        /// </summary>
        public static void ShowFlashScreen(string rgba, int frame, string effectName = null, string soundName = null, float delay = -1f)
        {
            Helper.Add(new COMMAND.DATA("P199")
            {
                obj = new FlashScreenParam()
                {
                    EffectName = effectName,
                    SoundName = soundName,
                    RGBA = rgba,
                    Frame = frame,
                    Delay = delay
                }
            });
        }


        /// <summary>
        /// Packs the arguments into a JSON object keyed by their position. For example, ("X", "a",
        /// "b") queues X with {"0":"a","1":"b"}. The trailing comma is cut off by the Substring
        /// call, and with no arguments the payload is "{}".
        /// </summary>
        public static void ShowMessage(string messageCode, params string[] strs)
        {
            StringBuilder sb = new StringBuilder();

            int i = 0;
            foreach (string s in strs)
            {
                sb.Append("\"").Append(i).Append("\":\"").Append(s).Append("\",");
                i++;
            }
            string p = sb.ToString();
            COMMAND.DATA data = new COMMAND.DATA(messageCode, "{" + p.Substring(0,Math.Max(0,p.Length-1)) + "}");
            COMMAND.Helper.Add(data);
        }
        /**
          *	勇気連鎖数が一致するかどうか
          */
        public static bool CheckNeedBrave(int needBrave){

          // Returns true when the player's current chain count is at least needBrave; for example,
          // needBrave 3 passes with a count of 3 or more.
          if(PlayerManager.Instance.playerClass.braveChainCount >= needBrave){
            return true;
          }

          return false;
        }


        /// <summary>
        /// For each public instance field of K, writes the parent's value into the field of T that
        /// has the same name. This requires T to declare or inherit every such field, as a subclass
        /// of K does. Reference-type fields end up shared between the two objects, and properties
        /// are not touched.
        /// </summary>
        public static T copyFieldsToInheritedClass<T, K>(T child, K parent)
        {
          
            Type semilarType = typeof(T);
            Type propertyType = typeof(K);
            FieldInfo[] fi = propertyType.GetFields(BindingFlags.Instance | BindingFlags.Public);

            foreach (FieldInfo field in fi)
            {

                FieldInfo f1 = semilarType.GetField(field.Name);
                f1.SetValue(child, field.GetValue(parent));
            }
            return child;
        }

		/// <summary>
		/// For each public property of T that is both readable and writable, reads the value by
		/// name from `from` and writes it to target. Because the properties are looked up on T, the
		/// call relies on `from` exposing each of them under the same name.
		/// </summary>
		public static T CopyProperties<T, F>(T target, F from) where T : Special where F : Special
		{
			Type t = typeof(T);
			PropertyInfo[] porperties = t.GetProperties();

			foreach (PropertyInfo p in porperties)
			{
				if (!p.CanWrite || !p.CanRead)
					continue;

				t.InvokeMember(p.Name, BindingFlags.SetProperty, null, target, new object[] { 
				t.InvokeMember(p.Name, BindingFlags.GetProperty, null, from, null) });
			}

			return target;
		}
		/**
		 * 床ダメージと状態異常現象
		 * */
		public static void ExecuteFloorDamageAndStatus(Special fromSpecial , Special changeStatus,CharacterData target){
			// Does nothing outside the "03_Game" scene and for any target that is not the player.
			if(DfangUtil.GetSceneName() != "03_Game"){
				return;
			}
			if(target.Type != CharacterType.Player){
				return;
			}
			// Builds the protection key: Rust maps to "FLOORACID", and other classes become
			// "FLOOR" plus the upper-cased class name, such as "FLOORPOISON" for Poison. Being
			// protected by "FLOORALL" or by that key queues "P194" and skips both the damage and
			// the status.
			string status = changeStatus is Specials.Rust ? "FLOORACID" : string.Format("FLOOR{0}",changeStatus.GetType().Name).ToUpper();
			if (target.IsProtected("FLOORALL",false) || target.IsProtected(status,false))
			{
				Helper.Add("P194");
				return;
			}

			// Damage is dealt only when fromSpecial has a positive amount or max-HP rate. A new
			// floor_damage_attribute first receives fromSpecial's fields, then its properties, and
			// is then applied to the target.
			if (fromSpecial.amount > 0 || fromSpecial.targetMaxHpRate > 0)
			{
				Specials.floor_damage_attribute floor = new Specials.floor_damage_attribute();
				floor = SpecialUtil.copyFieldsToInheritedClass<Specials.floor_damage_attribute ,Special>(floor,fromSpecial);
				floor = SpecialUtil.CopyProperties<Specials.floor_damage_attribute ,Special>(floor,fromSpecial);
				floor.EffectToCharacter(target);	
			}
			// The status is applied only if the target survived the damage. Because the copy uses
			// Special for both type arguments, fromSpecial's Special-level public fields overwrite
			// those on changeStatus, while fields declared only on its subclass are left as they
			// were.
			if (!target.IsDead)
			{
				changeStatus = SpecialUtil.copyFieldsToInheritedClass<Special,Special>(changeStatus,fromSpecial);
				changeStatus.EffectToCharacter(target);
				changeStatus.SetScope(fromSpecial.Scope);
			}
		}


        /// <summary>
        /// Maps an element type to the SpecialID of its status special by creating a fresh instance
        /// on each call. DEEPSLEEP maps to Sleep and WEAKENDED maps to Rust, and any unlisted type
        /// returns string.Empty.
        /// </summary>
        public static string GetSpecialID(ELEMENT.TYPE element){

			switch (element)
			{
				case ELEMENT.TYPE.BIND:
					return new Specials.Bind().SpecialID;
				case ELEMENT.TYPE.BLIND:
					return new Specials.Blind().SpecialID;
				case ELEMENT.TYPE.CONFUSE:
					return new Specials.Confuse().SpecialID;
				case ELEMENT.TYPE.DEEPSLEEP:
					return new Specials.Sleep().SpecialID;
				case ELEMENT.TYPE.HALLUCINATORY:
					return new Specials.Hallucinatory().SpecialID;
				case ELEMENT.TYPE.HASTE:
					return new Specials.Haste().SpecialID;
				case ELEMENT.TYPE.INVINCIBLE:
					return new Specials.Invincible().SpecialID;
				case ELEMENT.TYPE.INVISIBLE:
					return new Specials.Invisible().SpecialID;
				case ELEMENT.TYPE.KEEPBRAVE:
					return new Specials.KeepBrave().SpecialID;
				case ELEMENT.TYPE.POISON:
					return new Specials.Poison().SpecialID;
				case ELEMENT.TYPE.POWERUP:
					return new Specials.Powerup().SpecialID;
				case ELEMENT.TYPE.PROTECT:
					return new Specials.Protect().SpecialID;
				case ELEMENT.TYPE.SEAL:
					return new Specials.Seal().SpecialID;
				case ELEMENT.TYPE.SILENCE:
					return new Specials.Silence().SpecialID;
				case ELEMENT.TYPE.SLEEP_PARALYSIS:
					return new Specials.SleepParalysis().SpecialID;
				case ELEMENT.TYPE.SLOW:
					return new Specials.Slow().SpecialID;
				case ELEMENT.TYPE.WEAKENDED:
					return new Specials.Rust().SpecialID;
			}
			return string.Empty;
		}
    }
}
