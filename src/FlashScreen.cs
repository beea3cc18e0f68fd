/*
 * Shows a full-screen coloured flash for a set number of frames. Flash parses a hex colour, tints
 * and shows the sprite, and schedules Close, which hides it again.
 */
using UnityEngine;
using System;
using UniRx;
using SLua;

public class FlashScreen : MonoBehaviour
{
	public GameObject spriteObject;
    private UISprite sprite;

    static private FlashScreen instance = null;
    /// <summary>
    /// Set in Start, so it is null before then.
    /// </summary>
    static public FlashScreen Instance
    {
        get
        {
            return instance;
        }
    }

    void Start()
    {
        instance = this;
        sprite = spriteObject.GetComponent<UISprite>();
        sprite.alpha = 0.0f;
		spriteObject.SetActive(false);
    }

	/// <summary>
	/// Accepts RRGGBB or RRGGBBAA, with an optional leading #; any other length does nothing.
	/// "#FF000080" gives red 1, green 0, blue 0 and alpha 128/255, about 0.5.
	/// </summary>
	public void Flash(string rgba, int frame) {
		if (rgba.StartsWith("#")) {
			rgba = rgba.Substring(1);
		}
		
		if (rgba.Length != 6 && rgba.Length != 8) {
			return;
		}
		
		float r = (float)System.Int32.Parse(rgba.Substring(0, 2), System.Globalization.NumberStyles.HexNumber) / 255.0f;
		float g = (float)System.Int32.Parse(rgba.Substring(2, 2), System.Globalization.NumberStyles.HexNumber) / 255.0f;
		float b = (float)System.Int32.Parse(rgba.Substring(4, 2), System.Globalization.NumberStyles.HexNumber) / 255.0f;
		float alpha = 1.0f;
		
		if (rgba.Length == 8) {
			alpha = (float)System.Int32.Parse(rgba.Substring(6, 2), System.Globalization.NumberStyles.HexNumber) / 255.0f;
		}
        sprite.color = new Color(r, g, b, alpha);
        spriteObject.SetActive(true);

        // Closes after frame frames; AddTo disposes the timer if this object is destroyed first.
        Observable.Return(UniRx.Unit.Default).DelayFrame(frame).Subscribe(_ => Close()).AddTo(gameObject);
	}
    public void Close() {
        spriteObject.SetActive(false);
        sprite.alpha = 0.0f;
    }

}
