/*
 * Plays up to three effect prefabs, in slots A, B and C, each once after its own delay from a
 * shared start time. Pressing E while idle, or calling Play, sets the start time and marks any
 * slot set to -1 as already done. Update then instantiates each remaining slot's prefab once its
 * delay has passed and goes idle when all three slots are done.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour {
	/// <summary>
	/// Indices into effectPrefab, where -1 skips the slot; A defaults to 0, so it plays unless set
	/// to -1.
	/// </summary>
	public int playEffectA;
	public int playEffectB=-1;
	public int playEffectC=-1;
	public float playEffectDelayA;
	public float playEffectDelayB;
	public float playEffectDelayC;

	public GameObject[] effectPrefab = new GameObject[10];
	public int playEffectDepth = -1;

	private bool isPlayEffect;
	private bool isPlayEffectDoneA;
	private bool isPlayEffectDoneB;
	private bool isPlayEffectDoneC;
	private float playEffectStartTime;

    // Use this for initialization
    void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		if (isPlayEffect == false) {
			if(Input.GetKeyDown(KeyCode.E)) {
				isPlayEffect = true;
				isPlayEffectDoneA = playEffectA==-1;
				isPlayEffectDoneB = playEffectB==-1;
				isPlayEffectDoneC = playEffectC==-1;
				playEffectStartTime = Time.time;
			}
		}
		if (isPlayEffect == true) {
			// Fires on the first frame strictly after the delay, so with a delay of 0.5 the slot
			// plays once Time.time exceeds start plus 0.5.
			if(isPlayEffectDoneA == false && playEffectStartTime + playEffectDelayA < Time.time) {
				makeEffect (playEffectA);
				isPlayEffectDoneA = true;
			}
			if(isPlayEffectDoneB == false && playEffectStartTime + playEffectDelayB < Time.time) {
				makeEffect (playEffectB);
				isPlayEffectDoneB = true;
			}
			if(isPlayEffectDoneC == false && playEffectStartTime + playEffectDelayC < Time.time) {
				makeEffect (playEffectC);
				isPlayEffectDoneC = true;
			}
			if(isPlayEffectDoneA && isPlayEffectDoneB && isPlayEffectDoneC) {
				isPlayEffect = false;
			}
		}
	}

	void makeEffect(int effect_no) {
		// The prefab's local values are reapplied after parenting, so they become relative to this
		// object.
		Vector3 pos = effectPrefab[effect_no].transform.localPosition;
		Vector3 scale = effectPrefab[effect_no].transform.localScale;
		Quaternion rotate = effectPrefab[effect_no].transform.localRotation;

		GameObject effectMonster =
			(GameObject)Instantiate(effectPrefab[effect_no],
			                        pos,
			                        Quaternion.identity);
		effectMonster.transform.parent = this.transform;
		effectMonster.transform.localPosition=pos;
		effectMonster.transform.localScale = scale;
		effectMonster.transform.localRotation = rotate;
		// A depth of -1 leaves the sprite's own depth.
		if (playEffectDepth>-1) {
			effectMonster.GetComponentInChildren<UISprite>().depth = playEffectDepth;
		}
	}

	public void Play() {
		isPlayEffect = true;
		isPlayEffectDoneA = playEffectA==-1;
		isPlayEffectDoneB = playEffectB==-1;
		isPlayEffectDoneC = playEffectC==-1;
		playEffectStartTime = Time.time;
	}

}
