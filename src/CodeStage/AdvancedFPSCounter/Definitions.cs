using ProtocolBuffers;
using SLua;
using System;
using UnityEngine;
namespace CodeStage.AdvancedFPSCounter
{
    #region OperationMode

    /// <summary>
    /// Defines when AFPSCounter should be active for the user.
    /// </summary>
    public enum OperationMode : byte
    {
        /// <summary>
        /// Imitates disabling GameObject with component on it.
        /// </summary>
        Disabled = 0,
        /// <summary>
        /// Works relly in background even if game minimized.
        /// </summary>
        Background = 1,
        /// <summary>
        /// Works only when game active.
        /// </summary>
        Normal = 2
    }

    #endregion

    #region FPSLevel

    /// <summary>
    /// Defines what is the FPS level currently informed by Counter.
    /// </summary>
    public enum FPSLevel : byte
    {
        /// <summary>
        /// Normal FPS : Green color, general color, bucket full of good stuff.
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Warning FPS : Yellow color, should try to make FPS normal to avoid lags visible to user.
        /// </summary>
        Warning = 1,
        /// <summary>
        /// Critical FPS : Red color, awful FPS should be improved for sure.
        /// </summary>
        Critical = 2
    }

    #endregion
}
namespace CodeStage.AdvancedFPSCounter.Labels
{
    #region LabelAnchor

    /// <summary>
    /// Explicit byte values, so reordering members keeps stored numbers unchanged.
    /// </summary>
    public enum LabelAnchor : byte
    {
        UpperLeft = 0,
        UpperRight = 1,
        LowerLeft = 2,
        LowerRight = 3,
        UpperCenter = 4,
        LowerCenter = 5
    }

    #endregion
}
namespace CodeStage.AntiCheat.Common
{
    /// <summary>
    /// Fixed-size byte holders. Fields run in declaration order, and being structs they are copied
    /// on assignment.
    /// </summary>
    [Serializable]
    public struct ACTkByte4
    {
        public byte b1;
        public byte b2;
        public byte b3;
        public byte b4;
    }

    [Serializable]
    public struct ACTkByte8
    {
        public byte b1;
        public byte b2;
        public byte b3;
        public byte b4;
        public byte b5;
        public byte b6;
        public byte b7;
        public byte b8;
    }

    [Serializable]
    public struct ACTkByte16
    {
        public byte b1;
        public byte b2;
        public byte b3;
        public byte b4;
        public byte b5;
        public byte b6;
        public byte b7;
        public byte b8;
        public byte b9;
        public byte b10;
        public byte b11;
        public byte b12;
        public byte b13;
        public byte b14;
        public byte b15;
        public byte b16;
    }
}
namespace AnimationOrTween
{
    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }

    /// <summary>
    /// Reverse and Forward are negatives of each other, and Toggle is 0.
    /// </summary>
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }

    /// <summary>
    /// Uses the same signs as Direction: -1 after reverse, 1 after forward, 0 for no disabling.
    /// </summary>
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
namespace Cfs
{
    public enum CfsState
    {
        /// <summary>
        /// 初期化する前
        /// </summary>
        None,
        /// <summary>
        /// インデックスのダウンロード中
        /// </summary>
        DownloadingIndex,
        /// <summary>
        /// インデックスのダウンロード完了
        /// </summary>
        DownloadedIndex,
        /// <summary>
        /// コンテンツのダウンロード中
        /// </summary>
        DownloadingContents,
        /// <summary>
        /// すべてのコンテンツのダウンロード完了
        /// </summary>
        Ready,
    }
    /// <summary>
    /// Compressed is 1, Crypted is 2 and All is 3. None clears both.
    /// </summary>
    [Flags]
    public enum ContentAttr
    {
        None = 0,
        Compressed = 1 << 0,
        Crypted = 1 << 1,

        All = Compressed | Crypted,
    }
}
