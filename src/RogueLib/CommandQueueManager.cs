using System.Collections.Generic;

namespace RogueLib
{
    /// <summary>
    /// エンジンが積んだ表示用コマンドの待ち行列。GameManager(PVPManager)が取り出して表示する。
    /// </summary>
    public class CommandQueueManager
    {
        static CommandQueueManager instance;

        /// <summary>
        /// The instance is created on first access and then kept. ClearCommandQueue empties the
        /// queue but never replaces the instance.
        /// </summary>
        public static CommandQueueManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CommandQueueManager();
                }
                return instance;
            }
        }

        public Queue<COMMAND.DATA> commandQueue = new Queue<COMMAND.DATA>();

        public void ClearCommandQueue()
        {
            commandQueue.Clear();
        }
    }
}
