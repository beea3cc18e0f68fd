using System;
using UniRx;
using UnityEngine;

/// <summary>
/// Runs the Lua table named luaClassName as this object's behaviour: its functions are called
/// by name ("{luaClassName}.{method}") with the arguments given.
/// </summary>
public class LuaBehavihour : MonoBehaviour
{
    public string luaClassName;

    /// <summary>
    /// Lets the script set itself up ("{luaClassName}.OnEnable" with this behaviour).
    /// </summary>
    public void OnEnable()
    {
        ScriptMachine.Instance.ExecuteSafe(luaClassName + ".OnEnable", this);
    }

    /// <summary>
    /// Runs the method as a Lua thread; sends once and completes when it ends.
    /// </summary>
    public IObservable<object> CallMethodThread(string method, params object[] args)
    {
        return ScriptMachine.ExecuteThreadWithFunctionName(luaClassName + "." + method, args);
    }
}
