using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds SoundManager for Lua scripts: the BGM and sound effects, and their volumes.
/// </summary>
public class Lua_SoundManager : LuaObject {
	/// <summary>
	/// Every binding returns a leading true and then its values, and the count it returns includes
	/// that flag. Here 2 means the flag plus the new SoundManager.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			SoundManager o;
			o=new SoundManager();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			// Any exception is turned into a Lua error by error(l,e) instead of escaping the
			// native callback. Each binding below repeats this catch for that reason.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Bind(IntPtr l) {
		try {
			// Instance bindings read self at stack index 1, so Lua must call them with colon
			// syntax and the first real argument sits at index 2.
			SoundManager self=(SoundManager)checkSelf(l);
			self.Bind();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetSoundList(IntPtr l) {
		try {
			SoundManager self=(SoundManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			// The SoundList comes back after the success flag, so Lua receives true and then the
			// list.
			Master.SoundList ret=self.GetSoundList(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int LoadAudioClipAsync(IntPtr l) {
		try {
			SoundManager self=(SoundManager)checkSelf(l);
			Master.SoundList a1;
			checkType(l,2,out a1);
			System.Action<UnityEngine.AudioClip> a2;
			// The Lua function at index 3 is wrapped as an Action<AudioClip> and handed to
			// LoadAudioClipAsync. That method decides when the function runs and whether it runs
			// at all.
			LuaDelegation.checkDelegate(l,3,out a2);
			self.LoadAudioClipAsync(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PreloadAsync(IntPtr l) {
		try {
			SoundManager self=(SoundManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			self.PreloadAsync(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// A name ending in _s is registered as a static member. No self is read, so the first argument
	/// is at index 1 and Lua calls it on the SoundManager table.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayBGM_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			SoundManager.PlayBGM(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlayBGMdeley_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			// The second argument is read as a Single, so a fractional Lua number keeps its
			// fraction to float precision.
			System.Single a2;
			checkType(l,2,out a2);
			SoundManager.PlayBGMdeley(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlaySE_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			SoundManager.PlaySE(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PlaySEdeley_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Single a2;
			checkType(l,2,out a2);
			System.Action a3;
			// The Lua function must come third, after the string and the Single. Any other order
			// fails checkType or checkDelegate and raises a Lua error.
			LuaDelegation.checkDelegate(l,3,out a3);
			SoundManager.PlaySEdeley(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Play_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Single a2;
			checkType(l,2,out a2);
			SoundManager.Play(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsPlayBGM_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			// Lua receives two values here: true for success, then whether IsPlayBGM holds.
			System.Boolean ret=SoundManager.IsPlayBGM(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StopBGM_s(IntPtr l) {
		try {
			System.Single a1;
			checkType(l,1,out a1);
			SoundManager.StopBGM(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FadeoutBGM_s(IntPtr l) {
		try {
			System.Single a1;
			checkType(l,1,out a1);
			SoundManager.FadeoutBGM(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StopSE_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			SoundManager.StopSE(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PauseBGM_s(IntPtr l) {
		try {
			// The bool comes first and the string second. Swapping them in Lua fails the type
			// check before PauseBGM is called.
			System.Boolean a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			SoundManager.PauseBGM(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetSqueeze_s(IntPtr l) {
		try {
			SoundManager.ResetSqueeze();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetVolumeBGM_s(IntPtr l) {
		try {
			System.Single a1;
			checkType(l,1,out a1);
			SoundManager.SetVolumeBGM(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetVolumeSE_s(IntPtr l) {
		try {
			System.Single a1;
			checkType(l,1,out a1);
			SoundManager.SetVolumeSE(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetVolumeVOICE_s(IntPtr l) {
		try {
			System.Single a1;
			checkType(l,1,out a1);
			SoundManager.SetVolumeVOICE(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetVolume_s(IntPtr l) {
		try {
			System.Single a1;
			checkType(l,1,out a1);
			ExcelSoundLists.OVERLAP_TYPE a2;
			// checkEnum reads index 2 as an OVERLAP_TYPE, so Lua passes the enum's value rather
			// than a name string.
			checkEnum(l,2,out a2);
			SoundManager.SetVolume(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DefaultVolumes(IntPtr l) {
		try {
			SoundManager self=(SoundManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.DefaultVolumes);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DefaultVolumes(IntPtr l) {
		try {
			SoundManager self=(SoundManager)checkSelf(l);
			// The setter replaces the whole dictionary that self holds. Entries are not merged
			// into the existing one.
			System.Collections.Generic.Dictionary<ExcelSoundLists.VOLUME_TYPE,System.Single> v;
			checkType(l,2,out v);
			self.DefaultVolumes=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_VolumeBgm(IntPtr l) {
		try {
			SoundManager self=(SoundManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.VolumeBgm);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_VolumeBgm(IntPtr l) {
		try {
			SoundManager self=(SoundManager)checkSelf(l);
			System.Single v;
			// Property setters take the new value at index 2, after self. If the type check fails,
			// the exception comes before the assignment, so the old value stays.
			checkType(l,2,out v);
			self.VolumeBgm=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_VolumeSe(IntPtr l) {
		try {
			SoundManager self=(SoundManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.VolumeSe);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_VolumeSe(IntPtr l) {
		try {
			SoundManager self=(SoundManager)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.VolumeSe=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_VolumeVoice(IntPtr l) {
		try {
			SoundManager self=(SoundManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.VolumeVoice);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_VolumeVoice(IntPtr l) {
		try {
			SoundManager self=(SoundManager)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.VolumeVoice=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MuteFlag(IntPtr l) {
		try {
			SoundManager self=(SoundManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.MuteFlag);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_MuteFlag(IntPtr l) {
		try {
			SoundManager self=(SoundManager)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.MuteFlag=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_squeezeBGMVolume(IntPtr l) {
		try {
			SoundManager self=(SoundManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.squeezeBGMVolume);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_squeezeBGMVolume(IntPtr l) {
		try {
			SoundManager self=(SoundManager)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.squeezeBGMVolume=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// reg fills the SoundManager type table. A binding written above but left out of this list
	/// cannot be reached from Lua.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"SoundManager");
		addMember(l,Bind);
		addMember(l,GetSoundList);
		addMember(l,LoadAudioClipAsync);
		addMember(l,PreloadAsync);
		addMember(l,PlayBGM_s);
		addMember(l,PlayBGMdeley_s);
		addMember(l,PlaySE_s);
		addMember(l,PlaySEdeley_s);
		addMember(l,Play_s);
		addMember(l,IsPlayBGM_s);
		addMember(l,StopBGM_s);
		addMember(l,FadeoutBGM_s);
		addMember(l,StopSE_s);
		addMember(l,PauseBGM_s);
		addMember(l,ResetSqueeze_s);
		addMember(l,SetVolumeBGM_s);
		addMember(l,SetVolumeSE_s);
		addMember(l,SetVolumeVOICE_s);
		addMember(l,SetVolume_s);
		// The trailing true registers an instance property. Lua reads and writes it on an object,
		// not on the type table.
		addMember(l,"DefaultVolumes",get_DefaultVolumes,set_DefaultVolumes,true);
		addMember(l,"VolumeBgm",get_VolumeBgm,set_VolumeBgm,true);
		addMember(l,"VolumeSe",get_VolumeSe,set_VolumeSe,true);
		addMember(l,"VolumeVoice",get_VolumeVoice,set_VolumeVoice,true);
		addMember(l,"MuteFlag",get_MuteFlag,set_MuteFlag,true);
		addMember(l,"squeezeBGMVolume",get_squeezeBGMVolume,set_squeezeBGMVolume,true);
		// Lookups that miss in this table continue in the MonoAutoSingleton<SoundManager> table
		// given as the parent.
		createTypeMetatable(l,constructor, typeof(SoundManager),typeof(MonoAutoSingleton<SoundManager>));
	}
}
