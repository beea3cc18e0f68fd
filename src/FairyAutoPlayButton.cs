using UnityEngine;

public class FairyAutoPlayButton : MonoBehaviour {

	public UILabel AutoLabel;

	private bool pressed = false;
	private bool keypressed = false;
	private bool keystart = true;
	private float pressedTime = 0f;

	
	void Start () {
		UIEventTrigger trigger = gameObject.AddComponent<UIEventTrigger> ();

		EventDelegate.Set (trigger.onPress, delegate {
			pressed = true;
			pressedTime = 0f;
		});
		EventDelegate.Set (trigger.onRelease, new EventDelegate.Callback (delegate {
			if (pressed) ShortPress ();		
		}));
	}

	void Update () {

		// Held for 0.5 seconds fires the long press; it clears pressed, so it fires once per hold
		// and the release fires no short press.
		if (pressed && pressedTime >= 0.5f) {
			LongPress ();
		} else if (pressed) {
			pressedTime += Time.deltaTime;
		}

		// KeyPressed must be called every frame while the key is held; a frame without it counts
		// as release and fires the short press, unless the hold passed 0.5 seconds and fired the
		// long press in the frame it did.
		if (keypressed) {
			if (pressedTime < 0.5f && pressedTime + Time.deltaTime >= 0.5f) {
				LongPress ();
			}
			pressedTime += Time.deltaTime;
			keypressed = false;
		} else {
			if(keystart == false) {
				if (pressedTime < 0.5f) ShortPress ();
				KeyReleased ();
				keypressed = false;
			}
		}

		AutoLabel.gameObject.SetActive (GameManager.Instance.IsAutoPlayFlag);
	}

	private void ShortPress() {
		// A short press while auto-play is on toggles it; otherwise it triggers one auto action.
		if (pressed == true && GameManager.Instance.IsAutoPlayFlag == true) {
			GameManager.Instance.OnAutoButton ();
			pressed = false;
		} else {
			pressed = false;
			GameManager.Instance.OnActionAutoPlay();
		}	
	}

	private void LongPress() {
		pressed = false;
		GameManager.Instance.OnAutoButton ();
	}

	public void KeyPressed(){

		// Only the first call of a hold resets the timer.
		if (keystart) {
			keystart = false;
			pressedTime = 0f;
		} 
		
		keypressed = true;

	}

	public void KeyReleased() {
		
		keypressed = false;
		keystart = true;
	}

}
