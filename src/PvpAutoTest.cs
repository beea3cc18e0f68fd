/*
 * When the PvpAutoTest setting is on, waits three seconds after start, requests a PvP battle and
 * switches to the 05_Pvp scene with the returned history.
 */
using System.Collections;
using RenriRia.CS;
using Newtonsoft.Json.Linq;
using UniRx;
using UnityEngine;

public class PvpAutoTest : MonoBehaviour
{
    private void Awake()
    {
        // The setting defaults to false, and without it the component removes itself.
        if (!Configure.GetBool("PvpAutoTest", false))
        {
            Destroy(this);
        }
    }

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(3f);

        JObject req = new JObject();
        // A non-zero PVP.FixDummyId is sent as debug_dummy_id; zero sends no such field.
        int dummyId = Configure.GetInt("PVP.FixDummyId", 0);
        if (dummyId != 0)
        {
            req["debug_dummy_id"] = dummyId;
        }
        MonoAutoSingleton<WebApiManager>.instance.Request(
            "pvp/battle", req, delegate(JToken res)
            {
                PVPManagerParam info = Singleton<PVPManagerParam>.Instance;
                info.PlayMode = PVPManagerParamMode.PVPplay;
                info.PvpHistory = JsonUtil.Deserialize<PvpHistory>(res["history"]);
                SceneChanger inst = MonoImortalSingleton<SceneChanger>.instance;
                string name = "05_Pvp";
                  
                inst.ChangeScene(name, null).Subscribe();
            }, null);
    }
}
