/*
 * Builds a debug label for the map cell at x, y. It reads the cell from RogueEngine's mapArray and
 * adds one line per section, in a fixed order: position, chip IDs, floor type, room, door, goal
 * and event. Each section sits in a callback passed to Configure.Condition with its own setting
 * name, so Configure decides which sections run. The label text is replaced on every call.
 */
using System.Text;
using UnityEngine;

public class MapChipDebugPrefab : MonoBehaviour
{
  /// <summary>
  /// x and y must be valid mapArray indices and must be set before UpdateInfo is called.
  /// </summary>
  public int x { get; set; }
  public int y { get; set; }

  public void UpdateInfo()
  {
    StringBuilder builder = new StringBuilder();

    Configure.Condition("Game.DebugMap.Position", () =>
    {
      builder.AppendLine(string.Format("{0},{1}", this.x, this.y));
    });

    Configure.Condition("Game.DebugMap.ChipNo", () =>
    {
      // Writes the four chip IDs on one line, separated by spaces, in the order base, back,
      // backFront, front.
      builder.AppendLine(string.Format("{0} {1} {2} {3}",
                          RogueLib.RogueEngine.Instance.mapManager.mapArray[this.x, this.y].baseMapChipId,
                          RogueLib.RogueEngine.Instance.mapManager.mapArray[this.x, this.y].backMapChipId,
                          RogueLib.RogueEngine.Instance.mapManager.mapArray[this.x, this.y].backFrontMapChipId,
                          RogueLib.RogueEngine.Instance.mapManager.mapArray[this.x, this.y].frontMapChipId));
    });

    Configure.Condition("Game.DebugMap.FloorType", () =>
    {
      // The floor bit is cast straight to the floor type enum.
      RogueLib.FLOOR.TYPE type = (RogueLib.FLOOR.TYPE)RogueLib.RogueEngine.Instance.mapManager.mapArray[this.x, this.y].floorBit;
      if (type == RogueLib.FLOOR.TYPE.UNAVAILABLE)
      {
        builder.AppendLine("NONE");
      }
      else if (type == RogueLib.FLOOR.TYPE.FLOOR)
      {
        builder.AppendLine("FLOOR");
      }
      else if (type == RogueLib.FLOOR.TYPE.WATER)
      {
        builder.AppendLine("WATER");
      }
      else if (type == RogueLib.FLOOR.TYPE.WALL)
      {
        builder.AppendLine("WALL");
      }
      else if (type == RogueLib.FLOOR.TYPE.ROCKWALL)
      {
        builder.AppendLine("ROCKWALL");
      }
      else if (type == RogueLib.FLOOR.TYPE.DOOR)
      {
        builder.AppendLine("DOOR");
      }
      else
      {
        // Values that match none of the listed types show as "----".
        builder.AppendLine("----");
      }
    });

    Configure.Condition("Game.DebugMap.RoomNo", () =>
    {
      // A room number of zero adds no line.
      if (RogueLib.RogueEngine.Instance.mapManager.mapArray[this.x, this.y].roomNo != 0)
      {
        builder.AppendLine(string.Format("Room:{0}", RogueLib.RogueEngine.Instance.mapManager.mapArray[this.x, this.y].roomNo));
      }
    });

    Configure.Condition("Game.DebugMap.IsDoor", () =>
    {
      // Any nonzero door bit counts as a door.
      if (RogueLib.RogueEngine.Instance.mapManager.mapArray[this.x, this.y].isDoorBit != 0)
      {
        builder.AppendLine("Door");
      }
    });

    Configure.Condition("Game.DebugMap.IsGoal", () =>
    {
      // A cell with an empty goal command adds nothing.
      if (RogueLib.RogueEngine.Instance.mapManager.mapArray[this.x, this.y].goalCommand != string.Empty)
      {
        builder.AppendLine("Goal");
      }
    });

    Configure.Condition("Game.DebugMap.IsEvent", () =>
    {
      // The event line is written only when the cell has an event command.
      if (RogueLib.RogueEngine.Instance.mapManager.mapArray[this.x, this.y].eventCommand != string.Empty)
      {
        builder.AppendLine("Event有");
      }
    });

    // If every section is off or adds nothing, the label ends up empty.
    this.GetComponent<UILabel>().text = builder.ToString();
    // The depth is set again on every call.
    this.GetComponent<UILabel>().depth = 51;
  }
}
