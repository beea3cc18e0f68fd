/*
 * Turns the current map's event points into extra object records: generatePVP parses each point's
 * JSON text and, for entries whose type is "object", appends an EXOBJECT with scaled coordinates
 * and the parsed fields to MapManager.exObjectList.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

namespace RogueLib.MAP {
    namespace Spawn {
        public class Objects {


            // 設置：PvP
            public void generatePVP () {
                MapManager map = MapManager.Instance;
                foreach (KeyValuePair<int, List<POINTSTRING>> pair in map.eventPointDictList) {
                    foreach (POINTSTRING point in pair.Value) {
                        // Every event point must hold a JSON object with a "type" key; object
                        // entries also need every key read below, since the indexer throws on a
                        // missing key.
                        Dictionary<string, object> tempMapData = Json.Deserialize(point.Value) as Dictionary<string, object>;
                        string type = (string)tempMapData["type"];
                        if (type == "object") {
                            MapManager.EXOBJECT exObject = new MapManager.EXOBJECT();
                            exObject.json = point.Value;
                            // Grid cells become positions 100 units apart with y negated, e.g.
                            // cell (3, 4) gives (300, -400).
                            exObject.x = point.x * 100;
                            exObject.y = point.y * -100;
                            int resultInt;
                            // id, adjx and adjy are cast to string, so they must be JSON strings;
                            // text that is not an integer leaves the field unassigned.
                            if (int.TryParse((string)tempMapData["id"], out resultInt)) {
                                exObject.id = resultInt;
                            }
                            if (int.TryParse((string)tempMapData["adjx"], out resultInt)) {
                                exObject.adjx = resultInt;
                            }
                            if (int.TryParse((string)tempMapData["adjy"], out resultInt)) {
                                exObject.adjy = resultInt;
                            }
                            exObject.name = (string)tempMapData["name"];
                            exObject.genType = (string)tempMapData["gentype"];
                            exObject.luaName = (string)tempMapData["luaname"];
                            exObject.objName = (string)tempMapData["objname"];
                            MapManager.Instance.exObjectList.Add(exObject);
                        }
                    }
                }
            }
        }
    }
}
