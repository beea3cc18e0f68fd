using UnityEngine;

public class SelfEffectDestroyer : MonoBehaviour {

    float startTime;
    public int total_frame = 30;

    private float destroyTime = 1.0f;

    // Use this for initialization
    void Start () {
        startTime = Time.time;
        // Assumes 30 frames per second, so the default of 30 frames gives 1 second; this is
        // measured in game time, not real frames.
        destroyTime = total_frame / 30.0f;
	}
	
	// Update is called once per frame
	void Update () {
        if ( startTime + destroyTime < Time.time )
        {
            Destroy(this.gameObject);
        }
	}
}
