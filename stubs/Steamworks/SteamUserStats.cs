// Stand-in for Steamworks.NET (SteamUserStats, SteamManager): achievements kept in memory.
// Safe to call at any time.
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
	public static class SteamUserStats
	{
		static readonly HashSet<string> achieved = new HashSet<string>();

		public static bool SetAchievement(string pchName) { achieved.Add(pchName); return true; }

		public static bool GetAchievement(string pchName, out bool pbAchieved)
		{
			pbAchieved = achieved.Contains(pchName);
			return true;
		}

		public static bool StoreStats() { return true; }
		internal static void Reset() { achieved.Clear(); }
	}
}

public class SteamManager : MonoBehaviour
{
	public static bool Initialized { get { return true; } }
}
