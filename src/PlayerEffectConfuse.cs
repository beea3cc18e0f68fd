/*
 * Start and Update have empty bodies, so the component adds no behaviour.
 */
using UnityEngine;

public class PlayerEffectConfuse : MonoBehaviour {

	void Start () {
	
	}
	

	void Update () {
	
	}
}
