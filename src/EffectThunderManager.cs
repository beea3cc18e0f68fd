/*
 * Plays a thunder effect at each configured position, each once after its own delay from when the
 * object starts. Each frame Update checks every index, creates the effect through
 * GameEffectCreator under this object once that index's delay has passed, and stops when every
 * index is done.
 */
using UnityEngine;

public class EffectThunderManager : MonoBehaviour {
	public GameObject effectPrefab;
	private bool isPlayEffect;
	private float playEffectStartTime;
	public Vector3[] effectPos = new Vector3[8];
	public float[] playEffectDelay = new float[8];
	private bool[] isPlayEffectDone = new bool[8];

	// Use this for initialization
	void Start () {
		for (int i=0 ; i<effectPos.Length; i++) {
			isPlayEffectDone[i] = false;
		}
		isPlayEffect = true;
		playEffectStartTime = Time.time;
	}

	// Update is called once per frame
	void Update () {
		if (isPlayEffect) {
			bool result = true;
			for (int i=0 ; i<effectPos.Length; i++) {
				if(isPlayEffectDone[i] == false && playEffectStartTime + playEffectDelay[i] < Time.time) {
					makeEffect (i);
					isPlayEffectDone[i] = true;
				}
				// result stays true only if every index has fired.
				result &= isPlayEffectDone[i];
			}
			if(result) {
				isPlayEffect = false;
			}
		}
	}

	void makeEffect(int effect_no) {
		GameEffectCreator.instance.CreateEffectOnParent("47_EffectThunder", this.gameObject, (effect) => {
			effect.transform.localPosition = effectPos[effect_no];
			effect.SetActive(true);
		});
	}
}
