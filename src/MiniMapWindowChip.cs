/*
 * Builds one legend entry: the label shows title, and a copy of the minimap chip prefab for
 * colorName is placed 10 units to its left as a 16 by 16 icon. The copy's UITweener is removed so
 * the icon does not animate, and nothing is added when the color has no prefab. A MiniMapManager
 * must be findable when Start runs.
 */
using UnityEngine;

public class MiniMapWindowChip : MonoBehaviour
{
	public string title;

	public MiniMapManager.ColorName colorName;

	private GameObject colorObject;

	private void Start()
	{
		UILabel component = GetComponent<UILabel>();
		component.text = title;
		GameObject minimapChipByName = MiniMapManager.Instance.GetMinimapChipByName(colorName);
		if (!(minimapChipByName == null))
		{
			GameObject gameObject = Object.Instantiate(minimapChipByName, Vector3.zero, Quaternion.identity) as GameObject;
			UISprite component2 = gameObject.GetComponent<UISprite>();
			component2.width = 16;
			component2.height = 16;
			gameObject.transform.parent = base.transform;
			gameObject.transform.localPosition = new Vector2(-10f, 0f);
			gameObject.transform.localScale = Vector3.one;
			UITweener component3 = gameObject.GetComponent<UITweener>();
			if (component3 != null)
			{
				Object.Destroy(component3);
			}
		}
	}
}
