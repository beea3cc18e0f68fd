/*
 * Supplies one shared ItemCountData, created on first access through Instance.
 */
using UnityEngine;

public class ItemCountData
{
	public ItemCountData()
	{
		// Skips loading when the shared instance already exists.
		if (instance != null)
		{
			return;
		}
		//load data
		loadData();
	}

	private static ItemCountData instance = null;
	public static ItemCountData Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ItemCountData();
			}
			return instance;
		}
	}

	private void loadData()
	{

	}

	private void saveData()
	{

	}
}
