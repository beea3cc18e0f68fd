/*
 * Draws the dungeon minimap as two stacked grids of 42 by 68 cells with 8-unit chips, plus a
 * separate player marker. The base layer holds floor and water chips and is written directly by
 * draw, UpdateFloor and deleteObject; the object layer is rebuilt from four id-keyed dictionaries
 * of events, items, traps and enemies. Game code calls the make, delete, show and position methods
 * to edit those dictionaries and set isUpdate, and Update then redraws the object layer in the
 * next frame. Clicking cycles the zoom through half size, full size and hidden, and ResetFloor
 * empties the state for a new floor.
 */
using System.Collections.Generic;
using DG.Tweening;
using RogueLib;
using UnityEngine;

public class MiniMapManager : MonoBehaviour
{
	/// <summary>
	/// Per-object minimap state: cell position, whether it is drawn, and isAsItem, which makes an
	/// enemy draw with the item marker; the constructor's fourth argument sets isAsItem.
	/// </summary>
	private class ObjectInfo
	{
		public int posX;

		public int posY;

		public bool visible;

		public bool isAsItem = false;

		public ObjectInfo(int x, int y, bool v = false, bool enemy = false)
		{
			posX = x;
			posY = y;
			visible = v;
			isAsItem = enemy;
		}
	}

	/// <summary>
	/// GetMinimapChipByName maps each value to a prefab and SetMiniChip maps it to a sprite name;
	/// DamageFloor uses the same floor sprite as Floor.
	/// </summary>
	public enum ColorName
	{
		[EnumLabel("Floor")]
		Floor,
		[EnumLabel("DamageFloor")]
		DamageFloor,
		[EnumLabel("Water")]
		Water,
		[EnumLabel("Player")]
		Player,
		[EnumLabel("Enemy")]
		Enemy,
		[EnumLabel("Item")]
		Item,
		[EnumLabel("Trap")]
		Trap,
		[EnumLabel("Goal")]
		Goal
	}

	/// <summary>
	/// One cell is 8 units; height is negative because rows run downward, matching the literal
	/// offsets used in draw.
	/// </summary>
	private const float WIDTH = 8f;

	private const float HEIGHT = -8f;

	private static MiniMapManager instance;

	public GameObject miniMapRoot;

	public GameObject miniMapBG;

	public GameObject miniMapContainer;

	public UILabel debugSeedNo;

	public UILabel labelAreaName;

	public UILabel labelDungeonName;

	public UILabel labelDungeonFloor;

	public GameObject miniMapFloor;

	public GameObject miniMapDamageFloor;

	public GameObject miniMapWater;

	public GameObject miniMapPlayer;

	public GameObject miniMapEnemy;

	public GameObject miniMapItem;

	public GameObject miniMapTrap;

	public GameObject miniMapGoal;

	private Dictionary<int, ObjectInfo> eventObjectInfo = new Dictionary<int, ObjectInfo>();

	private Dictionary<int, ObjectInfo> enemyObjectInfo = new Dictionary<int, ObjectInfo>();

	private Dictionary<int, ObjectInfo> itemObjectInfo = new Dictionary<int, ObjectInfo>();

	private Dictionary<int, ObjectInfo> trapObjectInfo = new Dictionary<int, ObjectInfo>();

	private GameObject playerObject;

	private NGUIMapUISprite miniMapBaseSprite;

	private NGUIMapUISprite miniMapObjSprite;

	private UIAtlas miniMapAtlas;

	private bool isUpdate;

	private int minimapMode;

	private Tween modeTween;

	/// <summary>
	/// Found lazily with FindObjectOfType and cached, so the first lookup may come from another
	/// component before this Awake runs.
	/// </summary>
	public static MiniMapManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (MiniMapManager)Object.FindObjectOfType(typeof(MiniMapManager));
			}
			return instance;
		}
	}

	private void Awake()
	{
		// Any copy other than the one the lookup returns destroys itself, leaving a single
		// manager.
		if (this != Instance)
		{
			Object.Destroy(base.gameObject);
			return;
		}
		instance = this;
		// The player marker is its own object so it can be positioned freely instead of occupying
		// a grid cell.
		playerObject = Object.Instantiate(miniMapPlayer, Vector3.zero, Quaternion.identity) as GameObject;
		playerObject.transform.parent = miniMapRoot.transform;
		playerObject.transform.localScale = Vector3.one;
		playerObject.name = miniMapPlayer.name;
		// A floor chip is instantiated only to read its atlas, which both grids share, and is then
		// deactivated.
		GameObject gameObject = Object.Instantiate(miniMapFloor);
		miniMapAtlas = gameObject.GetComponent<UISprite>().atlas;
		gameObject.SetActive(false);
		GameObject gameObject2 = new GameObject("miniMap");
		gameObject2.transform.parent = miniMapRoot.transform;
		gameObject2.transform.localScale = Vector3.one;
		miniMapBaseSprite = gameObject2.AddComponent<NGUIMapUISprite>();
		miniMapBaseSprite.Initialize(miniMapAtlas, 42, 68, 8, 8);
		// Object layer depth 56 sits above base layer depth 55, so markers draw over terrain.
		miniMapBaseSprite.depth = 55;
		GameObject gameObject3 = new GameObject("miniObjMap");
		gameObject3.transform.parent = miniMapRoot.transform;
		gameObject3.transform.localPosition = Vector3.zero;
		gameObject3.transform.localScale = Vector3.one;
		miniMapObjSprite = gameObject3.AddComponent<NGUIMapUISprite>();
		miniMapObjSprite.Initialize(miniMapAtlas, 42, 68, 8, 8);
		miniMapObjSprite.depth = 56;
		gameObject2.transform.localPosition = (gameObject3.transform.localPosition = new Vector3((float)miniMapObjSprite.width * 0.5f, (float)miniMapBaseSprite.height * 0.5f));
		// minimapMode starts at 0, so this first advance gives (0 + 1) % 3 = 1, the full-size
		// view.
		UpdateMinimapMode();
	}

	private void Update()
	{
		// Batches changes: however many edits set isUpdate during a frame, the object layer is
		// rebuilt once.
		if (isUpdate)
		{
			drawObjects();
			isUpdate = false;
		}
	}

	public GameObject GetMinimapChipByName(ColorName colorName)
	{
		if (colorName == ColorName.Floor)
		{
			return miniMapFloor;
		}
		if (colorName == ColorName.DamageFloor)
		{
			return miniMapDamageFloor;
		}
		if (colorName == ColorName.Water)
		{
			return miniMapWater;
		}
		if (colorName == ColorName.Player)
		{
			return miniMapPlayer;
		}
		if (colorName == ColorName.Enemy)
		{
			return miniMapEnemy;
		}
		if (colorName == ColorName.Item)
		{
			return miniMapItem;
		}
		if (colorName == ColorName.Trap)
		{
			return miniMapTrap;
		}
		if (colorName == ColorName.Goal)
		{
			return miniMapGoal;
		}
		// Unmatched values return null, which MiniMapWindowChip checks for.
		return null;
	}

	/// <summary>
	/// Floor, damage floor and water go to the base layer and every other marker goes to the object
	/// layer, so clearing objects never removes terrain.
	/// </summary>
	private void SetMiniChip(int x, int y, ColorName color)
	{
		string text = string.Empty;
		bool flag = false;
		switch (color)
		{
		case ColorName.Enemy:
			text = "enemy";
			flag = false;
			break;
		case ColorName.Floor:
		case ColorName.DamageFloor:
			text = "floor";
			flag = true;
			break;
		case ColorName.Goal:
			text = "goal";
			flag = false;
			break;
		case ColorName.Item:
			text = "item";
			flag = false;
			break;
		case ColorName.Player:
			text = "player";
			flag = false;
			break;
		case ColorName.Trap:
			text = "trap";
			flag = false;
			break;
		case ColorName.Water:
			text = "water";
			flag = true;
			break;
		}
		if (flag)
		{
			miniMapBaseSprite.SetSpriteName(x, y, text);
		}
		else
		{
			miniMapObjSprite.SetSpriteName(x, y, text);
		}
	}

	private void ClearMiniChip(int x, int y, bool isBase)
	{
		if (isBase)
		{
			// Sprite number -1 empties the cell.
			miniMapBaseSprite.SetSpriteNo(x, y, -1);
		}
		else
		{
			miniMapObjSprite.SetSpriteNo(x, y, -1);
		}
	}

	public void RefreshMinimapFloor()
	{
		int stageCount = RogueEngine.Instance.GetStageCount(RogueEngine.Instance.Stage.dungeonId);
		int floorNo = RogueEngine.Instance.GetFloorNo();
		// For floor 3 of a 10-stage dungeon the label reads BF 3/10.
		labelDungeonFloor.text = "BF " + floorNo + "/" + stageCount;
	}

	/// <summary>
	/// -1 advances to the next mode, wrapping 2 back to 0; any other value is taken as given.
	/// </summary>
	private void UpdateMinimapMode(int mode = -1)
	{
		if (mode != -1)
		{
			minimapMode = mode;
		}
		else
		{
			minimapMode = (minimapMode + 1) % 3;
		}
		// Killing first matters: killing a mode-2 tween runs its OnKill, which deactivates the
		// layers, so the SetActive(true) calls below must come after it.
		if (modeTween != null)
		{
			modeTween.Kill();
		}
		playerObject.gameObject.SetActive(true);
		miniMapBaseSprite.gameObject.SetActive(true);
		miniMapObjSprite.gameObject.SetActive(true);
		switch (minimapMode)
		{
		case 0:
			modeTween = miniMapRoot.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.3f);
			break;
		case 1:
			modeTween = miniMapRoot.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f);
			break;
		default:
			// Mode 2 shrinks to 0.01 and then deactivates; OnKill repeats this with a forced scale
			// so the hidden state holds even if the tween is killed before it completes.
			modeTween = miniMapRoot.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.3f).OnComplete(delegate
			{
				playerObject.gameObject.SetActive(false);
				miniMapBaseSprite.gameObject.SetActive(false);
				miniMapObjSprite.gameObject.SetActive(false);
			}).OnKill(delegate
			{
				miniMapRoot.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
				playerObject.gameObject.SetActive(false);
				miniMapBaseSprite.gameObject.SetActive(false);
				miniMapObjSprite.gameObject.SetActive(false);
			});
			break;
		}
	}

	public void ClickMinimap()
	{
		UpdateMinimapMode();
	}

	public void SetActive(bool active)
	{
		miniMapRoot.SetActive(active);
	}

	public void ResetFloor()
	{
		// Only the base layer is cleared here; the object layer is rebuilt from the emptied
		// dictionaries on the next drawObjects.
		miniMapBaseSprite.ClearAll();
		eventObjectInfo.Clear();
		itemObjectInfo.Clear();
		enemyObjectInfo.Clear();
		trapObjectInfo.Clear();
		RefreshMinimapFloor();
	}

	public void makeFloor(ref int x, ref int y, byte floorBit)
	{
	}

	public void UpdateFloor(int x, int y, byte floorBit)
	{
		// Only floorBit 16 clears the cell; any other value leaves it unchanged.
		if (floorBit == 16)
		{
			ClearMiniChip(x, y, true);
		}
	}

	public void deleteObject(ref int x, ref int y)
	{
		ClearMiniChip(x, y, true);
	}

	public void makeEnemy(ref int id, ref int x, ref int y)
	{
		// Duplicate ids are ignored; new enemies start hidden until showEnemy or positionEnemy
		// with active true makes them visible.
		if (!enemyObjectInfo.ContainsKey(id))
		{
			enemyObjectInfo[id] = new ObjectInfo(x, y);
			isUpdate = true;
		}
	}

	public void makeEnemyForItem(ref int id, ref int x, ref int y)
	{
		if (!enemyObjectInfo.ContainsKey(id))
		{
			// The entry is flagged isAsItem, so drawObjects shows it with the item marker.
			enemyObjectInfo[id] = new ObjectInfo(x, y, false, true);
			isUpdate = true;
		}
	}

	public void changeEnemyFromItem(int id)
	{
		if (enemyObjectInfo.ContainsKey(id))
		{
			enemyObjectInfo[id].isAsItem = false;
			isUpdate = true;
		}
	}

	public void changeItemFromEnemy(int id)
	{
		if (enemyObjectInfo.ContainsKey(id))
		{
			enemyObjectInfo[id].isAsItem = true;
			isUpdate = true;
		}
	}

	public void deleteEnemy(ref int id)
	{
		if (enemyObjectInfo.ContainsKey(id))
		{
			enemyObjectInfo.Remove(id);
			isUpdate = true;
		}
	}

	public void showEnemy(int id, bool active)
	{
		if (enemyObjectInfo.ContainsKey(id))
		{
			enemyObjectInfo[id].visible = active;
			isUpdate = true;
		}
	}

	public void showEnemyOutofItem(int id, bool active)
	{
		// Enemies currently shown as items keep their visibility.
		if (enemyObjectInfo.ContainsKey(id) && !enemyObjectInfo[id].isAsItem)
		{
			enemyObjectInfo[id].visible = active;
			isUpdate = true;
		}
	}

	public void positionEnemy(int id, int x, int y)
	{
		if (enemyObjectInfo.ContainsKey(id))
		{
			enemyObjectInfo[id].posX = x;
			enemyObjectInfo[id].posY = y;
			isUpdate = true;
		}
	}

	public void positionEnemy(int id, int x, int y, bool active)
	{
		if (enemyObjectInfo.ContainsKey(id))
		{
			enemyObjectInfo[id].posX = x;
			enemyObjectInfo[id].posY = y;
			enemyObjectInfo[id].visible = active;
			isUpdate = true;
		}
	}

	public void makeItem(ref int id, ref int x, ref int y)
	{
		// Unlike remakeItem, an existing id has its position moved, and a redraw is requested
		// either way.
		if (!itemObjectInfo.ContainsKey(id))
		{
			itemObjectInfo.Add(id, new ObjectInfo(x, y));
		}
		else
		{
			itemObjectInfo[id].posX = x;
			itemObjectInfo[id].posY = y;
		}
		isUpdate = true;
	}

	public void remakeItem(ref int id, ref int x, ref int y)
	{
		if (!itemObjectInfo.ContainsKey(id))
		{
			itemObjectInfo.Add(id, new ObjectInfo(x, y));
			isUpdate = true;
		}
	}

	public void deleteItem(ref int id)
	{
		if (itemObjectInfo.ContainsKey(id))
		{
			itemObjectInfo.Remove(id);
			isUpdate = true;
		}
	}

	public void makeEvent(ref int id, ref int x, ref int y)
	{
		if (!eventObjectInfo.ContainsKey(id))
		{
			// Events start hidden; draw reveals each one once its cell's isMinimapBit is set.
			eventObjectInfo.Add(id, new ObjectInfo(x, y));
			isUpdate = true;
		}
	}

	public void makeTrap(ref int id, ref int x, ref int y)
	{
		if (!trapObjectInfo.ContainsKey(id))
		{
			trapObjectInfo.Add(id, new ObjectInfo(x, y));
			isUpdate = true;
		}
	}

	public void deleteTrap(ref int id)
	{
		if (trapObjectInfo.ContainsKey(id))
		{
			trapObjectInfo.Remove(id);
			isUpdate = true;
		}
	}

	public void showTrap(int id, bool active)
	{
		if (trapObjectInfo.ContainsKey(id))
		{
			trapObjectInfo[id].visible = active;
			isUpdate = true;
		}
	}

	public void topHUD(bool topview, bool lockview = false)
	{
		debugSeedNo.text = string.Empty;
		// The seed label is filled only under the Dev condition and otherwise stays blank. Outside
		// top view the root stays visible while background and container are hidden.
		if (topview)
		{
			miniMapRoot.SetActive(true);
			miniMapBG.SetActive(true);
			miniMapContainer.SetActive(true);
			Configure.Condition("Dev", delegate
			{
				debugSeedNo.text = string.Format("seed={0}/{1}/{2}", RogueEngine.Instance.Stage.dungeonId, RogueEngine.Instance.Stage.stageId, RogueEngine.Instance.Stage.seed);
			});
		}
		else if (lockview)
		{
			miniMapRoot.SetActive(true);
			miniMapBG.SetActive(false);
			miniMapContainer.SetActive(false);
		}
		else
		{
			miniMapRoot.SetActive(true);
			miniMapBG.SetActive(false);
			miniMapContainer.SetActive(false);
		}
	}

	public void draw()
	{
		MapManager instance = MapManager.Instance;
		PlayerManager instance2 = PlayerManager.Instance;
		PlayerClass playerClass = instance2.playerClass;
		// mapArray is indexed [x, y]; the loops cover 68 rows of 42 columns, matching the grid
		// size set in Awake.
		for (int i = 0; i < 68; i++)
		{
			for (int j = 0; j < 42; j++)
			{
				// Cells with isMinimapBit 0 are skipped; floorBit 1 draws floor, 2 draws water,
				// and any other value leaves the cell as it is.
				if (instance.mapArray[j, i].isMinimapBit == 0)
				{
					continue;
				}
				if (instance.mapArray[j, i].floorBit == 1)
				{
					SetMiniChip(j, i, ColorName.Floor);
				}
				else if (instance.mapArray[j, i].floorBit == 2)
				{
					SetMiniChip(j, i, ColorName.Water);
				}
			}
		}
		foreach (ObjectInfo value in eventObjectInfo.Values)
		{
			// Revealing an event sets isUpdate so the next Update draws its goal marker.
			if (!value.visible && instance.mapArray[value.posX, value.posY].isMinimapBit != 0)
			{
				value.visible = true;
				isUpdate = true;
			}
		}
		// Converts the player's cell to the centre of its chip, with y counted down from the top;
		// cell (3, 5) gives x = 3 * 8 + 4 = 28 and y = base height - 40 - 4.
		playerObject.transform.localPosition = new Vector3((float)playerClass.position.x * 8f + 4f, miniMapBaseSprite.height + (float)playerClass.position.y * -8f + -4f, 0f);
	}

	public void drawObjects()
	{
		MapManager instance = MapManager.Instance;
		PlayerManager instance2 = PlayerManager.Instance;
		PlayerClass playerClass = instance2.playerClass;
		// With IsItemEye every item is shown; otherwise an item is visible only while MapManager's
		// itemDict holds it with IsShow set.
		if (playerClass.IsItemEye)
		{
			foreach (ObjectInfo value3 in itemObjectInfo.Values)
			{
				value3.visible = true;
			}
		}
		else
		{
			foreach (KeyValuePair<int, ObjectInfo> item in itemObjectInfo)
			{
				if (instance.itemDict.ContainsKey(item.Key) && instance.itemDict[item.Key].IsShow)
				{
					item.Value.visible = true;
				}
				else
				{
					item.Value.visible = false;
				}
			}
		}
		// The whole object layer is wiped and redrawn from the dictionaries on each call.
		miniMapObjSprite.ClearAll();
		// Draw order is goals, items, enemies posing as items, traps, then enemies, so for a
		// shared cell the later marker is written last.
		foreach (ObjectInfo value4 in eventObjectInfo.Values)
		{
			if (value4.visible)
			{
				SetMiniChip(value4.posX, value4.posY, ColorName.Goal);
			}
		}
		foreach (ObjectInfo value5 in itemObjectInfo.Values)
		{
			if (value5.visible)
			{
				SetMiniChip(value5.posX, value5.posY, ColorName.Item);
			}
		}
		foreach (ObjectInfo value6 in enemyObjectInfo.Values)
		{
			if (value6.visible && value6.isAsItem)
			{
				SetMiniChip(value6.posX, value6.posY, ColorName.Item);
			}
		}
		foreach (ObjectInfo value7 in trapObjectInfo.Values)
		{
			if (value7.visible)
			{
				SetMiniChip(value7.posX, value7.posY, ColorName.Trap);
			}
		}
		foreach (ObjectInfo value8 in enemyObjectInfo.Values)
		{
			if (value8.visible && !value8.isAsItem)
			{
				SetMiniChip(value8.posX, value8.posY, ColorName.Enemy);
			}
		}
	}

	public void SetAreaDungeonName(string area, string dungeon)
	{
		labelAreaName.text = area;
		labelDungeonName.text = dungeon;
	}
}
