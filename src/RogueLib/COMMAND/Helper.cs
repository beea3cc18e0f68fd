using System;

namespace RogueLib.COMMAND
{
    /// <summary>
    /// コマンドを作ってCommandQueueManagerの待ち行列に積む
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Every overload ends here. A command only joins the queue and is shown later, when the
        /// queue is drained, in the order it was added.
        /// </summary>
        public static void Add(DATA data)
        {
            CommandQueueManager.Instance.commandQueue.Enqueue(data);
        }

        public static void Add(string messageId)
        {
            Add(new DATA(messageId));
        }

        public static void Add(string messageId, string paramJson)
        {
            Add(new DATA(messageId, paramJson));
        }

        public static void Add(ACTION action)
        {
            Add(new DATA(action));
        }

        public static void Add(ACTION action, string messageId)
        {
            Add(new DATA(action, messageId));
        }

        public static void Add(ACTION action, string messageId, string paramJson, string dataJson = "")
        {
            Add(new DATA(action, messageId, paramJson, dataJson));
        }

        /// <summary>効果音</summary>
        public static void AddSE(string soundName)
        {
            // DATA().SE fills a new DATA as a sound command. Nothing plays until the command
            // reaches the front of the queue.
            Add(new DATA().SE(soundName));
        }

        public static void AddBGM(string bgmName)
        {
            Add(new DATA().BGM(bgmName));
        }

        /// <summary>流れているBGMと違えばフェードアウトしてから切り替える</summary>
        public static void AddBGMFade(string bgmName)
        {
            DATA data = new DATA().BGM(bgmName);
            // The action is overwritten after BGM() has built the data, so the data keeps what
            // BGM() filled in and only its action changes to BGMFADE.
            data.action = ACTION.BGMFADE;
            Add(data);
        }

        /// <summary>止めていたBGMを続きから流す(コンティニュー時)</summary>
        public static void AddBGMContinue(string bgmName)
        {
            DATA data = new DATA().BGM(bgmName);
            // Same as AddBGMFade, but the action becomes BGMCONTINUE.
            data.action = ACTION.BGMCONTINUE;
            Add(data);
        }

        /// <summary>
        /// 表示の順番が来たときにcallbackを呼ぶ(P160)。callbackが返した秒数だけ次の表示を待つ。
        /// </summary>
        public static void Do(Func<float> callback)
        {
            // The callback travels in obj under message P160. The float it returns is the number
            // of seconds to wait before the next command is shown.
            Add(new DATA("P160") { obj = callback });
        }

        /// <summary>ACTIONの名前からコマンドを作る(積まない)</summary>
        public static DATA CreateAction(string actionName)
        {
            // Enum.Parse is case-sensitive here and throws on an empty or unknown name, so the
            // name must match an ACTION member exactly.
            return new DATA((ACTION)Enum.Parse(typeof(ACTION), actionName));
        }

        /// <summary>
        /// コンティニューの前に積まれて表示されていないコマンド(倒れたときの演出など)を捨てる
        /// </summary>
        public static void ClearContinueBuffer()
        {
            // This drops every queued command, not only the ones added since the last continue.
            CommandQueueManager.Instance.ClearCommandQueue();
        }
    }
}
