/*
 * Each frame, Random.Range(1,10) yields 1 to 9, so with a 7 in 9 chance this spawns a half-scale
 * trail sprite at this object's x and its parent's y, parented to the grandparent rather than to
 * this object.
 */
using UnityEngine;

public class EffectPickupLocus : MonoBehaviour {
	public GameObject spriteLocus;

	// Use this for initialization
	void Start () {
		UIWidget wideget = GetComponent<UIWidget>();
		wideget.depth = 55;
	}
	
	// Update is called once per frame
	void Update () {
		if (Random.Range(1,10)<8) {
			makeEffectLocus();
		}
	}

	void makeEffectLocus() {
		Vector3 p = new Vector3(transform.position.x, transform.parent.transform.position.y,0);
		GameObject obj =Instantiate(spriteLocus, p, Quaternion.identity) as GameObject;
		obj.transform.parent = transform.parent.transform.parent;
		obj.transform.position = p;
		obj.transform.localScale = new Vector3(0.5f,0.5f,1);
	}

}
