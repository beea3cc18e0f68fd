/*
 * Clicking this object hides its parent, closing the menu it sits in.
 */
using UnityEngine;

public class ButtonItemMenuClose : MonoBehaviour
{
	private void OnClick()
	{
		base.transform.parent.gameObject.SetActive(value: false);
	}
}
