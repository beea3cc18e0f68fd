using DG.Tweening;
using RogueLib;
using RogueLib.STATE;
using UniRx;
using UnityEngine;

/// <summary>
/// Draws the floor's map chips in four layers (base, back, back front, front) from the floor's
/// chip atlas (named by the stage's TextureName) and scrolls them with the player like the map
/// root. A chip number is the index of its sprite in the atlas; 0 is no chip.
/// </summary>
public class MapChipManager : SingletonMonoBehaviour<MapChipManager>
{
	private const int LAYER_BASE = 0;
	private const int LAYER_BACK = 1;
	private const int LAYER_BACKFRONT = 2;
	private const int LAYER_FRONT = 3;
	private const int LAYER_NUM = 4;

	public int chipWidth = 100;
	public int chipHeight = 100;
	/// <summary>Depth of the base layer; the others lie one above another.</summary>
	public int baseDepth = 2;
	/// <summary>The one-shot animation put on a tile by an event command.</summary>
	public string oneshotAnimationPrefab = "Map/MapChipOneshotAnimation";
	public float oneshotAnimationTime = 1f;

	private int[,,] chips = new int[LAYER_NUM, MapDefine.MAP_MAX_X, MapDefine.MAP_MAX_Y];
	private NGUIMapUISprite[] layers;
	private string textureName;
	private UIAtlas atlas;
	private Tweener moveTween;
	private Vector3 moveTo;

	/// <summary>True while TweenMove runs.</summary>
	public bool Moveing { get; private set; }

	/// <summary>Whether the floor's chip atlas has loaded.</summary>
	public bool IsLoadedTexture
	{
		get
		{
			LoadTexture();
			return atlas != null;
		}
	}

	/// <summary>mapChipManagerのローカル位置</summary>
	public Vector2 LocalPosition
	{
		get { return transform.localPosition; }
	}

	public void ChangeMapchipBase(int x, int y, int mapchipNo) { SetChip(LAYER_BASE, x, y, mapchipNo); }
	public void ChangeMapchipBack(int x, int y, int mapchipNo) { SetChip(LAYER_BACK, x, y, mapchipNo); }
	public void ChangeMapchipBackFront(int x, int y, int mapchipNo) { SetChip(LAYER_BACKFRONT, x, y, mapchipNo); }
	public void ChangeMapchipFront(int x, int y, int mapchipNo) { SetChip(LAYER_FRONT, x, y, mapchipNo); }

	public void RemoveMapchipBase(int x, int y) { SetChip(LAYER_BASE, x, y, 0); }
	public void RemoveMapchipBack(int x, int y) { SetChip(LAYER_BACK, x, y, 0); }
	public void RemoveMapchipBackFront(int x, int y) { SetChip(LAYER_BACKFRONT, x, y, 0); }
	public void RemoveMapchipFront(int x, int y) { SetChip(LAYER_FRONT, x, y, 0); }

	/// <summary>
	/// Plays the one-shot animation on the tile and removes it when done.
	/// </summary>
	public void DrawOneshotAnimation2(int x, int y)
	{
		ResourceCache.Create<GameObject>(oneshotAnimationPrefab).Subscribe(obj =>
		{
			obj.transform.parent = transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = TilePosition(x, y);
			Destroy(obj, oneshotAnimationTime);
		});
	}

	/// <summary>
	/// Forgets every chip and the floor's atlas; the next floor loads its own.
	/// </summary>
	public void ClearMap()
	{
		EndMapMove();
		System.Array.Clear(chips, 0, chips.Length);
		textureName = null;
		atlas = null;
		if (layers != null)
		{
			foreach (NGUIMapUISprite layer in layers)
			{
				Destroy(layer.gameObject);
			}
			layers = null;
		}
	}

	/// <summary>
	/// Draws the chips of the floor as MapManager holds them (after a saved floor is loaded).
	/// </summary>
	public void ReUpdate()
	{
		ReadFloorChips();
		Redraw();
	}

	public void Move(int x, int y, int roomNo)
	{
		EndMapMove();
		transform.localPosition = MapPosition(x, y);
	}

	public void MoveTeleport(int x, int y, int roomNo)
	{
		Move(x, y, roomNo);
	}

	/// <summary>
	/// Scrolls to the player's tile over duration seconds, evenly, or slowing down at the end
	/// when the player is blown back.
	/// </summary>
	public void TweenMove(int x, int y, int roomNo, float duration, GameObject caller, bool isBlowback)
	{
		EndMapMove();
		moveTo = MapPosition(x, y);
		Moveing = true;
		moveTween = DOTween.To(() => transform.localPosition, v => transform.localPosition = v, moveTo, duration)
			.SetEase(isBlowback ? Ease.OutQuad : Ease.Linear)
			.OnComplete(() => { Moveing = false; moveTween = null; });
	}

	/// <summary>
	/// Ends a running scroll at its end.
	/// </summary>
	public void EndMapMove()
	{
		if (moveTween == null)
		{
			return;
		}
		moveTween.Kill();
		moveTween = null;
		transform.localPosition = moveTo;
		Moveing = false;
	}

	private void ReadFloorChips()
	{
		var mapArray = MapManager.Instance.mapArray;
		for (int x = 0; x < MapDefine.MAP_MAX_X; x++)
		{
			for (int y = 0; y < MapDefine.MAP_MAX_Y; y++)
			{
				chips[LAYER_BASE, x, y] = mapArray[x, y].baseMapChipId;
				chips[LAYER_BACK, x, y] = mapArray[x, y].backMapChipId;
				chips[LAYER_BACKFRONT, x, y] = mapArray[x, y].backFrontMapChipId;
				chips[LAYER_FRONT, x, y] = mapArray[x, y].frontMapChipId;
			}
		}
	}

	private void SetChip(int layer, int x, int y, int mapchipNo)
	{
		if (x < 0 || x >= MapDefine.MAP_MAX_X || y < 0 || y >= MapDefine.MAP_MAX_Y)
		{
			return;
		}
		chips[layer, x, y] = mapchipNo;
		LoadTexture();
		if (layers != null)
		{
			layers[layer].SetSpriteNo(x, y, mapchipNo > 0 ? mapchipNo : -1);
		}
	}

	/// <summary>
	/// Loads the chip atlas of the floor being played, if not loaded yet, and draws the chips on it.
	/// </summary>
	private void LoadTexture()
	{
		if (textureName != null || MapManager.Instance == null || MapManager.Instance.StageData == null)
		{
			return;
		}
		textureName = MapManager.Instance.StageData.TextureName;
		string loading = textureName;
		ResourceCache.LoadAndRefCountAsComponent<UIAtlas>(textureName, gameObject).Subscribe(loaded =>
		{
			if (loaded == null || textureName != loading)
			{
				return;
			}
			atlas = loaded;
			layers = new NGUIMapUISprite[LAYER_NUM];
			for (int i = 0; i < LAYER_NUM; i++)
			{
				var go = new GameObject("MapChipLayer" + i);
				go.transform.parent = transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				layers[i] = go.AddComponent<NGUIMapUISprite>();
				layers[i].Initialize(atlas, MapDefine.MAP_MAX_X, MapDefine.MAP_MAX_Y, chipWidth, chipHeight);
				layers[i].depth = baseDepth + i;
			}
			Redraw();
		});
	}

	private void Redraw()
	{
		if (layers == null)
		{
			return;
		}
		for (int i = 0; i < LAYER_NUM; i++)
		{
			for (int x = 0; x < MapDefine.MAP_MAX_X; x++)
			{
				for (int y = 0; y < MapDefine.MAP_MAX_Y; y++)
				{
					layers[i].SetSpriteNo(x, y, chips[i, x, y] > 0 ? chips[i, x, y] : -1);
				}
			}
		}
	}

	/// <summary>Where tile (x, y) lies in the layers; x runs right, y down.</summary>
	private Vector3 TilePosition(int x, int y)
	{
		return new Vector3(x * chipWidth, -y * chipHeight, 0f);
	}

	/// <summary>The scroll that puts tile (x, y) at the centre, as the map root does.</summary>
	private Vector3 MapPosition(int x, int y)
	{
		return new Vector3(-x * chipWidth, y * chipHeight, 0f);
	}
}
