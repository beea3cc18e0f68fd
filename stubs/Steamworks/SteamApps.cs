// Stands in for Steamworks.NET's SteamApps: no beta branch, the game language from a setting
// (SteamStandIn), and no DLC installed unless a test installs one.
namespace Steamworks
{
    public static class SteamApps
    {
        /// <summary>
        /// The game runs on no beta branch: the name is empty and the answer false.
        /// </summary>
        public static bool GetCurrentBetaName(out string pchName, int cchNameBufferSize)
        {
            pchName = string.Empty;
            return false;
        }

        public static string GetCurrentGameLanguage()
        {
            return SteamStandIn.GameLanguage;
        }

        public static bool BIsDlcInstalled(AppId_t appID)
        {
            return SteamStandIn.InstalledDlc.Contains(appID.m_AppId);
        }
    }
}
