// Stands in for Steamworks.NET's SteamUserStats: the local user's stats kept in memory. SetStat
// changes the current values, StoreStats keeps them, RequestCurrentStats reads the kept ones back.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        private static readonly Dictionary<string, int> current = new Dictionary<string, int>();
        private static readonly Dictionary<string, int> stored = new Dictionary<string, int>();

        public static bool RequestCurrentStats()
        {
            current.Clear();
            foreach (KeyValuePair<string, int> stat in stored)
            {
                current[stat.Key] = stat.Value;
            }
            return true;
        }

        public static bool SetStat(string pchName, int nData)
        {
            current[pchName] = nData;
            return true;
        }

        public static bool StoreStats()
        {
            foreach (KeyValuePair<string, int> stat in current)
            {
                stored[stat.Key] = stat.Value;
            }
            return true;
        }
    }
}
