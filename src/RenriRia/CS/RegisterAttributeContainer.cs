/*
 * Maps string keys to classes marked with a RegisterAttribute and creates instances by key. On
 * first use it scans every type in the executing assembly and records each key of each matching
 * attribute; creation then calls the found type's parameterless constructor.
 */
namespace RenriRia.CS {
	using System;
	using System.Collections.Generic;
	using System.Reflection;

	public class NotRegisterdClass : Exception {
		public NotRegisterdClass(string message) : base(message) {
		}
	}

	/// <summary>
	/// 便宜上クラスではなく関数にしている
	/// </summary>
	public class RegisterAttributeContainer<T, ATTR> where T : class where ATTR : RegisterAttribute {
		private static Dictionary<string, Type> registry;
		public static T CreateEmptyObject(string key) {
			RegisterAll();
			if (!registry.ContainsKey(key)) throw new NotRegisterdClass("not found '" + key + "' in " + typeof(T).Name);

			// Returns null if the registered type is not a T.
			return registry[key].InvokeMember(string.Empty, BindingFlags.CreateInstance, null, null, null) as T;
		}

		private static void RegisterAll() {
			if (registry != null) return;
			registry = new Dictionary<string, Type>();

			Assembly asm = Assembly.GetExecutingAssembly();
			foreach (var i in asm.GetTypes()) {
				foreach (var j in i.GetCustomAttributes(false)) {
					var v = j as ATTR;
					if (v != null) {
						foreach (var k in v.Keys) {
							// A key claimed by two types keeps whichever type is scanned last.
							registry[k] = i;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// キーとしてstringを取り、クラスの属性や生成コードなどをカプセル化するのに使う
	/// </summary>
	public class RegisterAttribute : Attribute {
		public RegisterAttribute(params string[] keys) {
			this.Keys = keys;
		}

		public string[] Keys { get; private set; }
	}
}
