/*
 * Animates the shop girl's idle loop from Update timers. She blinks every 4 to 5 seconds, and her
 * arm waves in one sine cycle whose length matches the next wave interval, so waves follow one
 * another back to back. InitailizeEyes hides both eye overlays after a short delay, at start and
 * when HomeShopManager's wagon is released.
 */
using UnityEngine;
using System.Collections;

public class ShopGirlManager : MonoBehaviour
{
	public UISprite GirlEyeClose;
	public UISprite GirlEyeHalfClose;
	public UISprite GirlArm;
	
	private float BlinkDelay = 4.0f;
	private float ArmWaveDuration = 8.0f;
	private float eyeBlinkCooldown = 0.0f;
	private float armWaveCooldown = 0.0f;

	void Start()
	{
		this.InitailizeEyes();
	}
	
	void Update()
	{
		this.eyeBlinkCooldown += Time.deltaTime;
		if (this.eyeBlinkCooldown > this.BlinkDelay)
		{
			// Subtracting the delay plus a random 0–1 s jitters the rhythm: at 4.02 minus 4.5, the
			// next blink comes about 4.48 s later.
			this.eyeBlinkCooldown -= this.BlinkDelay + Random.Range(0.0f, 1.0f);
			StartCoroutine(this.BlinkEyes());
		}
		
		this.armWaveCooldown += Time.deltaTime;
		if (this.armWaveCooldown > this.ArmWaveDuration)
		{
			// The wave runs as long as the interval until the next one, so a new wave starts
			// roughly when the previous ends.
			float nextDuration = this.ArmWaveDuration + Random.Range(0.0f, 1.0f);
			this.armWaveCooldown -= nextDuration;
			StartCoroutine(this.ArmWave(nextDuration));
		}
	}
	
	IEnumerator BlinkEyes()
	{
		// A blink shows the half-closed eye for 0.02 s, closed for 0.08 s, then half-closed for
		// 0.02 s, about 0.12 s in all.
		this.GirlEyeHalfClose.alpha = 1;
		
		yield return new WaitForSeconds(0.02f);
		this.GirlEyeHalfClose.alpha = 0;
		this.GirlEyeClose.alpha = 1;
		
		yield return new WaitForSeconds(0.08f);
		this.GirlEyeClose.alpha = 0;
		this.GirlEyeHalfClose.alpha = 1;
		
		yield return new WaitForSeconds(0.02f);
		this.GirlEyeHalfClose.alpha = 0;
	}
	
	IEnumerator ArmWave(float duration)
	{
		float elapsed = 0;
		float strength = Random.Range(5.0f, 10.0f);
		while(elapsed < duration)
		{
			elapsed += Time.deltaTime;
			
			// One full sine period over the duration, with an amplitude of 5 to 10 degrees, so the
			// arm starts and ends near 0.
			var angle = strength * Mathf.Sin(elapsed / duration * Mathf.PI * 2);
			this.GirlArm.transform.localEulerAngles = new Vector3(0, 0, angle);
			
			yield return null;
		}
	}
	
	IEnumerator OpenEyes()
	{
		// Waiting 0.21 s, longer than a blink, lets a blink already running finish before both
		// overlays are cleared.
		yield return new WaitForSeconds(0.21f);
		this.GirlEyeHalfClose.alpha = 0;
		this.GirlEyeClose.alpha = 0;
	}
	
	public void InitailizeEyes()
	{
		StartCoroutine(this.OpenEyes());
	}
}
