/*
 * Each frame after Update, while isActive is set, copies color into the UITexture material's
 * _FlashColor, skipping shaders without that property.
 */
using UnityEngine;

public class WhiteColorTextureWrapper : MonoBehaviour
{
	private UITexture texture;

	public bool isActive = true;

	public Color color = Color.white;

	private void Start ()
	{
		texture = GetComponent<UITexture> ();
	}

	private void LateUpdate ()
	{
		if (isActive && texture.material.HasProperty ("_FlashColor")) {
			texture.material.SetColor ("_FlashColor", color);
		}
	}
}
