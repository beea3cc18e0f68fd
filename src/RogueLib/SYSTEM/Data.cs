namespace RogueLib.SYSTEM
{
    /// <summary>
    /// ダンジョン1回分のシステムデータ(シード、プレイ時間、歩数、コンティニュー回数など)。
    /// セーブデータのゲームヘッダに書かれる。
    /// </summary>
    public class Data
    {
        public byte isStartBit;
        public byte isClearBit;
        /// <summary>0は未設定</summary>
        public int gameSeed;
        /// <summary>ステージのドロップファング表(JSON)。空文字は未設定</summary>
        public string stageDropFangs;
        /// <summary>コンティニュー後に流すBGM。空文字はステージのBGM</summary>
        public string bgmAfterContinue;
        public string playGuid;
        /// <summary>秒</summary>
        public float playTime;
        public int continueCount;
        public int stageStepCount;
        public int floorStepCount;
        public bool isClear;

        public Data()
        {
            Reset();
        }

        /// <summary>新しいダンジョンの状態に戻す。playGuidは新しく振る</summary>
        public void Reset()
        {
            isStartBit = 0;
            isClearBit = 0;
            // 0 means unset, so a real seed has to be non-zero to be told apart.
            gameSeed = 0;
            stageDropFangs = string.Empty;
            bgmAfterContinue = string.Empty;
            // A new GUID is drawn on every Reset, including the one in the constructor, so each
            // reset marks a new play.
            playGuid = System.Guid.NewGuid().ToString();
            playTime = 0f;
            continueCount = 0;
            stageStepCount = 0;
            floorStepCount = 0;
            isClear = false;
        }

        public void ContinueCountUp()
        {
            continueCount++;
        }

        /// <summary>1歩進める(ステージ通算とフロア内の両方)</summary>
        public void StepCountUp()
        {
            // stageStepCount runs for the whole stage. Only floorStepCount is cleared by
            // ResetFloorStepCount.
            stageStepCount++;
            floorStepCount++;
        }

        public void ResetFloorStepCount()
        {
            floorStepCount = 0;
        }
    }
}
