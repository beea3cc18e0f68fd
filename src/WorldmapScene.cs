/*
 * World map modes 0 to 3, and a quest display flag enum.
 */
using UnityEngine;
using SLua;
using ProtocolBuffers;
using FairyGUI;

public enum WorldmapMode
{
    None = 0,
    Story = 1,
    Event = 2,
    Tutorial = 3,
}

[System.Flags]
public enum QuestShowMode
{
    New = 3,
    Clear = 4,
    Done = 8,
}
