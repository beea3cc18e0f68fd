/*
 * Keeps the dungeon's random generator behind static accessors on a MonoBehaviour singleton. Awake
 * records the instance, which the accessors need before use. Random creates a generator with seed
 * 0 and count 0 if InitializeRandom has not been called yet.
 */
using UnityEngine;
using SLua;
using Pixelplacement;
namespace RogueLib
{
    /// <summary>
    /// Marks the class for SLua's Lua bindings.
    /// </summary>
    [CustomLuaClass]
    public class RogueDataManager : MonoBehaviour
    {
        //=====================================
        // ▼ここからダンジョン内で使用する乱数インスタンスの取得
        //=====================================
        //ダンジョンを出ない限りシードは固定

        static RogueDataManager instance = null;
        /// <summary>
        /// シングルトンで取得
        /// </summary>
        public static RogueDataManager Instance
        {
            get
            {
                return instance;
            }
        }
        /// <summary>
        /// ダンジョン内のフロア移動毎に変化するランダム値
        /// </summary>
        public static Random.RandomXS Random
        {
            get
            {
                // Lazy fallback when no seed has been set.
                if(instance.randLib == null)
                {
                    instance.InitializeRandom(0,0);
                }
                return instance.randLib;
            }
        }
        Random.RandomXS randLib;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Replaces the generator on each call, so later Random reads follow the new seed and
        /// count.
        /// </summary>
        public Random.RandomXS InitializeRandom(int seed,int count)
        {
            randLib = new Random.RandomXS(seed, count);
            return randLib;
        }
    }
}
