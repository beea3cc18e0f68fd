/*
 * Setting Progress marks the display dirty, and Update then shows it as a percent label and a 0 to
 * 1 bar fill.
 */
using UnityEngine;
using System;

public class SceneLoadingManager : MonoBehaviour {

	public UIProgressBar progressBar;
	public UILabel progressLabel;

	public int Progress{
		get{ return progress; }
		set{ progress = value; dirty = true; }
	}
	
	int progress;
	bool dirty = true;
	
	// Update is called once per frame
	void Update () {
		if( dirty ) Redraw();
	}

	void Redraw(){
		progressLabel.text = ""+progress + "%";

		// Divides by a float so 45 gives 0.45 rather than integer zero.
		progressBar.value = progress / 100f;
	}
}
