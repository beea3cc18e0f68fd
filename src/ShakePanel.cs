/*
 * Jitters the object's local x and y around its starting position, shrinking the offset each frame
 * until the position snaps back to the start.
 */
using UnityEngine;

public class ShakePanel : MonoBehaviour
{
	Vector3 originPosition;
	float shake_decay;
	float shake_intensity;

	void Start ()
	{
		originPosition = transform.localPosition;
	}

	void Update ()
	{
		if(shake_intensity > 0){
			transform.localPosition = new Vector3(originPosition.x + Random.insideUnitSphere.x * shake_intensity, originPosition.y + Random.insideUnitSphere.y * shake_intensity, originPosition.z);
			// Decay is per frame, not per second: intensity 10 with decay 2 shakes for five
			// frames.
			shake_intensity -= shake_decay;
		} else {
			transform.localPosition = originPosition;
		}
	}

	public void Shake(float intensity,float decay){
		shake_intensity = intensity;
		shake_decay = decay;
	}
}
