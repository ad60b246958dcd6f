// Stand-in for Steamworks.NET's SteamManager and SteamUserStats. There is no Steam client here: the
// achievements that are set are kept, and StoreStats prints them to the console.
using System;
using System.Collections.Generic;

namespace Steamworks {
    public static class SteamManager {
        // The stand-in below takes the place of the client, so the achievement path always runs.
        public static bool Initialized => true;
    }

    public static class SteamUserStats {
        static List<string> achievements = new List<string>();
        public static void SetAchievement(string pchName) { if (!achievements.Contains(pchName)) achievements.Add(pchName); }
        public static void StoreStats() => Console.WriteLine("Steam achievements: " + string.Join(", ", achievements));
    }
}
