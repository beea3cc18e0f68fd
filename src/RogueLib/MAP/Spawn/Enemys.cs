/*
 * Places enemies on a generated map and gives some of them extra strength. Generate (single
 * player) and GeneratePVP walk every room's enemy points. A point value of 11 or more names a
 * fixed enemy, and a value from 1 to 10 picks one of ten weighted tables that
 * EnemyLotsTable.FromStageSetList builds from the stage's enemy set. Each spawned enemy receives
 * the stage driver parameters that CreateStageDriverParam merges into margedPartyDriverParams;
 * every generate and respawn method rebuilds them first, so lookups by point value stay in range.
 * The two RespawnGenerate overloads add one enemy later, and Generate ends by handing out stage
 * fangs through LotsAddFang once the enemies exist.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RogueLib.MAP.TRIGGEREVENT;
using RogueLib.MAP;
using RenriRia.CS;

namespace RogueLib.MAP.Spawn
{

  public class Enemys
  {
    /// <summary>
    /// Point values 1 to 10 select a lots table and a driver parameter set; ENEMY_TYPE_A is 1, so
    /// the table index is the value minus 1.
    /// </summary>
    public const int ENEMY_TYPE_A=1;
    public const int ENEMY_TYPE_B=2;
    public const int ENEMY_TYPE_C=3;
    public const int ENEMY_TYPE_D=4;
    public const int ENEMY_TYPE_E=5;
    public const int ENEMY_TYPE_F=6;
    public const int ENEMY_TYPE_G=7;
    public const int ENEMY_TYPE_H=8;
    public const int ENEMY_TYPE_I=9;
    public const int ENEMY_TYPE_J=10;
    /// <summary>
    /// ENEMY_START (11) is both the size of margedPartyDriverParams and the threshold: points
    /// valued 11 or more are fixed enemies, whose enemy id Generate takes as value minus 10.
    /// </summary>
    public const int ENEMY_START=11;

    /// <summary>
    /// One entry of the JSON array in SystemData.stageDropFangs; only entries whose StageId matches
    /// the current stage are used.
    /// </summary>
    public class StageDropFang
    {
      public int StageId;
      public DropFangs[] DropFangs;
    }

    /// <summary>
    /// A fang for one enemy of EnemyId; Generate skips entries whose EnemyId or Level is 0, and the
    /// Plus values go straight to EnemyManager.AddFang.
    /// </summary>
    public class DropFangs
    {
      public int EnemyId;
      public int Level;
      public int PlusHp;
      public int PlusAttack;
      public int PlusDefense;
    }    
    /// <summary>
    /// Maps a fang's EnemyId to the enemyNo values of spawned enemies that this stage has not yet
    /// given a fang. It is filled on first use of each id, shrunk by each grant, and replaced at
    /// every Generate.
    /// </summary>
    private Dictionary<int, List<int>> lotsFangList = new Dictionary<int, List<int>>();
    /// <summary>
    /// Index 0 holds only the common AddDriverParam entries, and indexes 1 to 10 hold the common
    /// entries plus those of AddDriverParamA to AddDriverParamJ. It always has 11 entries after
    /// CreateStageDriverParam, even when parsing stops early.
    /// </summary>
    public Dictionary<int ,Dictionary<string, int> > margedPartyDriverParams=new Dictionary<int, Dictionary<string, int>>();

		public Enemys()
		{
		
		}

    /// <summary>
    /// Rebuilds margedPartyDriverParams from the stage's DriverParam JSON. Entries are "key:value"
    /// pairs separated by commas; numbers for the same key add up, and a bare key sets it to 0.
    /// Example: AddDriverParam "X:2,X:3" and AddDriverParamB "X:1,Y" give index 0 {X:5} and index 2
    /// {X:6, Y:0}.
    /// </summary>
    public void CreateStageDriverParam()
    {
      string stageDriverParam = string.Empty;
      // In the scene named "03_Game" the stage comes from MapManager.Instance; any other scene
      // reads it from PVPEngine.mapManager.
      if( DfangUtil.GetSceneName() == "03_Game" )
      {
        stageDriverParam = MapManager.Instance.StageData.DriverParam;
      }
      else
      {
        stageDriverParam = PVPEngine.mapManager.StageData.DriverParam;
      }

      // The 11 empty dictionaries are created before any early return, so callers can index by
      // point value 0 to 10 even when the stage has no parameters.
      margedPartyDriverParams.Clear();
      for(int i=0;i<ENEMY_START;i++)
      {
        margedPartyDriverParams.Add(i,new Dictionary<string, int>() );
      }
      // Only text starting with '{' is parsed as a JSON object; anything else leaves every set
      // empty.
      if( string.IsNullOrEmpty(stageDriverParam) || stageDriverParam[0] != '{')
      {
        return;
      }
      var jobj = JsonConvert.DeserializeObject<JObject>(stageDriverParam);
      if( jobj == null )
      {
        return;
      }
      int num;
      var margedDriverParams = new Dictionary<string, int>();
      var partyDriverParams = jobj["AddDriverParam"];
      if( partyDriverParams != null )
      {
        // Entries are split on ',' and then on ':'. Keys are not trimmed, so " X" and "X" count as
        // different keys, and an entry with a non-numeric value or more than one ':' is dropped.
        var paramKeyAndValues = partyDriverParams.ToString();
        var paramKeyValues = paramKeyAndValues.Split(',');
        foreach( var paramKeyValue in paramKeyValues )
        {
          var items = paramKeyValue.Split(':');
          if ( items.Length == 2 && int.TryParse(items[1], out num) ) 
          {
            if( margedDriverParams.ContainsKey(items[0]) )
            {
              margedDriverParams[items[0]] += num;
            }
            else
            {
              margedDriverParams.Add(items[0], num);
            }
          }
          else if( items.Length == 1 )
          {
            // A bare key resets its value to 0, even after earlier entries have added to it.
            if( margedDriverParams.ContainsKey(items[0]) )
            {
              margedDriverParams[items[0]] = 0;
            }
            else
            {
              margedDriverParams.Add(items[0], 0);
            }
          }
        }
      }

      // Each set gets its own copy, so the per-type merges below change neither the common values
      // nor other types.
      for(int i=0; i<ENEMY_START; i++)
      {
       margedPartyDriverParams[i]= new Dictionary<string, int>(margedDriverParams);
      }

      // ids[i] turns type number i into its key suffix; index 0 is unused because the loop starts
      // at ENEMY_TYPE_A.
      var ids=new string[]{String.Empty, "A", "B", "C", "D", "E", "F", "G", "H", "I", "J"};

      for(int i=ENEMY_TYPE_A; i<ENEMY_START; i++)
      { 
        var driverParams = jobj[string.Format("AddDriverParam{0}", ids[i]) ];
        if( driverParams == null )
        {
          continue;
        }
        var paramKeyAndValues = driverParams.ToString();
        var paramKeyValues = paramKeyAndValues.Split(',');
        // The same merge rules as above, now applied on top of the common values for type i.
        foreach( var paramKeyValue in paramKeyValues )
        {
          var items = paramKeyValue.Split(':');
          if ( items.Length == 2 && int.TryParse(items[1], out num) ) 
          {
            if( margedPartyDriverParams[i].ContainsKey(items[0]) )
            {
              margedPartyDriverParams[i][items[0]] += num;
            }
            else
            {
              margedPartyDriverParams[i].Add(items[0], num);
            }
          }
          else if( items.Length == 1 )
          {
            if( margedPartyDriverParams[i].ContainsKey(items[0]) )
            {
              margedPartyDriverParams[i][items[0]] = 0;
            }
            else
            {
              margedPartyDriverParams[i].Add(items[0], 0);
            }
          }
        }

      }
    }
		/// <summary>
		/// Registers the enemies a stage can contain, through EnemyManager.Instance. Each distinct
		/// enemy id goes into spawnList, and each full set Id string goes into rebirthList unless
		/// FindString reports MIMETIC in the enemy's DriverParam. rebirthList is cleared first.
		/// </summary>
		public void CreatSpawnList()
		{
	    EnemyManager eneMane = EnemyManager.Instance;
			MapManager mapMane = MapManager.Instance;
      eneMane.ClearRebirthList();
			var enemySet = StageDataManager.Instance.GetEnemySetData(mapMane.StageData.EnemySetId);
      if( enemySet == null )
      {
        return;
      }
  		for(int i=ENEMY_TYPE_A;i<=ENEMY_TYPE_J;i++)
			{
	  		// Enemy sets may hold fewer than ten entries or contain nulls; missing types are
	  		// skipped.
	  		if( enemySet.Count < i )
       	continue;
       	if( enemySet[i-1] == null )
       	continue;
				var stageSetList = enemySet[i-1];
      	var items = stageSetList.ItemsList;
        foreach(var setItem in items)
        {
        	int eneId;
        	// An Id of the form "id:magnification" contributes only the part before ':' here;
        	// int.Parse throws on a non-numeric id.
        	if( setItem.Id.Contains( ":" ) )
        	{
        		var ids = setItem.Id.Split(':');
        		eneId = int.Parse( ids[0] );
        	}
        	else
        	{
        		eneId = int.Parse( setItem.Id );
        	}
	        var eneData = ExcelDataManager.Instance.GetEnemyData( eneId );
	        if( eneData == null ) 
          {
	        	continue;
	        }	
		      if( !eneMane.spawnList.Contains(eneId) )
		        eneMane.spawnList.Add(eneId);

          // rebirthList keeps the whole Id, magnification included, so "12:2" and "12" become two
          // entries.
          if( !StringToDictionary.FindString( eneData.DriverParam, "MIMETIC", ",") 
          &&  !eneMane.rebirthList.Contains( setItem.Id ) )
          {
            eneMane.rebirthList.Add( setItem.Id );
          }

        }
      }
		}
    /// <summary>
    /// Spawns the PVP map's enemies through PVPEngine.enemyManager, using the room lists and layout
    /// of MapManager.Instance. Every eligible point in a room with a nonzero enemy lot count gets
    /// one draw; the count itself is not consumed.
    /// </summary>
    public void GeneratePVP()
    {
			CreateStageDriverParam();
			List<EnemyLotsTable> enemyLotsTable = null;
			// With EnemySetId 0 the table stays null and no enemy is spawned, although the loops
			// still run.
			if( MapManager.Instance.StageData.EnemySetId != 0 )
			{
				var enemySet = StageDataManager.Instance.GetEnemySetData(MapManager.Instance.StageData.EnemySetId);
				if( enemySet == null ) return;
				enemyLotsTable = EnemyLotsTable.FromStageSetList( enemySet );
			}


      // Generation stops early when the point list under room key 1 is empty.
      List<POINTINT> points = MapManager.Instance.enemyPointDictList[1];
      if( points.Count == 0 )
      {
        UnityEngine.Debug.Log("not found Stage Enemy Point");
        return;
      }
      int[] keys = new int[MapManager.Instance.roomDict.Keys.Count];
      MapManager.Instance.roomDict.Keys.CopyTo(keys, 0);

      for( int j=0; j<keys.Length; j++)
      {
        int lots = MapManager.Instance.roomLotsCountDict[ keys[j] ].enemy;
				if( lots == 0 )
				{
					continue;
				}

        if( !MapManager.Instance.enemyPointDictList.ContainsKey(keys[j]) )
        {
          continue;
        }

        List<POINTINT> enemyPoints = MapManager.Instance.enemyPointDictList[ keys[j] ];
      	for( int i=0; i<enemyPoints.Count; i++)
      	{
					// Fixed placements (11 and above) are not handled in PVP.
					if( enemyPoints[i].Value >= ENEMY_START )
					{
						continue;
					}
					var map = MapManager.Instance.mapArray[ enemyPoints[i].x, enemyPoints[i].y ];
					if (map.isDoorBit != 0)
					{
						continue;
					}
					// Tiles with a door or a floorBit of 16, 48 or 0 never receive a random enemy;
					// the same test appears in every spawn path.
					if( map.floorBit == 16 ||
						map.floorBit == 48 || 
						map.floorBit == 0 )
					{ continue; }

	        POINT point;

					if( enemyLotsTable != null )
					{
						// The table at Value-1 may return null (when it is empty or its padding
						// slot is drawn), which leaves the point empty.
						Master.Enemy enemyMaster = enemyLotsTable[ enemyPoints[i].Value-1 ].Lots();
						if( enemyMaster != null)
						{
				        point = new POINT( enemyPoints[i].x, enemyPoints[i].y );
					        if( !PVPEngine.enemyManager.Create( point, enemyMaster ) )
					        	continue;
									
			        // The new enemy is reached through the cell's enemyNo after Create, and it
			        // gets the driver set matching the point's type.
			        PVPEngine.enemyManager.enemyClasses[ (int)(MapManager.Instance.mapArray[ point.x, point.y].enemyNo) ].ModifyDriverParams(margedPartyDriverParams[enemyPoints[i].Value]);
              if (MapManager.Instance.mapArray[ point.x, point.y].enemyDirection != DIRECTION.NONE )
              {
				        PVPEngine.enemyManager.enemyClasses[ (int)(MapManager.Instance.mapArray[ point.x, point.y].enemyNo) ].direction = MapManager.Instance.mapArray[ point.x, point.y].enemyDirection;
              }
			        // FIX_DIR overrides the cell's direction: its value is turned into a list of
			        // directions, and one of them is picked at random.
			        if( PVPEngine.enemyManager.enemyClasses[ MapManager.Instance.mapArray[ point.x, point.y].enemyNo ].IsDriverParam( "FIX_DIR" ) )
			        {
			          var dirs = DirectionHelper.Conv10KeyStringToDirections( PVPEngine.enemyManager.enemyClasses[ MapManager.Instance.mapArray[ point.x, point.y].enemyNo ].GetDriverParam( "FIX_DIR" )["FIX_DIR"] );
			          if( dirs.Length > 0 )
			            PVPEngine.enemyManager.enemyClasses[ MapManager.Instance.mapArray[ point.x, point.y].enemyNo ].direction = dirs[ RogueDataManager.Random.RangeInt( 0, dirs.Length ) ];
			        }
						}
						else
						{
							continue;
						}
						continue;
					}
        }
      }
    }
		/// <summary>
		/// Builds the single-player enemy layout. The order matters: spawn lists and driver params
		/// are rebuilt first, fixed and type G points are filled next, and random enemies are then
		/// drawn per room. Fangs come last because they search enemies that already exist.
		/// </summary>
		public void Generate()
		{	
			var engine = RogueEngine.Instance;
	    EnemyManager eneMane = EnemyManager.Instance;
			MapManager mapMane = MapManager.Instance;
			var data = ExcelDataManager.Instance;
			CreatSpawnList();
			CreateStageDriverParam();
	  	int[] keys = new int[ mapMane.roomDict.Keys.Count ];
			mapMane.roomDict.Keys.CopyTo( keys, 0 );
      
			var enemySet = StageDataManager.Instance.GetEnemySetData(mapMane.StageData.EnemySetId);
      if( enemySet == null )
      {
        return;
      }
			var enemyLotsTable = EnemyLotsTable.FromStageSetList( enemySet );
    	for( int j=0; j<keys.Length; j++)
    	{
				if (!mapMane.enemyPointDictList.ContainsKey(keys[j]))
				{
					continue;
				}

        var enemyPoints = mapMane.enemyPointDictList [keys [j]];

        for (int i = 0; i < enemyPoints.Count; i++)
        {
					// No enemy is placed on the player's tile in this first pass.
					if( PlayerManager.Instance.playerClass.position.Equals( enemyPoints[i].x, enemyPoints[i].y) )
					{ continue; }

					if( enemyPoints[i].Value >= ENEMY_START )
	    		{
						// Example: a point value of 15 creates enemy 15 - 11 + 1 = 5 with
						// magnification 0 and only the common driver params (index 0).
						Master.Enemy r_asEnemySetEnemy = data.GetEnemyData( enemyPoints[i].Value - ENEMY_START + 1 );
      			var point = new POINT( enemyPoints[i].x, enemyPoints[i].y );
      			if (!eneMane.Create (point, r_asEnemySetEnemy, 0) )
	        	{
	        		continue;
	        	}
      			eneMane.enemyClasses[ (int)(mapMane.mapArray[ point.x, point.y].enemyNo) ].ModifyDriverParams(margedPartyDriverParams[0]);
            if (mapMane.mapArray[ point.x, point.y].enemyDirection != DIRECTION.NONE )
            {
				      eneMane.enemyClasses[ (int)(mapMane.mapArray[ point.x, point.y].enemyNo) ].direction = mapMane.mapArray[ point.x, point.y].enemyDirection;
            }
						if( eneMane.enemyClasses[ mapMane.mapArray[ point.x, point.y].enemyNo ].IsDriverParam( "FIX_DIR" ) )
						{
							var dirs = DirectionHelper.Conv10KeyStringToDirections( eneMane.enemyClasses[ mapMane.mapArray[ point.x, point.y].enemyNo ].GetDriverParam( "FIX_DIR" )["FIX_DIR"] );
							if( dirs.Length > 0 ) eneMane.enemyClasses[ mapMane.mapArray[ point.x, point.y].enemyNo ].direction = dirs[ RogueDataManager.Random.RangeInt( 0, dirs.Length ) ];
						}
			      // Fixed enemies also get their sleep state updated from
			      // Calculation.ContinuousState; random ones do not.
			      eneMane.enemyClasses[ mapMane.mapArray [point.x, point.y].enemyNo ].UpdateSleep( Calculation.ContinuousState );
					}
					else if( enemyPoints[i].Value == ENEMY_TYPE_G )
					{
						// Every type G point gets its own draw from table G here, which is why the
						// later room passes skip G.
						Master.Enemy enemyMaster = enemyLotsTable[ enemyPoints[i].Value-1 ].Lots();
						if( enemyMaster != null)
						{
			        var point = new POINT( enemyPoints[i].x, enemyPoints[i].y );
				        if( !eneMane.Create( point, enemyMaster, 0 ) )
				        	continue;
			        eneMane.enemyClasses[ (int)(mapMane.mapArray[ point.x, point.y].enemyNo) ].ModifyDriverParams(margedPartyDriverParams[enemyPoints[i].Value]);
              if (mapMane.mapArray[ point.x, point.y].enemyDirection != DIRECTION.NONE )
              {
				        eneMane.enemyClasses[ (int)(mapMane.mapArray[ point.x, point.y].enemyNo) ].direction = mapMane.mapArray[ point.x, point.y].enemyDirection;
              }
			        if( eneMane.enemyClasses[ mapMane.mapArray[ point.x, point.y].enemyNo ].IsDriverParam( "FIX_DIR" ) )
			        {
			          var dirs = DirectionHelper.Conv10KeyStringToDirections( eneMane.enemyClasses[ mapMane.mapArray[ point.x, point.y].enemyNo ].GetDriverParam( "FIX_DIR" )["FIX_DIR"] );
			          if( dirs.Length > 0 ) eneMane.enemyClasses[ mapMane.mapArray[ point.x, point.y].enemyNo ].direction = dirs[ RogueDataManager.Random.RangeInt( 0, dirs.Length ) ];
			        }
						}
						else
						{
							continue;
						}
						continue;
					}
				}
			}

			// For DriverName "MapTypeA" every eligible point is filled, as in PVP; other maps draw
			// only as many points as the room's lot count.
			if( mapMane.StageData.DriverName == "MapTypeA" )
			{
	    	for( int j=0; j<keys.Length; j++)
	    	{
	        int lots = mapMane.roomLotsCountDict[ keys[j] ].enemy;
					if( lots == 0 )
	        {
						continue;
					}

	        if( !mapMane.enemyPointDictList.ContainsKey(keys[j]) )
	        {
	          continue;
	        }

	        var enemyPoints = mapMane.enemyPointDictList[ keys[j] ];
          for (int i = 0; i < enemyPoints.Count; i++)
					{
						if( enemyPoints[i].Value >= ENEMY_START || enemyPoints[i].Value == ENEMY_TYPE_G)
						{
							continue;
						}
						var map = mapMane.mapArray[ enemyPoints[i].x, enemyPoints[i].y];
						if (map.isDoorBit != 0)
						{
							continue;
						}
						if ( map.floorBit == 16 ||
							map.floorBit == 48 || 
							map.floorBit == 0 )
						{ continue; }

						if( PlayerManager.Instance.playerClass.position.Equals( enemyPoints[i].x, enemyPoints[i].y) )
						{ continue; }

						Master.Enemy enemyMaster = enemyLotsTable[ enemyPoints[i].Value-1 ].Lots();
						if( enemyMaster != null)
						{
			        var point = new POINT( enemyPoints[i].x, enemyPoints[i].y );
				        if( !eneMane.Create( point, enemyMaster, 0 ) )
				        	continue;
				      eneMane.enemyClasses[ (int)(mapMane.mapArray[ point.x, point.y].enemyNo) ].ModifyDriverParams(margedPartyDriverParams[enemyPoints[i].Value]);
              if (mapMane.mapArray[ point.x, point.y].enemyDirection != DIRECTION.NONE )
              {
				        eneMane.enemyClasses[ (int)(mapMane.mapArray[ point.x, point.y].enemyNo) ].direction = mapMane.mapArray[ point.x, point.y].enemyDirection;
              }
			        if( eneMane.enemyClasses[ mapMane.mapArray[ point.x, point.y].enemyNo ].IsDriverParam( "FIX_DIR" ) )
			        {
			          var dirs = DirectionHelper.Conv10KeyStringToDirections( eneMane.enemyClasses[ mapMane.mapArray[ point.x, point.y].enemyNo ].GetDriverParam( "FIX_DIR" )["FIX_DIR"] );
			          if( dirs.Length > 0 ) eneMane.enemyClasses[ mapMane.mapArray[ point.x, point.y].enemyNo ].direction = dirs[ RogueDataManager.Random.RangeInt( 0, dirs.Length ) ];
			        }
						}
					}
				}
			}
			else
			{
	  		// Rooms missing from roomLotsCountDict are skipped instead of being looked up.
	  		for( int roomLoop=0; roomLoop<keys.Length; roomLoop++ )
	    	{
					if( !mapMane.roomLotsCountDict.ContainsKey( keys[roomLoop]) )
					{
						continue;
					}

	        int lots = mapMane.roomLotsCountDict[ keys[roomLoop] ].enemy;
	        if( lots == 0 )
	        {
						continue;
					}

	        if( !mapMane.enemyPointDictList.ContainsKey(keys[roomLoop]) )
	        {
	          continue;
	        }

	        var enemyPoints = mapMane.enemyPointDictList[ keys[roomLoop] ];

	        // candidate keeps only points of types 1 to 10, except G, that pass the door and
	        // floorBit tests.
	        var candidate = new List<POINTINT>( enemyPoints.Count );
          for (int i = 0; i < enemyPoints.Count; i++)
					{
						if( enemyPoints[i].Value >= ENEMY_START || enemyPoints[i].Value == ENEMY_TYPE_G )
						{
							continue;
						}
						var map = mapMane.mapArray[ enemyPoints[i].x, enemyPoints[i].y ];
						if (map.isDoorBit != 0)
						{
							continue;
						}
						if( map.floorBit == 16 ||
							map.floorBit == 48 || 
							map.floorBit == 0 )
						{ continue; }
						candidate.Add( enemyPoints[i] );
					}
					if( candidate.Count == 0 )
					{
						continue;
					}

					// Each pass consumes one lot whether or not an enemy is made. Example: with 3
					// lots and two candidates, two successful draws empty the list and end the
					// loop. A null draw or a failed Create uses up a lot but leaves the point
					// available to later draws.
					while( lots > 0 )
					{
						--lots;

						POINTINT lotsPoint = RogueDataManager.Random.Lots<POINTINT>(ref candidate);
						Master.Enemy enemyMaster = enemyLotsTable[ lotsPoint.Value-1 ].Lots();
				
						if( enemyMaster != null)
						{	
		          var point = new POINT( lotsPoint.x, lotsPoint.y );
		          if( !eneMane.Create( point, enemyMaster, 0 ) )
		          	continue;
		        	eneMane.enemyClasses[ (int)(mapMane.mapArray[ point.x, point.y].enemyNo) ].ModifyDriverParams(margedPartyDriverParams[lotsPoint.Value]);
              if (mapMane.mapArray[ point.x, point.y].enemyDirection != DIRECTION.NONE )
              {
		        		eneMane.enemyClasses[ (int)(mapMane.mapArray[ point.x, point.y].enemyNo) ].direction = mapMane.mapArray[ point.x, point.y].enemyDirection;
              }
		        		if( eneMane.enemyClasses[ mapMane.mapArray[ point.x, point.y].enemyNo ].IsDriverParam( "FIX_DIR" ) )
		        		{
		          		var dirs = DirectionHelper.Conv10KeyStringToDirections( eneMane.enemyClasses[ mapMane.mapArray[ point.x, point.y].enemyNo ].GetDriverParam( "FIX_DIR" )["FIX_DIR"] );
		          		if( dirs.Length > 0 ) eneMane.enemyClasses[ mapMane.mapArray[ point.x, point.y].enemyNo ].direction = dirs[ RogueDataManager.Random.RangeInt( 0, dirs.Length ) ];
		        		}
			        	// A filled point leaves the list, so no tile is drawn twice within a room.
			        	candidate.Remove( lotsPoint );
			        	if( candidate.Count == 0 )
			        	{
			        		break;
			        	}
			        	continue;
							}
							else
							{
								continue;
							}
						}
	        }
				}


      // A fresh map each Generate, so candidates cached by an earlier Generate are dropped.
      lotsFangList = new Dictionary<int, List<int>>();
      if( engine.SystemData.stageDropFangs != string.Empty )
      {
        // The JSON holds an array of StageDropFang; each matching drop with a nonzero EnemyId and
        // Level gives one fang.
        var sdf= JsonConvert.DeserializeObject<StageDropFang[]>(engine.SystemData.stageDropFangs);

        for( int i=0; i<sdf.Length; i++ )
        {
          if( sdf[i].StageId == engine.Stage.stageId )
          {
            for( int j=0; j<sdf[i].DropFangs.Length; j++ )
            {
              if( sdf[i].DropFangs[j].EnemyId != 0 && sdf[i].DropFangs[j].Level != 0 )
              LotsAddFang( sdf[i].DropFangs[j] );
            }
          }
        }
      }
		}

    /// <summary>
    /// Gives one fang to a random spawned enemy of drop.EnemyId. The candidate list for each id is
    /// built on first use by scanning enemyClasses from index 1. Each chosen enemyNo is removed, so
    /// several drops of one id land on different enemies until none remain; after that, further
    /// drops do nothing.
    /// </summary>
    private void LotsAddFang( DropFangs drop )
    {
      EnemyManager enemyManager = EnemyManager.Instance;

      //枠が無ければ追加
      if( !lotsFangList.ContainsKey( drop.EnemyId ) )
      {
        var newList = new List<int>();
        for( int i=1; i<enemyManager.enemyClasses.Length; i++ )
        {
          if( enemyManager.enemyClasses[i].excelId == drop.EnemyId )
          {
            newList.Add( enemyManager.enemyClasses[i].enemyNo );
          }
        }   
        lotsFangList.Add( drop.EnemyId, newList );
      }

      //指定の敵はいない
      if( lotsFangList[drop.EnemyId].Count == 0 )
      {
        return;
      }

      // Lots takes its list by ref, so it is given a copy; the cached list changes only through
      // the Remove below.
      var lotsList = new List<int>( lotsFangList[drop.EnemyId] );

      //抽選
      int enemyNo = RogueDataManager.Random.Lots<int>( ref lotsList );
      
      //抽選したえねみーnoを取り出し候補から外す
      lotsFangList[drop.EnemyId].Remove( enemyNo );

      //エネミーに牙を付与
      enemyManager.AddFang( enemyNo, drop.Level, drop.PlusHp, drop.PlusAttack, drop.PlusDefense );
    } 
    /// <summary>
    /// A weighted draw table: lotsTable[k] is the weight of lotsEnemy[k], and lotsMax is their sum.
    /// A null in lotsEnemy is a draw that yields no enemy.
    /// </summary>
    public class EnemyLotsTable
    {
		  public int lotsMax=0;
		  public List<int> lotsTable=new List<int>();
		  public List<Master.Enemy> lotsEnemy=new List<Master.Enemy>();

		  public EnemyLotsTable()
		  {
      }

		  public Master.Enemy Lots()
		  {
		    // An empty table (lotsMax 0) returns null without drawing.
		    if( lotsMax == 0 )
		    {
		      return null;
		    }
        int num= RogueDataManager.Random.ListLots(ref lotsTable, ref lotsMax);
		    return lotsEnemy[ num ];
		  }

      /// <summary>
      /// Builds exactly ten tables, index i-1 for type i, so callers can index by point value minus
      /// 1; missing or null sets give empty tables. With ignoreRespown, enemies whose DriverParam
      /// contains ROCK, TRAPGOLD, INVISIBLE, MIMETIC or NotRESPAWN, or whose Id is 5000 to 5999,
      /// are left out, and withoutFly further keeps only those containing FLY.
      /// </summary>
      public static List<EnemyLotsTable> FromStageSetList( IList<Master.StageSetList> enemySet, bool ignoreRespown=false,  bool withoutFly = false )
      {
      
   		  var logicalArea = new List<EnemyLotsTable>();

        for(int i=ENEMY_TYPE_A; i<=ENEMY_TYPE_J; i++)
		    {
 			    var logic = new EnemyLotsTable();
   
          if( enemySet.Count < i )
        	{
        		logicalArea.Add( logic );
		    		continue;
          }

        	if( enemySet[i-1] == null )
        	{
        		logicalArea.Add( logic );
		    		continue;
          }

		      var stageSetList = enemySet[i-1];
        	var items = stageSetList.ItemsList;
          foreach(var setItem in items)
          {
          	int eneId;
            string magnification = string.Empty;
          	if( setItem.Id.Contains( ":" ) )
          	{
          		var ids = setItem.Id.Split(':');
          		eneId = int.Parse( ids[0] ); 
              // The text after ':' is the magnification passed to UpdateMagnification; without ':'
              // an empty string is passed.
              magnification = ids[1].Trim();
          	}
          	else
          	{
          		eneId = int.Parse( setItem.Id );
          	}

		      Master.Enemy eneMaster =  ExcelDataManager.Instance.GetEnemyData( eneId );

		      if( eneMaster == null ) 
          {
		       	continue;
		      }	
		      if (ignoreRespown)
		      {
		        // Contains is a substring test, so any DriverParam text holding the word matches.
		        if (eneMaster.DriverParam.Contains ("ROCK"))
		        {
		          continue;
		        }
		        if (5000 <= eneMaster.Id && eneMaster.Id < 6000 )
		        {
		          continue;
		        }
		        if (eneMaster.DriverParam.Contains ("TRAPGOLD"))
		        {
		          continue;
		        }
		        if (eneMaster.DriverParam.Contains ("INVISIBLE"))
		        {
		          continue;
		        }		
		        if (eneMaster.DriverParam.Contains ("MIMETIC"))
		        {
		          continue;
		        }		        
		        if (eneMaster.DriverParam.Contains ("NotRESPAWN"))
		        {
		          continue;
		        }
		        if( withoutFly )
		        {
			        if( ! eneMaster.DriverParam.Contains( "FLY" ) )
			        {
			        	continue;
			        }
			      }
		      }
		      eneMaster = eneMaster.UpdateMagnification(magnification);
            logic.lotsEnemy.Add( eneMaster );
            logic.lotsTable.Add( setItem.Num );
            logic.lotsMax += setItem.Num;
          }
          // When the weights fall short of the set's Total, a null slot takes the rest. Example:
          // weights 30 and 20 with Total 100 add a null of weight 50, making lotsMax 100, so half
          // of the weight yields no enemy. Respawn tables skip this padding.
          if( !ignoreRespown )
          {
		        if( logic.lotsMax < stageSetList.Total )
		        {
		          logic.lotsEnemy.Add( null );
		          logic.lotsTable.Add( stageSetList.Total - logic.lotsMax );
		          logic.lotsMax=stageSetList.Total;
		        }
		      }
		      logicalArea.Add( logic );
	      }
        return logicalArea;
	    }
    }
 
    /// <summary>
    /// Tries up to ten times to add one enemy in a random room other than the player's, outside a
    /// rectangle around the player. Returns the new enemyNo, or 0 when every try fails.
    /// </summary>
    public int RespawnGenerate()
    {
    	CreateStageDriverParam();
	    // Area starts at the player's position and is enlarged by 14 and by ENEMY_TYPE_J (10);
	    // points inside it are rejected.
	    var Area = new RECT( PlayerManager.Instance.playerClass.position );

	    // プレイヤールームから一定距離はずす
		  Area.Enlarge( 14, ENEMY_TYPE_J );

		  // ルームキー
		  int nPlayerRoomNo = PlayerManager.Instance.playerClass.inRoomNo;

		  // ルーム一覧
	    int[] keys = new int[ MapManager.Instance.roomDict.Keys.Count ];
	    MapManager.Instance.roomDict.Keys.CopyTo( keys, 0 );

				MapManager mapMane = MapManager.Instance;

			var enemySet = StageDataManager.Instance.GetEnemySetData(mapMane.StageData.EnemySetId);
      if( enemySet == null )
      {
        return 0;
      }
      bool withoutLand = true;
      // withoutLand is passed as ignoreRespown, so by default the respawn exclusions apply and no
      // null padding is added; a configuration flag turns both off.
      if( Configure.GetBool( "DF-3273.Disable", false ) )
			{
				withoutLand = false;
			}
			var enemyLotsTable = EnemyLotsTable.FromStageSetList( enemySet, withoutLand );
        int randRange = ENEMY_TYPE_J;
        // randRange starts at 10 and drops before each test, giving tries with 9 down to 0;
        // continue jumps to the condition, so a rejected try still counts.
        do 
        {
          --randRange;

			    // ルーム一覧ランダムに選出
			    int rate = RogueDataManager.Random.RangeInt( 0, keys.Length );

			    //プレイヤールームは除外
			    if( keys[ rate ] == nPlayerRoomNo )
			    	continue;

			    // ルームの敵ポイントリスト取得
					if (!mapMane.enemyPointDictList.ContainsKey(keys[rate]))
					{
						continue;
					}
			    var lists = mapMane.enemyPointDictList [keys [rate]];

			    // ポイントランダムに抽出
			    var point = RogueDataManager.Random.Lots<POINTINT>( ref lists );

					if( Area.InRect( point.Point ) )
						continue;

					// Only random types (1 to 10, except G) respawn, and only on empty, non-door
					// tiles that pass the floorBit test.
					if( point.Value >= ENEMY_START || point.Value == ENEMY_TYPE_G )
						continue;

					if( mapMane.mapArray[ point.x, point.y ].enemyNo != 0 )
						continue;

          var map = mapMane.mapArray[ point.x, point.y ];
          if( map.isDoorBit != 0 )
          {
						continue;            
          }
					if( map.floorBit == 16 ||
						map.floorBit == 48 || 
						map.floorBit == 0 )
					{ continue; }

					Master.Enemy eneMaster = enemyLotsTable[ point.Value-1 ].Lots();

					if( eneMaster == null)
					{
						continue;
					}
					// An enemy without FLY in its DriverParam is not placed on a floorBit 2 tile.
					if( ! eneMaster.DriverParam.Contains( "FLY" ) )
					{
						if( map.floorBit == 2 )
						{
							continue;
						}
					}
		
        	var createPoint = new POINT( point.x, point.y );
				  if( EnemyManager.Instance.Create( createPoint, eneMaster, 0 ) )
					{
						EnemyManager.Instance.enemyClasses[ (int)(MapManager.Instance.mapArray[ createPoint.x, createPoint.y].enemyNo) ].ModifyDriverParams(margedPartyDriverParams[point.Value]);

                        return mapMane.mapArray[ createPoint.x, createPoint.y].enemyNo;
					}
        }while( randRange > 0 );
        return 0;
    }

    /// <summary>
    /// Adds one enemy of the given type letter on a free tile among the eight neighbours of
    /// basePosition, or on basePosition itself when around is false. Returns the new enemyNo, or 0
    /// when no tile qualifies, the draw yields nothing, or Create fails.
    /// </summary>
    public int RespawnGenerate(POINT basePosition, string type, bool around=true)
    {
    	CreateStageDriverParam();
      var candPositions = new List<POINT>();

      int loop = around ? 8 : 1;
      for( int i=0; i < loop; i++ )
      {
        int x = basePosition.x;
        int y = basePosition.y;
        if( around )
        {
          // vec8 gives the x and y offset for each of the eight directions.
          x += DirectionHelper.vec8[i,0];
          y += DirectionHelper.vec8[i,1];
        }
			  if( MapManager.Instance.mapArray[ x, y ].enemyNo != 0 )
			    continue;
			  if( PlayerManager.Instance.playerClass.position.Equals( x, y) )
			  	continue;

				if( MapManager.Instance.mapArray[ x, y ].floorBit == 16 ||
					MapManager.Instance.mapArray[ x, y ].floorBit == 48 || 
					MapManager.Instance.mapArray[ x, y ].floorBit == 0 )
				{ continue; }

        // Tiles outside a room (roomNo 0) are excluded.
        if( MapManager.Instance.mapArray[ x, y ].roomNo == 0 )
        {
					continue;
        }
        var map = MapManager.Instance.mapArray[ x, y ];
				if( map.isDoorBit != 0 )
				{
					continue;            
				}

        candPositions.Add( new POINT(x,y) );
      }

			if( candPositions.Count == 0 )
			{
        return 0;			  
			}

      POINT point = RogueDataManager.Random.Lots<POINT>( ref candPositions );

      // "B" to "J" map to 2 to 10; "A" and any other text fall back to 1.
      int type_ = 1;
      if( type == "B" ) type_ = 2;
      else if( type == "C" ) type_ = 3;
      else if( type == "D" ) type_ = 4;
      else if( type == "E" ) type_ = 5;
      else if( type == "F" ) type_ = 6;
      else if( type == "G" ) type_ = 7;
      else if( type == "H" ) type_ = 8;
      else if( type == "I" ) type_ = 9;
      else if( type == "J" ) type_ = ENEMY_TYPE_J;


			// isLand is true on a floorBit 2 tile and is passed as withoutFly, so only FLY enemies
			// can be drawn there.
			var isLand = MapManager.Instance.mapArray[ point.x, point.y ].floorBit == 2;


			MapManager mapMane = MapManager.Instance;
			var enemySet = StageDataManager.Instance.GetEnemySetData(mapMane.StageData.EnemySetId);
					if( enemySet == null )
					{
						return 0;
					}
			// ignoreRespown is true, so the respawn exclusions apply and no null padding is added;
			// the chosen table can still be empty.
			List<EnemyLotsTable> enemyLotsTable = EnemyLotsTable.FromStageSetList( enemySet, true, isLand );
			EnemyLotsTable _logic = enemyLotsTable[ type_-1 ];


      Master.Enemy eneMaster = _logic.Lots();

      if( eneMaster == null)
      {
        return 0;
      }

      var createPoint = new POINT( point.x, point.y );
		  if( EnemyManager.Instance.Create( createPoint, eneMaster, 0 ) )
			{
				EnemyManager.Instance.enemyClasses[ (int)(MapManager.Instance.mapArray[ createPoint.x, createPoint.y].enemyNo) ].ModifyDriverParams(margedPartyDriverParams[type_]);
			  return MapManager.Instance.mapArray[ createPoint.x, createPoint.y].enemyNo;
	    }
			else
			{
				return 0;
			}
    }
  }
}
