/*
 * Destroys its GameObject destroy_time seconds after it was last enabled; Update does nothing
 * while startTime is zero.
 */
using UnityEngine;

public class SelfDestroyer : MonoBehaviour {

    private float startTime = 0;
    public float destroy_time = 3.0f;

    void OnEnable()
    {
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update () {
        if (startTime == 0)
        {
            return;
        }

        if (startTime + destroy_time < Time.time)
        {
            Destroy(this.gameObject);
        }
	}
}
