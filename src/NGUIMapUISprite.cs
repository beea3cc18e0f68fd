using UnityEngine;

/// <summary>
/// One widget that draws a whole grid of same-sized cells from one atlas (a map layer, the
/// mini-map, the dark mask around the player) instead of a sprite object per cell.
/// Cell (0, 0) is the top left; a cell holds the index of its sprite in the atlas, -1 for none.
/// </summary>
public class NGUIMapUISprite : UIWidget
{
	private UIAtlas atlas;
	private int columns;
	private int rows;
	private int cellWidth;
	private int cellHeight;
	private int[,] cells;
	private int[,] masks;
	private bool borderedUv;

	public override Material material
	{
		get { return atlas != null ? atlas.spriteMaterial : null; }
	}

	/// <summary>
	/// Makes an empty grid of columns x rows cells of cellWidth x cellHeight pixels.
	/// </summary>
	public void Initialize(UIAtlas atlas, int columns, int rows, int cellWidth, int cellHeight)
	{
		this.atlas = atlas;
		this.columns = columns;
		this.rows = rows;
		this.cellWidth = cellWidth;
		this.cellHeight = cellHeight;
		cells = new int[columns, rows];
		masks = new int[columns, rows];
		SetDimensions(columns * cellWidth, rows * cellHeight);
		ClearAll();
	}

	/// <summary>
	/// With bordered UVs each cell samples half a texel inside its sprite, so neighbouring sprites
	/// of the atlas don't bleed into the seams.
	/// </summary>
	public void SetBoarderedUv(bool bordered)
	{
		borderedUv = bordered;
	}

	public void SetSpriteName(int x, int y, string spriteName)
	{
		SetSpriteNo(x, y, atlas.spriteList.FindIndex(sp => sp.name == spriteName));
	}

	public void SetSpriteNo(int x, int y, int no)
	{
		if (!Contains(x, y)) return;
		cells[x, y] = no;
	}

	/// <summary>
	/// The mask of a cell, named as a numeric keypad: 0 all covered, -1 open, and 1, 3, 7, 9 the
	/// corner that stays covered.
	/// </summary>
	public void SetMask(int x, int y, int mask)
	{
		if (!Contains(x, y)) return;
		masks[x, y] = mask;
	}

	public void ClearAll()
	{
		for (int x = 0; x < columns; x++)
		{
			for (int y = 0; y < rows; y++)
			{
				cells[x, y] = -1;
				masks[x, y] = -1;
			}
		}
	}

	private bool Contains(int x, int y)
	{
		return x >= 0 && x < columns && y >= 0 && y < rows;
	}
}
