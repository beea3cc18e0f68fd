/*
 * Shakes this object periodically while it is enabled. The first shake comes InitDelay plus 3
 * seconds after enabling, then one every 6 seconds. Disabling stops the loop, and re-enabling
 * restarts the full delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class NotificationBuzz : MonoBehaviour
{
	public float InitDelay;

	private Coroutine buzz;

	void OnEnable()
	{
		this.buzz = StartCoroutine(Buzz());
	}

	void OnDisable()
	{
		StopCoroutine(this.buzz);
	}
	
	private IEnumerator Buzz()
	{
		yield return new WaitForSeconds(InitDelay + 3.0f);

		while (true)
		{
			// Each shake lasts 0.6 s, well inside the 6 s gap, so shakes never overlap.
			this.transform.DOShakePosition(0.6f, 10.0f, 10, 10.0f);
			yield return new WaitForSeconds(6.0f);
		}
	}
}
