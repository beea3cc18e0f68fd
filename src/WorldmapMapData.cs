/*
 * MapData holds the area index parsed from JSON; WorldmapMapData holds the map background and area
 * slots.
 */
using System;
using UnityEngine;

[Serializable]
public struct MapData {

    public int index;

    public override string ToString ()
    {
        return "[MapData index: " + index + "]";
    }
}

public class WorldmapMapData : MonoBehaviour
{
	public UITexture Background;
	public WorldmapAreaData[] Areas;

}
