// Stand-in for SpriteStudio's player library for Unity (Library_SpriteStudio): the callback types
// a parts root calls and the animation data it plays (name, frames, frame rate, user-data keys).
using System.Collections.Generic;
using UnityEngine;

public static class Library_SpriteStudio
{
    // Called when a play ends; the return value is not used by the player.
    public delegate bool FunctionCallBackPlayEnd(GameObject ObjectControl);

    // Called for each user-data key the play passes.
    public delegate void FunctionCallBackUserData(GameObject ObjectControl, string PartsName, AnimationData AnimationDataParts,
        int AnimationNo, int FrameNoDecode, int FrameNoKeyData, KeyFrame.ValueUser.Data Data, bool FlagWayBack);

    public class AnimationData
    {
        public string Name = string.Empty;
        public int FrameCount = 1;
        public int FramePerSecond = 60;
        // The user-data keys of the animation, by frame.
        public List<KeyFrame.ValueUser> UserData = new List<KeyFrame.ValueUser>();
    }

    public static class KeyFrame
    {
        public class ValueUser
        {
            public int FrameNo;
            public string PartsName = string.Empty;
            public Data Value = new Data();

            public class Data
            {
                public string Text = string.Empty;
            }
        }
    }
}
