// Stand-in for SpriteStudio's Script_SpriteStudio_DrawManagerView (Unity): the draw queue offset of
// the animations under it, handed to their parts roots on RefreshQueue.
using UnityEngine;

public class Script_SpriteStudio_DrawManagerView : MonoBehaviour
{
    public int OffsetDrawQueue;

    public void RefreshQueue()
    {
        foreach (Script_SpriteStudio_PartsRoot parts in GetComponentsInChildren<Script_SpriteStudio_PartsRoot>(true))
            parts.DrawQueue = OffsetDrawQueue;
    }
}
