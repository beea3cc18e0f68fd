using System.Collections.Generic;

/// <summary>
/// The singletons made by RenriRia.CS.Singleton, by type name, for Lua.
/// </summary>
public class SingletonRepository {
	private static Dictionary<string, object> instances = new Dictionary<string, object>();

	public static void SetInstance(string name, object instance) {
		instances[name] = instance;
	}

	public static object GetInstance(string name) {
		object instance;
		instances.TryGetValue(name, out instance);
		return instance;
	}
}
