/// <summary>
/// Exposes RogueLib.EnemyDecisionData to Lua scripts through SLua: a constructor, three instance
/// methods, and get/set callbacks for its public fields. Each callback reads its receiver from
/// stack slot 1 with checkSelf and any further arguments from slot 2 onward. It then calls or
/// assigns on the C# object, pushes true followed by any result, and returns the number of values
/// pushed. Exceptions are caught and turned into a Lua error by LuaObject.error. reg builds the
/// type table, attaches the members and creates the metatable, and that table is how Lua reaches
/// these callbacks.
/// </summary>
public class Lua_RogueLib_EnemyDecisionData : SLua.LuaObject {
	/// <summary>
	/// Empty instance constructor; every callback below is static and works only through the Lua
	/// state pointer it is given, so instances of this wrapper carry no state.
	/// </summary>
	public Lua_RogueLib_EnemyDecisionData() {
	}
	/// <summary>
	/// The attribute marks the method as a native-callable callback of the Lua C function type.
	/// Ahead-of-time compiled Mono and IL2CPP builds need this before a managed static method can
	/// be handed to native code as a function pointer, and every callback here carries it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData o;
			o=new RogueLib.EnemyDecisionData();
			// The leading true is the success marker that this SLua calling pattern puts ahead of
			// any result, and the new object follows it, so order matters.
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			// The count must match what was pushed: true plus the object gives 2, and adding
			// another pushed value means raising this number with it.
			return 2;
		}
		catch(System.Exception e) {
			// LuaObject.error turns the caught exception into a Lua error, and its return value
			// becomes this callback's result, so no managed exception leaves the callback.
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int GatherInformation(System.IntPtr l) {
		try {
			// checkSelf reads slot 1, and the cast throws InvalidCastException if that slot holds
			// an object of another type; the catch below reports it to Lua.
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			RogueLib.EnemyClass a1;
			// The generic checkType fills a1 from slot 2; if it throws, control jumps to the catch
			// and GatherInformation is never called with a partly read argument list.
			SLua.LuaObject.checkType<RogueLib.EnemyClass>(l,2,out a1);
			RogueLib.CharacterData a2;
			SLua.LuaObject.checkType<RogueLib.CharacterData>(l,3,out a2);
			// Any return value of GatherInformation is not pushed. Lua receives only the success
			// marker, so a script that needs state afterwards reads it through the field getters
			// registered in reg.
			self.GatherInformation(a1,a2);
			// Only the success marker is pushed, hence a count of 1, unlike the constructor and
			// getters, which push a second value.
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int CancelBootSkill(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.Boolean a1;
			// The checkType overload chosen for System.Boolean reads slot 2 as a boolean into a1.
			SLua.LuaObject.checkType(l,2,out a1);
			self.CancelBootSkill(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int SetOption(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.String a1;
			// The string is read before SetOption runs, so a failed read leaves the object
			// unchanged.
			SLua.LuaObject.checkType(l,2,out a1);
			self.SetOption(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_directionAttackDirect(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			// Enums cross the boundary as integers: the field is cast to int and pushed with
			// pushEnum, so Lua receives the underlying number of the DIRECTION member, not its
			// name.
			SLua.LuaObject.pushEnum(l,(int)self.directionAttackDirect);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_directionAttackDirect(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			RogueLib.DIRECTION v;
			// checkEnum converts slot 2 back to a DIRECTION. The field is assigned only after this
			// returns, so a failed conversion keeps the previous direction.
			SLua.LuaObject.checkEnum<RogueLib.DIRECTION>(l,2,out v);
			self.directionAttackDirect=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_directionAttackSkill(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushEnum(l,(int)self.directionAttackSkill);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_directionAttackSkill(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			RogueLib.DIRECTION v;
			SLua.LuaObject.checkEnum<RogueLib.DIRECTION>(l,2,out v);
			self.directionAttackSkill=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_bootSkillCommand(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.bootSkillCommand);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_bootSkillCommand(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.String v;
			SLua.LuaObject.checkType(l,2,out v);
			self.bootSkillCommand=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_bootSkillSound(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.bootSkillSound);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_bootSkillSound(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.String v;
			SLua.LuaObject.checkType(l,2,out v);
			self.bootSkillSound=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_bootSkillName(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.bootSkillName);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_bootSkillName(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.String v;
			SLua.LuaObject.checkType(l,2,out v);
			self.bootSkillName=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_bootSkillRate(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.bootSkillRate);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_bootSkillRate(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.bootSkillRate=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_bootSkillOption(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.bootSkillOption);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_bootSkillOption(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.bootSkillOption=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_bootSkillHaveNothingToDoWithPlayerView(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.bootSkillHaveNothingToDoWithPlayerView);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_bootSkillHaveNothingToDoWithPlayerView(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.bootSkillHaveNothingToDoWithPlayerView=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_bootSkillHaveNothingToDoWithPlayerAdjoin(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.bootSkillHaveNothingToDoWithPlayerAdjoin);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_bootSkillHaveNothingToDoWithPlayerAdjoin(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.bootSkillHaveNothingToDoWithPlayerAdjoin=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_isCounterAttackFlag(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.isCounterAttackFlag);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_isCounterAttackFlag(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.isCounterAttackFlag=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_isCheckAttackFlag(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.isCheckAttackFlag);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_isCheckAttackFlag(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.isCheckAttackFlag=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_distanceToPlayer(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.distanceToPlayer);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_distanceToPlayer(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.distanceToPlayer=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_rangeToPlayer(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.rangeToPlayer);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_rangeToPlayer(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			SLua.LuaObject.checkType(l,2,out v);
			self.rangeToPlayer=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_isSameRoomFlag(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.isSameRoomFlag);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_isSameRoomFlag(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.isSameRoomFlag=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_isLineOfFireForPlayerOnly(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.isLineOfFireForPlayerOnly);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_isLineOfFireForPlayerOnly(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.isLineOfFireForPlayerOnly=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_isLineOfFireForPlayerAndEnemy(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.isLineOfFireForPlayerAndEnemy);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_isLineOfFireForPlayerAndEnemy(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.isLineOfFireForPlayerAndEnemy=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_isTargetViewFlag(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.isTargetViewFlag);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_isTargetViewFlag(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.isTargetViewFlag=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_isKeepDistanceMode(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.isKeepDistanceMode);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_isKeepDistanceMode(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.Int32 v;
			// The Int32 overload of checkType is used here, matching the field's integer type, so
			// scripts must assign a number.
			SLua.LuaObject.checkType(l,2,out v);
			self.isKeepDistanceMode=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_isLockBootSkill(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.isLockBootSkill);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_isLockBootSkill(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.isLockBootSkill=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_isSpecialBootSkill(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.isSpecialBootSkill);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_isSpecialBootSkill(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.isSpecialBootSkill=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_isBootSkill(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.isBootSkill);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_isAttack(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.isAttack);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_isAttack(System.IntPtr l) {
		try {
			RogueLib.EnemyDecisionData self=(RogueLib.EnemyDecisionData)SLua.LuaObject.checkSelf(l);
			System.Boolean v;
			SLua.LuaObject.checkType(l,2,out v);
			self.isAttack=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	/// <summary>
	/// Builds the Lua side of the type for the given state. The steps must stay in this order: open
	/// the table, add the members, then create the metatable.
	/// </summary>
	static public void reg(System.IntPtr l) {
		// getTypeTable opens the table named "RogueLib.EnemyDecisionData", and the addMember calls
		// below fill it, so it has to come first.
		SLua.LuaObject.getTypeTable(l,"RogueLib.EnemyDecisionData");
		// Method members are added without an explicit name string, so SLua uses the callback's
		// own method name as the Lua-visible name. Renaming one of these static methods changes
		// what scripts must call.
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(GatherInformation));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(CancelBootSkill));
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(SetOption));
		// Field members get a Lua name, a getter and a setter. The name string, not the C# field,
		// decides what scripts write, so it must stay in step with the get_ and set_ pair beside
		// it.
		SLua.LuaObject.addMember(l,"directionAttackDirect",new LuaInterface.LuaCSFunction(get_directionAttackDirect),new LuaInterface.LuaCSFunction(set_directionAttackDirect),true);
		SLua.LuaObject.addMember(l,"directionAttackSkill",new LuaInterface.LuaCSFunction(get_directionAttackSkill),new LuaInterface.LuaCSFunction(set_directionAttackSkill),true);
		SLua.LuaObject.addMember(l,"bootSkillCommand",new LuaInterface.LuaCSFunction(get_bootSkillCommand),new LuaInterface.LuaCSFunction(set_bootSkillCommand),true);
		SLua.LuaObject.addMember(l,"bootSkillSound",new LuaInterface.LuaCSFunction(get_bootSkillSound),new LuaInterface.LuaCSFunction(set_bootSkillSound),true);
		SLua.LuaObject.addMember(l,"bootSkillName",new LuaInterface.LuaCSFunction(get_bootSkillName),new LuaInterface.LuaCSFunction(set_bootSkillName),true);
		SLua.LuaObject.addMember(l,"bootSkillRate",new LuaInterface.LuaCSFunction(get_bootSkillRate),new LuaInterface.LuaCSFunction(set_bootSkillRate),true);
		SLua.LuaObject.addMember(l,"bootSkillOption",new LuaInterface.LuaCSFunction(get_bootSkillOption),new LuaInterface.LuaCSFunction(set_bootSkillOption),true);
		SLua.LuaObject.addMember(l,"bootSkillHaveNothingToDoWithPlayerView",new LuaInterface.LuaCSFunction(get_bootSkillHaveNothingToDoWithPlayerView),new LuaInterface.LuaCSFunction(set_bootSkillHaveNothingToDoWithPlayerView),true);
		SLua.LuaObject.addMember(l,"bootSkillHaveNothingToDoWithPlayerAdjoin",new LuaInterface.LuaCSFunction(get_bootSkillHaveNothingToDoWithPlayerAdjoin),new LuaInterface.LuaCSFunction(set_bootSkillHaveNothingToDoWithPlayerAdjoin),true);
		SLua.LuaObject.addMember(l,"isCounterAttackFlag",new LuaInterface.LuaCSFunction(get_isCounterAttackFlag),new LuaInterface.LuaCSFunction(set_isCounterAttackFlag),true);
		SLua.LuaObject.addMember(l,"isCheckAttackFlag",new LuaInterface.LuaCSFunction(get_isCheckAttackFlag),new LuaInterface.LuaCSFunction(set_isCheckAttackFlag),true);
		SLua.LuaObject.addMember(l,"distanceToPlayer",new LuaInterface.LuaCSFunction(get_distanceToPlayer),new LuaInterface.LuaCSFunction(set_distanceToPlayer),true);
		SLua.LuaObject.addMember(l,"rangeToPlayer",new LuaInterface.LuaCSFunction(get_rangeToPlayer),new LuaInterface.LuaCSFunction(set_rangeToPlayer),true);
		SLua.LuaObject.addMember(l,"isSameRoomFlag",new LuaInterface.LuaCSFunction(get_isSameRoomFlag),new LuaInterface.LuaCSFunction(set_isSameRoomFlag),true);
		SLua.LuaObject.addMember(l,"isLineOfFireForPlayerOnly",new LuaInterface.LuaCSFunction(get_isLineOfFireForPlayerOnly),new LuaInterface.LuaCSFunction(set_isLineOfFireForPlayerOnly),true);
		SLua.LuaObject.addMember(l,"isLineOfFireForPlayerAndEnemy",new LuaInterface.LuaCSFunction(get_isLineOfFireForPlayerAndEnemy),new LuaInterface.LuaCSFunction(set_isLineOfFireForPlayerAndEnemy),true);
		SLua.LuaObject.addMember(l,"isTargetViewFlag",new LuaInterface.LuaCSFunction(get_isTargetViewFlag),new LuaInterface.LuaCSFunction(set_isTargetViewFlag),true);
		SLua.LuaObject.addMember(l,"isKeepDistanceMode",new LuaInterface.LuaCSFunction(get_isKeepDistanceMode),new LuaInterface.LuaCSFunction(set_isKeepDistanceMode),true);
		SLua.LuaObject.addMember(l,"isLockBootSkill",new LuaInterface.LuaCSFunction(get_isLockBootSkill),new LuaInterface.LuaCSFunction(set_isLockBootSkill),true);
		SLua.LuaObject.addMember(l,"isSpecialBootSkill",new LuaInterface.LuaCSFunction(get_isSpecialBootSkill),new LuaInterface.LuaCSFunction(set_isSpecialBootSkill),true);
		// Passing null where the other fields pass a set_ callback makes isBootSkill read-only
		// from Lua; this class defines no set_isBootSkill.
		SLua.LuaObject.addMember(l,"isBootSkill",new LuaInterface.LuaCSFunction(get_isBootSkill),null,true);
		SLua.LuaObject.addMember(l,"isAttack",new LuaInterface.LuaCSFunction(get_isAttack),new LuaInterface.LuaCSFunction(set_isAttack),true);
		// createTypeMetatable runs last, after every member is added, and binds the constructor
		// callback and the C# type to the table. This is how a Lua constructor call reaches the
		// constructor callback above.
		SLua.LuaObject.createTypeMetatable(l,new LuaInterface.LuaCSFunction(constructor), typeof(RogueLib.EnemyDecisionData));
	}
}
