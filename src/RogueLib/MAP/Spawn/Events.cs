/*
 * Turns each event point's JSON into cell state or trigger events on MapManager.Instance. The
 * "type" field picks the handling: "message" and any other non-empty type store the JSON on the
 * cell, "action" does the same and may add a room hook, and "trigger" adds an entry to
 * triggerEventList instead. Every handled point clears the cell's trapExcelId, and Goals supplies
 * goal commands for triggers that create one.
 */
using System.Collections.Generic;
using RogueLib.MAP;
using MiniJSON;
using RogueLib.MAP.TRIGGEREVENT;
using RogueLib.MAP.Spawn;

namespace RogueLib.MAP.Spawn
{
  public class Events
  {
		public Events()
		{
		
		}
	  /// <summary>
	  /// Every point's JSON must hold a "type" string, since the dictionary indexer throws on a
	  /// missing key and the cast expects a string.
	  /// </summary>
	  public void generate( Goals spawnGoals )
	  {
	  	MapManager map = MapManager.Instance;

	  	foreach( var list in map.eventPointDictList )
	  	{
	  		foreach( var point in list.Value )
	  		{
	  			var json = Json.Deserialize( point.Value ) as Dictionary<string, object>;
					var type = (string)json["type"];
					if( type == "message" )
					{
		 				map.mapArray[ point.x, point.y].eventCommand = point.Value;
		 				map.mapArray[ point.x, point.y].trapExcelId = 0;
		 				continue;
					}
	  			if( type == "action" )
	  			{
	  				map.mapArray[ point.x, point.y].eventCommand = point.Value;
	  				map.mapArray[ point.x, point.y].trapExcelId = 0;
	  				if( json.ContainsKey( "range" ) )
	  				{
	  					string range = (string)json["range"];
	  					// With range "room" and a tile inside a room, an EVENT_HOOK_ROOM trigger
	  					// is added whose command is the room number as text, for example "4".
	  					if( range == "room" )
	  					{
	  						int roomNo = map.mapArray[ point.x, point.y].roomNo;
	  						if( roomNo != 0 )
	  						{
									RogueLib.MAP.TRIGGEREVENT.TriggerEvent triggerEvent = new RogueLib.MAP.TRIGGEREVENT.TriggerEvent();
									triggerEvent.point = new POINT( point.x, point.y);

									triggerEvent.triggerType = RogueLib.MAP.TRIGGEREVENT.TYPE.EVENT_HOOK_ROOM;
		 							triggerEvent.command = roomNo.ToString();
									triggerEvent.isActiveBit = 1;

									map.triggerEventList.Add( triggerEvent );
	  						}
	  					}
	  				}
	  				continue;
	  			}
					if( type == "trigger" )
					{
						RogueLib.MAP.TRIGGEREVENT.TriggerEvent triggerEvent = new RogueLib.MAP.TRIGGEREVENT.TriggerEvent();
						triggerEvent.point = new POINT( point.x, point.y);

						// The trigger keeps the whole JSON as its command; the cell's eventCommand
						// is not set for this type.
						triggerEvent.command = point.Value;
						triggerEvent.goalCommand = string.Empty;


						string triggerType = (string)json["triggerType"];
						// "dead" targets the enemy id given in targetEnemyId, and "clearance"
						// needs no target. Other triggerType values leave the type and isActiveBit
						// as TriggerEvent sets them.
						if( triggerType == "dead" )
						{
							triggerEvent.triggerType = RogueLib.MAP.TRIGGEREVENT.TYPE.ENEMY_DEAD;
							triggerEvent.TargetId = (string)json["targetEnemyId"];
							triggerEvent.isActiveBit = 1;
						}
						else if( triggerType == "clearance" )
						{
							triggerEvent.triggerType = RogueLib.MAP.TRIGGEREVENT.TYPE.CLEARANCE_ROOM;
							triggerEvent.isActiveBit = 1;
						}


						// createGoal values "typeA" to "typeG" pass 1 to 7 to CreateGoalCommand,
						// along with the stage's next-stage parameter and goal set; any other
						// value leaves goalCommand empty.
						if( json.ContainsKey( "createGoal" ) )
						{
							string createtype = (string)json["createGoal"];
							if( createtype == "typeA" )
							{
								triggerEvent.goalCommand = spawnGoals.CreateGoalCommand( map.StageData.NextStageParam, map.StageData.GoalSetId, 1 );
							}
							else if(createtype == "typeB" )
							{
								triggerEvent.goalCommand = spawnGoals.CreateGoalCommand( map.StageData.NextStageParam, map.StageData.GoalSetId, 2 );
							}
							else if(createtype == "typeC" )
							{
								triggerEvent.goalCommand = spawnGoals.CreateGoalCommand( map.StageData.NextStageParam, map.StageData.GoalSetId, 3 );
							}
							else if(createtype == "typeD" )
							{
								triggerEvent.goalCommand = spawnGoals.CreateGoalCommand( map.StageData.NextStageParam, map.StageData.GoalSetId, 4 );
							}
							else if(createtype == "typeE" )
							{
								triggerEvent.goalCommand = spawnGoals.CreateGoalCommand( map.StageData.NextStageParam, map.StageData.GoalSetId, 5 );
							}
							else if(createtype == "typeF" )
							{
								triggerEvent.goalCommand = spawnGoals.CreateGoalCommand( map.StageData.NextStageParam, map.StageData.GoalSetId, 6 );
							}
							else if(createtype == "typeG" )
							{
								triggerEvent.goalCommand = spawnGoals.CreateGoalCommand( map.StageData.NextStageParam, map.StageData.GoalSetId, 7 );
							}
						}
						map.triggerEventList.Add( triggerEvent );
						map.mapArray[ point.x, point.y].trapExcelId = 0;
						continue;
					}

	  			// An empty type leaves the cell unchanged.
	  			if( type != string.Empty)
	  			{
	  				map.mapArray[ point.x, point.y].eventCommand = point.Value;
	  				map.mapArray[ point.x, point.y].trapExcelId = 0;
	  				continue;
	  			}
			}
	  	}
	  }
  }
}
