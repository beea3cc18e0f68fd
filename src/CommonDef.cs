/*
 * Shared enums, with Species and DialogMode exported to Lua by attribute, plus an interface for
 * cached records keyed by a long id.
 */
using ProtocolBuffers;
using SLua;

[CustomLuaClass]
public enum Species
{
    None = 0,
    Demon = 1,
    God = 2,
    Dragon = 3,
    Spirit = 4,
    Demihuman = 5,
};

[CustomLuaClass]
public enum DialogMode
{
    Info,
    Confirm,
}

public enum SceneChangerState
{
    NONE,
    PROCESSING,
}

public enum WebApiState
{
    NONE,
    LOGINING,
    LOGINED,
}

public interface RecordCacheItem
{
    long GetId();
}
