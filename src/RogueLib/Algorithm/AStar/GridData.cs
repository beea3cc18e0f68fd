/*
 * Holds the per-cell values used in pathfinding, a direction byte and a cost, and Reset puts both
 * back to zero so one instance can be reused between searches.
 */
using System.Security.Permissions;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace RogueLib.Algorithm.AStar
{
    public class GridData
    {
        public byte direction;
        public int cost;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GridData()
        {
        }

        public void Reset()
        {
            direction = 0;
            cost = 0;
        }
    }
}
