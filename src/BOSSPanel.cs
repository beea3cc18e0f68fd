/*
 * Hosts one SpriteStudio boss animation inside an NGUI panel and turns its playback callbacks into
 * game actions. SetSpriteStudio attaches the animation object and registers two callbacks, SetPTN
 * picks and starts a named pose, and the callbacks only record a flag or a text. Update then acts
 * on those records each frame, calling Lua functions named after the object, playing sounds, and
 * keeping the animation's draw queue one above the panel's. UnsetSpriteStudio drops the references
 * without destroying the object.
 */
using UnityEngine;

public class BOSSPanel : MonoBehaviour {
    private static BOSSPanel instance = null;
    public static BOSSPanel Instance { get { return instance; } }

    void Awake()
    {
        // The most recent Awake wins, so with several panels Instance points to the last one
        // woken.
        instance = this;
    }

    private Script_SpriteStudio_DrawManagerView ssdm;
    /// <summary>
    /// Holds the user-data text of the last callback until Update consumes it; a second event
    /// before then replaces the first.
    /// </summary>
    private string userEventData = string.Empty;
    private string animationName = string.Empty;
    private GameObject ssobj;
    /// <summary>
    /// endedAnimation1 is set by the play-end callback and endedAnimation2 latches once the end
    /// handler has run, so the Lua end function fires once per SetPTN.
    /// </summary>
    private bool endedAnimation1;
    private bool endedAnimation2;

    void Update ()
    {
        if (ssdm != null) {
            // Keeps the animation's draw offset one above the panel's starting render queue,
            // refreshing only when the value has changed.
            int rqno = this.GetComponent<UIPanel>().startingRenderQueue + 1;
            if (ssdm.OffsetDrawQueue != rqno) {
                Debug.Log("rqno:" + ssdm.OffsetDrawQueue + "->" + rqno);
                ssdm.OffsetDrawQueue = rqno;
                ssdm.RefreshQueue();
            }
        }

        if (endedAnimation1 && !endedAnimation2) {
            endedAnimation2 = true;
            Debug.Log("<color=red>End Animation</color>");
            // The enemy is looked up by the animation object's name, which also prefixes the Lua
            // function: an object named X runs X.EndSSAnimation with the enemy and the current
            // animation name.
            RogueLib.EnemyClass enemy = RogueLib.PVPEngine.enemyManager.FindEnemyForType(ssobj.name);
            if (enemy != null) {
                string func = ssobj.name + ".EndSSAnimation";
                ScriptMachine.Instance.Execute(func, new object[]{ enemy, animationName });
            }
        }

        if (userEventData != string.Empty) {
            // Commands take the form key=value, so PlaySE=hit plays that sound; a value holding
            // another '=' splits into more than two parts and is ignored, and StopBGM needs no
            // value.
            if (userEventData.StartsWith("lua")) {
                string[] tmp = userEventData.Split('=');
                if (tmp.Length == 2) {
                    RogueLib.EnemyClass enemy = RogueLib.PVPEngine.enemyManager.FindEnemyForType(ssobj.name);
                    if (enemy != null) {
                        string lua = ssobj.name + "." + tmp[1];
                        ScriptMachine.Instance.Execute(lua, new object[]{enemy, animationName});
                    }
                }
            } else if (userEventData.StartsWith("PlayBGM")) {
                string[] tmp = userEventData.Split('=');
                if (tmp.Length == 2) {
                    SoundManager.PlayBGM(tmp[1]);
                }
            } else if (userEventData.StartsWith("PlaySE")) {
                string[] tmp = userEventData.Split('=');
                if (tmp.Length == 2) {
                    SoundManager.PlaySE(tmp[1]);
                }
            } else if (userEventData.StartsWith("StopBGM")) {
                SoundManager.StopBGM();
            }

            // Cleared after handling, unrecognised text included, so each event runs once.
            userEventData = string.Empty;
        }
    }

    public void SetSpriteStudio(GameObject go, Transform pt)
    {
        // Any previous animation object is destroyed before the new one is taken over.
        if (ssobj != null)
            Destroy(ssobj);

        ssobj = go;
        ssobj.transform.parent = pt;
        ssdm = ssobj.GetComponent<Script_SpriteStudio_DrawManagerView>();
        // The object's own panel and render queue manager are turned off so that Update here
        // controls its draw order.
        if (ssobj.GetComponent<UIPanel>() != null)
            ssobj.GetComponent<UIPanel>().enabled = false;
        if (ssobj.GetComponent<NGUI_RenderQueueManager>() != null)
            ssobj.GetComponent<NGUI_RenderQueueManager>().enabled = false;

        Transform t = ssobj.transform.FindChild("Animation_Poses_Control/Animation_Poses");
        if (t != null) {
            Script_SpriteStudio_PartsRoot script = t.gameObject.GetComponent<Script_SpriteStudio_PartsRoot>();
            // The callbacks only set fields; the actual work happens later in Update.
            script.FunctionPlayEnd = new Library_SpriteStudio.FunctionCallBackPlayEnd(FunctionCallBackPlayEnd);
            script.FunctionUserData = new Library_SpriteStudio.FunctionCallBackUserData(FunctionCallBackUserData);
        }
    }

    public bool FunctionCallBackPlayEnd(GameObject ObjectControl)
    {
        endedAnimation1 = true;
        return true;
    }

    public void FunctionCallBackUserData(GameObject ObjectControl, string PartsName, Library_SpriteStudio.AnimationData AnimationDataParts,
        int AnimationNo, int FrameNoDecode, int FrameNoKeyData, Library_SpriteStudio.KeyFrame.ValueUser.Data Data, bool FlagWayBack)
    {
        // Line breaks are stripped so that a command followed by a newline, such as PlaySE=hit,
        // still matches in Update.
        userEventData = Data.Text.Replace("\r", string.Empty).Replace("\n", string.Empty);
    }

    public void UnsetSpriteStudio()
    {
        // References are cleared without destroying the object, so the next SetSpriteStudio will
        // not destroy it either.
        ssdm = null;
        ssobj = null;
        animationName = string.Empty;
    }

    public void SetPTN(string name, bool loop)
    {
        // Needs SetSpriteStudio first, since ssobj is read here without a null check.
        Transform t = ssobj.transform.FindChild("Animation_Poses_Control");
        if (t != null) {
            // The name hide collapses the pose control to zero scale instead of playing anything.
            if (name == "hide") {
                t.localScale = Vector3.zero;
            } else {
                t.localScale = Vector3.one;

                Transform p = t.FindChild("Animation_Poses");
                if (p != null) {
					int index = p.gameObject.GetComponent<Script_SpriteStudio_PartsRoot>().AnimationGetIndexNo(name);
                    if (loop) {
                        p.gameObject.GetComponent<Script_SpriteStudio_PartsRoot>().AnimationPlay(index); //loop
                    } else {
                        p.gameObject.GetComponent<Script_SpriteStudio_PartsRoot>().AnimationPlay(index, 1); //once
                    }
                } else{
					Debug.Log("null 2");
				}
            }
        } else{
			Debug.Log("null 1");
		}

        // Resetting both flags re-arms the end handler for the new animation, even when hide or a
        // missing child means nothing was played.
        endedAnimation1 = false;
        endedAnimation2 = false;
        animationName = name;
    }
}
