using UnityEngine;
using System.Collections;

public class AutoPilotResultManager : MonoBehaviour {
    public ResultManager _resultManager;

    // Use this for initialization
    IEnumerator Start() {
        yield return new WaitForSeconds(1f);
        _resultManager.SkipTouch();
        yield return new WaitForSeconds(0.5f);

        _resultManager.NextScene();
    }
	
    // Update is called once per frame
    void Update () {
    }
}
