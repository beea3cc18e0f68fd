using UnityEngine;
using DG.Tweening;

public class MapFloorManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public UISprite spriteDarkFilter;

	// Valid to dark filter could display
	private bool isValid = true;

	public void SetDarkFilter(bool valid){
		isValid = valid;

		UIWidget sp = spriteDarkFilter.gameObject.GetComponent<UIWidget> ();
		// Half alpha dims the floor; zero hides the overlay but leaves it active.
		sp.alpha = isValid ? 0.5f : 0;
	}

	public bool IsDark(){
		// True until SetDarkFilter first runs, whatever the overlay shows.
		return isValid;
	}
}
