using UnityEngine;
using TmxFileSystem.LoadSave;
using TmxFileSystem.Logging;
using RogueLib.Extensions;
using RogueLib.LOADSAVE;
using RogueLib.MAP.Generator;
using RogueLib.COMMAND;
using SLua;

/// @ingroup Rougelib
namespace RogueLib
{
    /// <summary>
    /// メインループ
    /// </summary>
	public enum MAINLOOP
	{
        // 未使用
        NONE = 0x00000000,
        // 実行
		RUN,
        // 一時停止
        PAUSE,
	};
}
