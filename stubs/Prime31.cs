// Stand-in for Prime31's Play Game Services plug-in (sign-in and leaderboards) and its Hashtable
// helper. There is no saved sign-in here, so the silent attempt fails; a full sign-in succeeds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Prime31
{
	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;

		internal static void RaiseSucceeded(string a_playerId)
		{
			authenticationSucceededEvent?.Invoke(a_playerId);
		}

		internal static void RaiseFailed(string a_error)
		{
			authenticationFailedEvent?.Invoke(a_error);
		}
	}

	public static class PlayGameServices
	{
		static bool s_signedIn;

		public static void attemptSilentAuthentication()
		{
			Console.WriteLine("PlayGameServices: silent sign-in failed, no saved sign-in");
			GPGManager.RaiseFailed("no saved sign-in");
		}

		public static void authenticate()
		{
			s_signedIn = true;
			Console.WriteLine("PlayGameServices: signed in as player-1");
			GPGManager.RaiseSucceeded("player-1");
		}

		public static bool isSignedIn()
		{
			return s_signedIn;
		}

		public static void submitScore(string leaderboardId, long score, string tag)
		{
			Console.WriteLine("PlayGameServices: submit score " + score + " to " + leaderboardId);
		}

		public static void showLeaderboard(string leaderboardId)
		{
			Console.WriteLine("PlayGameServices: show leaderboard " + leaderboardId);
		}
	}

	public static class HashtableExtensions
	{
		public static Dictionary<string, object> toDictionary(this Hashtable source)
		{
			Dictionary<string, object> result = new Dictionary<string, object>();
			foreach (DictionaryEntry entry in source)
				result[entry.Key.ToString()] = entry.Value;
			return result;
		}
	}
}
