/*
 * Holds state for a singleton Unity component: two static readonly constants, a per-instance read
 * buffer and two public flags that both default to true.
 */
using UnityEngine;
using System;

namespace RogueLib
{
    /// <summary>データのセーブ・ロード管理</summary>
    public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
    {
        private static readonly byte VERSION = 32;

        private static readonly float NEXT_SAVE_TIME = 10f;

        private ReadBuffer readBuffer = new ReadBuffer();

        public bool isEnableSaveFlag = true;//セーブ処理を行うかどうかを宣言
        /// <summary>
        /// Hidden from the Inspector but still public, so only code changes it.
        /// </summary>
        [HideInInspector]
        public bool isAutoStartFlag = true;

        private static System.Converter<string, int> cal;
        private static System.Action can;

    }
}
