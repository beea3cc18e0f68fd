// Stands in for Steamworks.NET's SteamUser: the one local user, whose id is a setting (SteamStandIn).
namespace Steamworks
{
    public static class SteamUser
    {
        public static CSteamID GetSteamID()
        {
            return new CSteamID(SteamStandIn.SteamId);
        }
    }
}
