/*
 * Writes "Ver. " and the configured Version into this object's UILabel once.
 */
using UnityEngine;

public class labeVersionSetter : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        this.gameObject.GetComponent<UILabel>().text = "Ver. " + Configure.Get("Version");
    }
}
