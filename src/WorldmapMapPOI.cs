/*
 * Animates a point of interest on the world map for one area. Update continuously spins the focus
 * ring, pulses the highlight and bobs the icon, and rand gives each point its own phase. onFocus
 * and onBlur swap the crystal sprite, fade the label and scale the point, each killing the
 * previous sequence so they can alternate freely. Highlight plays an intro for newly reached areas
 * and then clears newArea, so that later focuses show the label.
 */
using DG.Tweening;
using System.Linq;
using RenriRia.CS;
using Master;
using UnityEngine;

public class WorldmapMapPOI : MonoBehaviour {
	public UISprite FocusSprite;
	public UISprite IconSprite;
	public UISprite IconSpriteHighlight;
	public UILabel Label;
	public UILabel LabelShadow;

	public float RotationSpeed = 25f;
	public float HighlightSpeed = 0.3f;
	public float WaveSpeed = 0.6f;
	public float WaveAmplitude = 10f;
	public AreaData Area;

	private Sequence sequence;
	public float rand;

	private bool newArea;

	public void Start() {
		rand = Random.Range(0f, 100f);
		FocusSprite.alpha = 0f;
		Label.alpha = 0f;
	}

	public void Update() {
		FocusSprite.transform.localEulerAngles = new Vector3(0, 0, FocusSprite.transform.localEulerAngles.z + RotationSpeed * Time.deltaTime);
		// The alpha swings between 0 and 1 with a period of 2π·HighlightSpeed seconds, so focus
		// (0.2) pulses faster than blur (0.5).
		IconSpriteHighlight.alpha = Mathf.Sin((rand + Time.time) / HighlightSpeed) * 0.5f + 0.5f;
		// With WaveAmplitude 10, the icon's y moves between 0.5 and 10.5, with a period of
		// 2π·WaveSpeed seconds.
		IconSprite.transform.localPosition = new Vector3(0, WaveAmplitude / 2f + WaveAmplitude * Mathf.Sin((rand + Time.time) / WaveSpeed) * 0.5f + 0.5f, 0);
	}

	public void Setup(WorldmapMap map, AreaData area, bool newArea = false) {
		Area = area;
		if (Area.Id == 1100) {
			var v = Label.transform.localPosition;
			Label.transform.localPosition = new Vector3(15, v.y, v.z);
		}
		UpdateSprite();
		Label.text = area.Name;
		LabelShadow.text = area.Name;
		this.newArea = newArea;
	}

	public void onFocus() {
		if (sequence != null) {
			sequence.Kill();
		}
		UpdateSprite(true);

		sequence = DOTween.Sequence();
		// Newly reached areas skip the label fade here, because Highlight reveals their label.
		if (!newArea) {
			sequence.Append(DOTween.To(() => Label.alpha, x => Label.alpha = x, 1f, 0.5f));
		}
		sequence.Join(transform.DOScale(new Vector3(1.4f, 1.4f, 1f), 0.3f));

		HighlightSpeed = 0.2f;
	}

	public void onBlur() {
		if (sequence != null) {
			sequence.Kill();
		}
		UpdateSprite(false);

		sequence = DOTween.Sequence();
		sequence.Append(DOTween.To(() => Label.alpha, x => Label.alpha = x, 0f, 0.25f));
		sequence.Join(transform.DOScale(Vector3.one, 0.3f));

		HighlightSpeed = 0.5f;
	}

	public void Highlight() {
		Label.alpha = 0f;
		FocusSprite.alpha = 0f;
		FocusSprite.gameObject.SetActive(true);
		var sequence = DOTween.Sequence();
		sequence.Append(DOTween.To(() => FocusSprite.alpha, x => FocusSprite.alpha = x, 0.5f, 0.5f));
		sequence.AppendInterval(0.5f);
		sequence.Append(DOTween.To(() => Label.alpha, x => Label.alpha = x, 1.0f, 0.5f));
		sequence.AppendInterval(2.0f);
		sequence.Append(DOTween.To(() => FocusSprite.alpha, x => FocusSprite.alpha = x, 0f, 0.5f));
		sequence.AppendCallback(() => {
			newArea = false;
		});
	}

	private void UpdateSprite(bool selected = false) {
		IconSprite.spriteName = selected ? "active_ico_crystal_r" : "active_ico_crystal_y";
		IconSpriteHighlight.spriteName = selected ? "active_ico_crystal_r_brilliant" : "active_ico_crystal_y_brilliant";
	}
}
