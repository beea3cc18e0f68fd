using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds DebugPanel for Lua scripts, so a script can open a debug panel and add buttons to it.
/// </summary>
public class Lua_DebugPanel : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			DebugPanel o;
			o=new DebugPanel();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Create_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			UnityEngine.GameObject a2;
			checkType(l,2,out a2);
			DebugPanel ret=DebugPanel.Create(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddButton(IntPtr l) {
		try {
			// Argument 1 is the instance itself, so the button text is argument 2 and its callback
			// argument 3.
			DebugPanel self=(DebugPanel)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Action a2;
			LuaDelegation.checkDelegate(l,3,out a2);
			self.AddButton(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Show(IntPtr l) {
		try {
			DebugPanel self=(DebugPanel)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			self.Show(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Close(IntPtr l) {
		try {
			DebugPanel self=(DebugPanel)checkSelf(l);
			self.Close();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_TitleLabel(IntPtr l) {
		try {
			DebugPanel self=(DebugPanel)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.TitleLabel);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_TitleLabel(IntPtr l) {
		try {
			DebugPanel self=(DebugPanel)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.TitleLabel=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_OnClose(IntPtr l) {
		try {
			DebugPanel self=(DebugPanel)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.OnClose);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_OnClose(IntPtr l) {
		try {
			DebugPanel self=(DebugPanel)checkSelf(l);
			System.Action v;
			// op 0 replaces the handler, 1 adds it and 2 removes it; any other value leaves
			// OnClose unchanged yet still reports success.
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.OnClose=v;
			else if(op==1) self.OnClose+=v;
			else if(op==2) self.OnClose-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_HistoryCount(IntPtr l) {
		try {
			DebugPanel self=(DebugPanel)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.HistoryCount);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_HistoryCount(IntPtr l) {
		try {
			DebugPanel self=(DebugPanel)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.HistoryCount=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"DebugPanel");
		addMember(l,Create_s);
		addMember(l,AddButton);
		addMember(l,Show);
		addMember(l,Close);
		// true registers these as instance properties, read and written through a DebugPanel
		// value, unlike the static Create.
		addMember(l,"TitleLabel",get_TitleLabel,set_TitleLabel,true);
		addMember(l,"OnClose",get_OnClose,set_OnClose,true);
		addMember(l,"HistoryCount",get_HistoryCount,set_HistoryCount,true);
		// Giving MonoBehaviour as the base type lets Lua reach members bound for it through a
		// DebugPanel.
		createTypeMetatable(l,constructor, typeof(DebugPanel),typeof(UnityEngine.MonoBehaviour));
	}
}
