/*
 * Mirrors GameManager's progressNumber into this object's UILabel. It sets the label once at
 * Start, and in Update it rewrites it whenever the value differs from the progress field. It does
 * nothing while no GameManager instance exists.
 */
using UnityEngine;

public class progressNumber : MonoBehaviour {
    private UILabel label;
    private int progress;

    // Use this for initialization
    void Start() {
        label = GetComponent<UILabel>();
        if (MonoSingleton<GameManager>.HasInstance) {
            label.text = "" + MonoSingleton<GameManager>.instance.progressNumber;
        }
    }

    // Update is called once per frame
    void Update() {
        if (MonoSingleton<GameManager>.HasInstance) {
            if (progress != MonoSingleton<GameManager>.instance.progressNumber) {
                label.text = "" + MonoSingleton<GameManager>.instance.progressNumber;
            }
        }
    }
}
