/*
 * Keeps a pool of effect objects under a panel and plays them along a list of grid points. Add
 * hides every pooled effect, then GetNewObject hands out inactive ones. It rebuilds the pool when
 * its first entry has been destroyed and grows it when all entries are in use, and each effect is
 * placed at its point and started with a staggered delay.
 */
using UnityEngine;
using System.Collections.Generic;
using RogueLib;

public class EffectAutoMoveManager : MonoBehaviour {
	public GameObject effectPrefab;
	public GameObject showPanelObject;

	private List<GameObject> poolObject;

	// Use this for initialization
	void Start () {
		CreatePoolList();
	}

	private void CreatePoolList() {
		poolObject = new List<GameObject>();
		for(int i=0;i<10;i++){
			GameObject newEffect = Instantiate(effectPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			newEffect.transform.parent = showPanelObject.transform;
			newEffect.transform.localScale = Vector3.one;
			newEffect.SetActive(false);
			poolObject.Add(newEffect);
		}		
	}
	
	private GameObject GetNewObject()
	{
		if (IsDestroiedObject(poolObject[0]))
		{
			CreatePoolList();
		}
		
		for (int i = 0; i < poolObject.Count; i++)
		{
			if (!poolObject[i].activeInHierarchy)
			{
				return poolObject[i];
			}
		}
		
		// All pooled effects are active, so a new one is made and kept in the pool; it is not
		// deactivated and keeps whatever active state the prefab has.
		GameObject newEffect = Instantiate(effectPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		newEffect.transform.parent = showPanelObject.transform;
		newEffect.transform.localScale = Vector3.one;
		poolObject.Add(newEffect);
		
		return newEffect;
	}

	private bool IsDestroiedObject(GameObject obj)
	{
		try
		{
			return obj.gameObject == null;
		}
		catch (System.NullReferenceException)
		{
			return false;
		}
		catch (MissingReferenceException)
		{
			return true;
		}
	}

	public void AllDisable() {
		for(int i=0;i<poolObject.Count;i++){
			if (!IsDestroiedObject(poolObject[i])) {
				poolObject[i].SetActive(false);
			}
		}
	}

	public void Add (ref GameObject[,] mapObjectArray, ref List<POINT> poslist) {
		if (poslist == null) {
			return ;
		}

		AllDisable ();

		float playDelay = 0f;
		int cnt = poslist.Count;
		for(int index=0;index<cnt;index++) {
			GameObject newEffect = GetNewObject();
			// Points map to 100 units per cell with y growing downward, so (3,2) lands at
			// (300,-200,0).
			newEffect.transform.localPosition = new Vector3(poslist[index].x*100,poslist[index].y*-100,0);
			newEffect.SetActive(true);
			newEffect.GetComponent<EffectAutoMove>().Play(playDelay);
			// Each effect starts 0.2 s after the previous one, so the third plays at 0.4 s.
			playDelay += 0.2f;
		}
	}

}
