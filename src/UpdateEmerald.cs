using UnityEngine;

using RenriRia.CS;

public class UpdateEmerald : MonoBehaviour {
    /// <summary>
    /// Starts at -1 so the first frame always writes the label.
    /// </summary>
    private int emerald = -1;

    // Use this for initialization
    void Start () {
    }
	
    // Update is called once per frame
    void Update () {
        // The label is rebuilt only when the value changes, saving a string format every frame.
        if(emerald != UserData.Instance.Emerald) {
            emerald = UserData.Instance.Emerald;
            GetComponent<UILabel>().text = StringManager.T("System:UNIT_EMERALD", emerald);
        }
    }
}
