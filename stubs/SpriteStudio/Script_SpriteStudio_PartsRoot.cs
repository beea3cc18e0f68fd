// Stand-in for SpriteStudio's Script_SpriteStudio_PartsRoot (the player component of an animation
// for Unity): plays one of its animations by index a number of times (0 = loop), frame by frame
// in game time, calls FunctionUserData for each user-data key passed and FunctionPlayEnd at the end.
using System.Collections.Generic;
using UnityEngine;

public class Script_SpriteStudio_PartsRoot : MonoBehaviour
{
    public List<Library_SpriteStudio.AnimationData> ListAnimationData = new List<Library_SpriteStudio.AnimationData>();

    public Library_SpriteStudio.FunctionCallBackPlayEnd FunctionPlayEnd;
    public Library_SpriteStudio.FunctionCallBackUserData FunctionUserData;

    // The draw queue the draw manager gave the parts.
    internal int DrawQueue;

    int playingIndex = -1;
    int timesLeft;
    float frame;

    // The index of the animation of that name, or -1.
    public int AnimationGetIndexNo(string name)
    {
        return ListAnimationData.FindIndex(a => a.Name == name);
    }

    public bool AnimationPlay(int index, int times = 0)
    {
        if (index < 0 || index >= ListAnimationData.Count) return false;
        playingIndex = index;
        timesLeft = times;
        frame = 0f;
        return true;
    }

    void Update()
    {
        if (playingIndex < 0) return;
        Library_SpriteStudio.AnimationData data = ListAnimationData[playingIndex];
        float before = frame;
        frame += Time.deltaTime * data.FramePerSecond;
        int count = Mathf.Max(1, data.FrameCount);
        for (int f = (int)before + (before == 0f ? 0 : 1); f <= (int)frame && f < count; f++)
            CallUserData(data, f);
        if (frame < count) return;
        if (timesLeft == 1)
        {
            playingIndex = -1;
            if (FunctionPlayEnd != null) FunctionPlayEnd(gameObject);
            return;
        }
        if (timesLeft > 1) timesLeft--;
        frame -= count;
        for (int f = 0; f <= (int)frame && f < count; f++)
            CallUserData(data, f);
    }

    void CallUserData(Library_SpriteStudio.AnimationData data, int frameNo)
    {
        if (FunctionUserData == null) return;
        foreach (Library_SpriteStudio.KeyFrame.ValueUser key in data.UserData)
            if (key.FrameNo == frameNo)
                FunctionUserData(gameObject, key.PartsName, data, playingIndex, frameNo, key.FrameNo, key.Value, false);
    }
}
