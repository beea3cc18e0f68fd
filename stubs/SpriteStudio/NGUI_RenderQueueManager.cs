// Stand-in for SpriteStudio's NGUI_RenderQueueManager (the NGUI bridge of SpriteStudio's Unity
// player): keeps the draw manager's queue one above the render queue of the panel on the same object.
using UnityEngine;

public class NGUI_RenderQueueManager : MonoBehaviour
{
    void Update()
    {
        UIPanel panel = GetComponent<UIPanel>();
        Script_SpriteStudio_DrawManagerView view = GetComponent<Script_SpriteStudio_DrawManagerView>();
        if (panel == null || view == null) return;
        int queue = panel.startingRenderQueue + 1;
        if (view.OffsetDrawQueue == queue) return;
        view.OffsetDrawQueue = queue;
        view.RefreshQueue();
    }
}
