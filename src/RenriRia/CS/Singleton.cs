/*
 * Creates one shared instance of T on first use and hands it to SingletonRepository under the
 * type's short name. T must have no public constructor; otherwise the first access throws instead
 * of creating anything.
 */
using System;
using System.Reflection;

namespace RenriRia.CS {
/// <summary>
/// 型引数のクラスのインスタンスを一つだけ生成して返す。
/// 型引数のクラスがpublicコンストラクタを持つ場合は、生成時点で例外をスローする。
/// </summary>
/// <typeparam name="T"></typeparam>
public class Singleton<T>
	where T : class
{
	// インスタンス
	static private T instance;

	public Singleton(){}

	// 生成・取得
	static private Object initLock = new Object();
	static public T GetInstance() { // 必要になった時にinstance生成
		// Checking before the lock lets later calls skip locking; CreateInstance checks again
		// inside the lock so that two racing threads create only one instance.
		if (instance == null) {
			CreateInstance();
		} return instance;
	}
	public static T Instance { get { return GetInstance(); } }
	private static void CreateInstance() {
		lock (initLock) {
			// インスタンス未設定の時
			if (instance == null) {
				// ENSURE: クラスはprivateコンストラクタを保持する
				Type type = typeof(T);
				// GetConstructors returns only public instance constructors, so a private or
				// protected constructor passes this check.
				ConstructorInfo[] ctors = type.GetConstructors();
				if (ctors.Length > 0) {
					string msg = String.Format("{0} has at least one accesible ctor making it impossible to enforce singleton behaviour", type.Name);
					throw new InvalidOperationException(msg);
				}
				// The true argument lets Activator call the nonpublic parameterless constructor.
				instance = (T) Activator.CreateInstance(type, true); // シングルトンセットをする
				SingletonRepository.SetInstance(typeof(T).Name, instance);
			} // if
		} // lock
	} // CreateInstance
} // Singleton
} // RenriRia.CS
