using UnityEngine;

public class ItemPosTracer : MonoBehaviour {

	float button_scale = 1.0f;

	// Use this for initialization
	void Start () {
		// The scale is measured against a 640-pixel-high reference screen.
		button_scale = (float) Screen.height / 640f;

		Vector3 pos = new Vector3(-110f, 150f, 0f);

		// Offsets the point by half of an 84.8-unit button, adjusted for the screen scale.
		pos.x -= (84.8f / button_scale) / 2;
		pos.y += (84.8f / button_scale) / 2;

		this.transform.localPosition = pos;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
