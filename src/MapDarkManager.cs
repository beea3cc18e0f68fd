/*
 * Darkens the map view with a half-transparent black grid of 23 by 13 cells, each 88 pixels, built
 * in Start from the atlas of the loaded mask prefab. Every cell gets mask 0 except the 3 by 3
 * block around the centre cell (11, 6), whose corners get masks 3, 1, 9 and 7 and whose other
 * cells get -1. SetAisle shows the overlay unless the engine's mask type is 0, SetRoom always
 * hides it, and both need Start to have run first.
 */
using UnityEngine;

public class MapDarkManager : MonoBehaviour
{
	private const int MAPCHIP_SIZE = 88;

	private const int DARK_WIDTH = 23;

	private const int DARK_HEIGHT = 13;

	private const int DARK_CX = 11;

	private const int DARK_CY = 6;

	private const int depth = 14;

	private NGUIMapUISprite darkSprite;

	private void Start()
	{
		GameObject gameObject = Resources.Load("Map/MapChipMask", typeof(GameObject)) as GameObject;
		GameObject gameObject2 = Object.Instantiate(gameObject);
		gameObject2.SetActive(false);
		UISprite component = gameObject2.GetComponent<UISprite>();
		darkSprite = base.gameObject.AddComponent<NGUIMapUISprite>();
		darkSprite.depth = 14;
		darkSprite.Initialize(component.atlas, 23, 13, 88, 88);
		darkSprite.color = new Color(0f, 0f, 0f, 0.5f);
		darkSprite.SetBoarderedUv(true);
		for (int i = 0; i < 23; i++)
		{
			for (int j = 0; j < 13; j++)
			{
				// Columns 10 to 12 and rows 5 to 7 are DARK_CX and DARK_CY plus or minus one.
				if (10 <= i && i <= 12 && 5 <= j && j <= 7)
				{
					if (i == 10 && j == 5)
					{
						darkSprite.SetMask(i, j, 3);
					}
					else if (i == 12 && j == 5)
					{
						darkSprite.SetMask(i, j, 1);
					}
					else if (i == 10 && j == 7)
					{
						darkSprite.SetMask(i, j, 9);
					}
					else if (i == 12 && j == 7)
					{
						darkSprite.SetMask(i, j, 7);
					}
					else
					{
						darkSprite.SetMask(i, j, -1);
					}
				}
				else
				{
					darkSprite.SetMask(i, j, 0);
				}
			}
		}
	}

	public void SetAisle()
	{
		if (RogueLib.RogueEngine.Instance.GetMapMaskType() == 0)
		{
			darkSprite.enabled = false;
		}
		else
		{
			darkSprite.enabled = true;
		}
	}

	public void SetRoom(int roomNo)
	{
		darkSprite.enabled = false;
	}
}
