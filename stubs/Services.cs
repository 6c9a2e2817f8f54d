// Stand-ins for the outside services: Play Games sign-in, achievements and leaderboards (with
// UnityEngine.Social), the banner and interstitial ads, and in-app billing. None of them reaches a
// server; each prints one line of what it was asked.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		internal static bool activated;
		public static void Activate () { activated = true; }
	}
}

namespace GooglePlayGames.BasicApi { }

namespace UnityEngine
{
	public class LocalUser
	{
		public void Authenticate (Action<bool> callback)
		{
			Console.WriteLine ("sign-in: " + (GooglePlayGames.PlayGamesPlatform.activated ? "signed in" : "refused"));
			callback (GooglePlayGames.PlayGamesPlatform.activated);
		}
	}

	public static class Social
	{
		public static LocalUser localUser = new LocalUser ();
		static Dictionary<string, double> Kept = new Dictionary<string, double> ();
		public static void ReportScore (long score, string board, Action<bool> callback) { Report (board, score, callback); }
		public static void ReportProgress (string achievement, double progress, Action<bool> callback) { Report (achievement, progress, callback); }
		static void Report (string id, double value, Action<bool> callback)
		{
			Kept [id] = value;
			Console.WriteLine ("report: " + id + " = " + value);
			callback (true);
		}
		public static void ShowLeaderboardUI ()
		{
			Console.WriteLine ("leaderboard: " + string.Join (", ", Kept.Select (k => k.Key + " = " + k.Value)));
		}
	}
}

public static class AdmobMIRETRA
{
	public static void _showBanner () { Console.WriteLine ("ad: banner shown"); }
	public static void _hideBanner () { Console.WriteLine ("ad: banner hidden"); }
}

public static class AdmobVNTIS
{
	public static void _showBanner () { Console.WriteLine ("ad: banner shown"); }
	public static void _hideBanner () { Console.WriteLine ("ad: banner hidden"); }
}

public static class AdmobVNTIS_Interstitial
{
	public static void _showInterstitialImmediately () { Console.WriteLine ("ad: interstitial shown"); }
}

/// <summary>In-app billing. The store stand-in answers unpaid; only a test may set Store to answer otherwise.</summary>
public class IAPManager
{
	public static IAPManager Instance = new IAPManager ();
	public Func<string, bool> Store = product => false;

	bool Ask (string product)
	{
		bool paid = Store (product);
		Console.WriteLine ("store: " + product + (paid ? " paid" : " unpaid"));
		return paid;
	}

	public void Buy10000 ()
	{
		if (Ask ("diamonds10000"))
			UnityEngine.PlayerPrefs.SetInt ("Diamonds", UnityEngine.PlayerPrefs.GetInt ("Diamonds") + 10000);
	}

	public void Buynoads ()
	{
		if (Ask ("noads"))
			UnityEngine.PlayerPrefs.SetInt ("DaNoAds", 1);
	}
}
