/*
 * Holds the headers, a fixed 42 by 68 grid of Floor values, the player, event, bag, enemy and item
 * lists, and the room, enemy-type and point lookups as public fields. Field initializers give a
 * new buffer the same empty state that Reset restores, so one buffer can be reused by calling
 * Reset.
 */
using System.Collections.Generic;
using Ionic.Zlib;
using RogueLib.LOADSAVE;
using RogueLib.MAP;
using RogueLib.MASTERDATA;
using RogueLib.COMMON;
using RogueLib.ROGUEOBJECT;
using RogueLib.PLAYERDATA.BAG;
using RogueLib.PLAYERDATA.STORAGE;
using RogueLib.GIZMO;
using RogueLib.DRAW;
using RogueLib.HELP;
using UnityEngine;

namespace RogueLib
{
    public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
    {
        /// <summary>
        /// 読み込みバッファ
        /// </summary>
        private partial class ReadBuffer
        {   
            public GameHeader gameHeaderData = new GameHeader();
            public StageHeader stageHeaderData = new StageHeader();
            /// <summary>
            /// Valid indices run 0 to 41 on the first dimension and 0 to 67 on the second, and each
            /// cell holds Floor's default value until assigned.
            /// </summary>
            public Floor [,]floorData = new Floor[42,68];
            public Player playerData = new Player();
            public List<DelayEvent> delayEventList = new List<DelayEvent>();
            public List<TriggerEvent> triggerEventList = new List<TriggerEvent>();
            public List<PlayerBag> playerBagList = new List<PlayerBag>();
            public List<PlayerExBag> playerExBagList = new List<PlayerExBag>();
            public List<Enemy> enemyList = new List<Enemy>();
            public List<Item> itemList = new List<Item>();
            public List<ItemName> itemNameCache = new List<ItemName>();

            public Dictionary<int, MAP.ROOM.DATA> roomDict = new Dictionary<int, MAP.ROOM.DATA>();
            public Dictionary<int, List<POINTINT>> enemyTypeDict = new Dictionary<int, List<POINTINT>>();
            public List<POINT> startPointList = new List<POINT>();
            public List<POINT> teleportPointList = new List<POINT>();
            public List<POINTINT> goalPointList = new List<POINTINT>();
            
            /// <summary>
            /// Empty because every field already has an initializer.
            /// </summary>
            public ReadBuffer()
            {
            }
            
            /// <summary>
            /// Assigns fresh instances rather than calling Clear, so a list, dictionary or grid a
            /// caller took from this buffer earlier keeps its contents and is no longer shared with
            /// the buffer.
            /// </summary>
            public void Reset()
            {
                gameHeaderData = new GameHeader();
                stageHeaderData = new StageHeader();
                // Keep this size equal to the field initializer's, or a reset buffer would differ
                // from a new one.
                floorData = new Floor[42,68];
                playerData = new Player();
                delayEventList = new List<DelayEvent>();
                triggerEventList = new List<TriggerEvent>();
                playerBagList = new List<PlayerBag>();
                playerExBagList = new List<PlayerExBag>();
                enemyList = new List<Enemy>();
                itemList = new List<Item>();
                itemNameCache = new List<ItemName>();

                // Returned to 0 together with the room dictionary, so both start empty again.
                maxRoomNo = 0;
                roomDict = new Dictionary<int, MAP.ROOM.DATA>();
                enemyTypeDict = new Dictionary<int, List<POINTINT>>();
                startPointList = new List<POINT>();
                teleportPointList = new List<POINT>();
                goalPointList = new List<POINTINT>();
            }
        }
    }
}
