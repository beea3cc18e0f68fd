using UnityEngine;

public class SelfDeactivator : MonoBehaviour {

    private float startTime = 0;
    public float deactive_time = 3.0f;

    // Use this for initialization
    void Start () {
        startTime = Time.time;
    }

    void OnEnable()
    {
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update () {
        // A zero start time means the timer has not started yet.
        if (startTime == 0)
        {
            return;
        }

        if (startTime + deactive_time < Time.time)
        {
            gameObject.SetActive(false);
        }
    }
}
