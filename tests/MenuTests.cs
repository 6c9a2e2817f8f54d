/*
 * Drives the Menu scene as a player would, loading it with Engine.Load, tapping with Click,
 * pressing back with Engine.Press and letting time pass with Engine.Wait, then checks prefs,
 * canvas states, sprites, label texts and printed lines. Each test writes the prefs it needs
 * before loading, because the menu reads them when the scene starts. Fields 2 and 3 of Song(n)
 * appear as the two lines of a song's label, and field 4 holds its note characters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// GetInt gives 0 for a key that was never set, so these "key=value" pairs compare a whole set
	/// of prefs in one assertion, e.g. DaNoAds=0 when nothing was bought.
	/// </summary>
	static string[] Prefs (params string[] keys) { return keys.Select (k => k + "=" + PlayerPrefs.GetInt (k)).ToArray (); }

	[Fact]
	public void M1_LaunchSetsDefaultsAndPreviewsTheSelectedSongAfterOneSecond ()
	{
		Engine.Load ("Menu");
		// A first launch writes the defaults: 3000 diamonds, song 1 owned, sort mode 3, easy mode,
		// and song 119 selected.
		Assert.Equal (new[] { "Diamonds=3000", "Buy1=1", "Buy2=0", "CachSapXep=3", "EasyMode=1", "BaiChon=119" }, Prefs ("Diamonds", "Buy1", "Buy2", "CachSapXep", "EasyMode", "BaiChon"));
		Assert.Contains ("ad: banner shown", Out.ToString ());
		Assert.Equal ("3000", TextOf ("TextDiamonds"));
		Assert.Equal ("PlayGameS", Get<Image> ("ButtonPlayGame").sprite.name);
		Assert.Equal ("\"" + Song (119) [2] + "\"\n\r" + Song (119) [3], TextOf ("TextSongName"));
		// 0.9 s runs 54 frames of 1/60 s and no note has played; 0.4 s more runs 24 frames, 1.3 s
		// in all, and by then the preview has played the note for the song's third note character.
		Engine.Wait (0.9f);
		Assert.DoesNotContain ("sound: note", Out.ToString ());
		Engine.Wait (0.4f);
		Assert.Contains ("sound: note " + new ScriptMenu ().CharToNum (Song (119) [4] [2]), Out.ToString ());
	}

	[Fact]
	public void M2_SongListShowsTitlesLocksAndStars ()
	{
		PlayerPrefs.SetInt ("Buy118", 3);
		Engine.Load ("Menu");
		Click ("ButtonMoreSong");
		Assert.True (On ("CanvasSong") && !On ("CanvasMenu"));
		Assert.Contains ("ad: banner hidden", Out.ToString ());
		// Newest first: row 2 holds song 119, locked; row 3 song 118, with three stars.
		Assert.Equal (Song (119) [2] + "\n\r(" + Song (119) [3] + ")", TextOf ("TextSong2"));
		Assert.True (Get<Image> ("ImageSong2").enabled);
		// A locked song's play button is disabled, while its buy button stays tappable.
		Assert.Equal ("Button2: button disabled", Engine.Click ("Button2"));
		Assert.Null (Get<Button> ("ButtonBuy2").Blocked ());
		Assert.False (Get<Image> ("ImageSong3").enabled);
		Assert.Equal ("StarBuy3", Get<Image> ("ButtonBuy3").sprite.name);
		Click ("Button3");
		Assert.Equal (118, PlayerPrefs.GetInt ("BaiChon"));
	}

	[Fact]
	public void M3_SortCyclesFileOrderTitleArtistNewestAndWraps ()
	{
		// Row 1 keeps song 1. In file order, sort 0, row n holds song n, so row 50 shows Buy50's
		// two stars and row 51 a lock. Newest first, row n holds song 121 - n, so song 50 moves to
		// row 71, unlocked, and row 50 holds song 71, locked.
		PlayerPrefs.SetInt ("Buy50", 2);
		Engine.Load ("Menu");
		Click ("ButtonMoreSong");
		Click ("ButtonSort");
		// The sort starts at 3, so the first tap wraps it to 0.
		Assert.Equal (0, PlayerPrefs.GetInt ("CachSapXep"));
		Assert.StartsWith (Song (2) [2] + "\n\r", TextOf ("TextSong2"));
		Assert.Equal ("StarBuy2", Get<Image> ("ButtonBuy50").sprite.name);
		Assert.True (Get<Image> ("ImageSong51").enabled);
		// Only songs 2 to 119 are sorted into the rows from 2 on, so the title and artist orders
		// are checked against their ordinal minimum.
		var songs = Enumerable.Range (2, 118).Select (Song).ToList ();
		Click ("ButtonSort");
		Assert.StartsWith (songs.Select (s => s [2]).Min (System.StringComparer.Ordinal) + "\n\r", TextOf ("TextSong2"));
		Click ("ButtonSort");
		Assert.EndsWith ("(" + songs.Select (s => s [3]).Min (System.StringComparer.Ordinal) + ")", TextOf ("TextSong2"));
		Click ("ButtonSort");
		Assert.Equal (3, PlayerPrefs.GetInt ("CachSapXep"));
		Assert.StartsWith (Song (119) [2] + "\n\r", TextOf ("TextSong2"));
		Assert.False (Get<Image> ("ImageSong71").enabled);
		Assert.True (Get<Image> ("ImageSong50").enabled);
	}

	[Fact]
	public void M4_BuyingUnlocksTheRowsSongForAThousandDiamonds ()
	{
		Engine.Load ("Menu");
		Click ("ButtonMoreSong");
		// Newest first, row 4 holds song 121 - 4 = 117. Buying it costs 1000 of the 3000 diamonds,
		// removes the lock and makes the buy image no raycast target, so a second tap is refused
		// while Button4 now goes through.
		Click ("ButtonBuy4");
		Assert.Equal (new[] { "Buy117=1", "Diamonds=2000" }, Prefs ("Buy117", "Diamonds"));
		Assert.Equal ("2000", TextOf ("TextDiamonds"));
		Assert.Contains ("sound: buy", Out.ToString ());
		Assert.False (Get<Image> ("ImageSong4").enabled);
		Assert.Equal ("ButtonBuy4: image is no raycast target", Engine.Click ("ButtonBuy4"));
		Click ("Button4");
	}

	[Fact]
	public void M4_WithFewerThanAThousandDiamondsTheAdsPanelOpensAndNothingUnlocks ()
	{
		// 999 is one diamond short of the 1000 price.
		PlayerPrefs.SetInt ("Diamonds", 999);
		Engine.Load ("Menu");
		Click ("ButtonMoreSong");
		Click ("ButtonBuy4");
		Assert.True (On ("CanvasADS"));
		Assert.Equal (new[] { "Buy117=0", "Diamonds=999" }, Prefs ("Buy117", "Diamonds"));
		Assert.Equal ("Button4: button disabled", Engine.Click ("Button4"));
	}

	[Fact]
	public void M5_PickingASongInMenuMode0ReturnsToTheMenuAndPreviewsIt ()
	{
		Engine.Load ("Menu");
		Click ("ButtonMoreSong");
		Click ("Button1");
		Assert.Equal (1, PlayerPrefs.GetInt ("BaiChon"));
		Assert.True (On ("CanvasMenu") && !On ("CanvasSong"));
		Assert.Equal ("\"" + Song (1) [2] + "\"\n\r" + Song (1) [3], TextOf ("TextSongName"));
	}

	[Fact]
	public void M5_InMenuMode1TheListOpensAtOnceAndPickingPlaysInTheLastMode ()
	{
		// With MenuMode 1 the song list opens straight away, and a pick starts play in the saved
		// EasyMode 0 without going back to the menu; one second covers the fade.
		PlayerPrefs.SetInt ("MenuMode", 1);
		PlayerPrefs.SetInt ("EasyMode", 0);
		Engine.Load ("Menu");
		Assert.True (On ("CanvasSong") && !On ("CanvasMenu"));
		Click ("Button1");
		Engine.Wait (1);
		Assert.Contains ("scene: Play1", Out.ToString ());
		Assert.Equal (new[] { "BaiChon=1", "EasyMode=0" }, Prefs ("BaiChon", "EasyMode"));
	}

	[Fact]
	public void M6_PlayHardSavesTheModeFadesAndLoadsPlay1 ()
	{
		Engine.Load ("Menu");
		// The click's own frame and 0.3 s make 19 frames, so alpha is about 0.63 at 2 per second,
		// short of 0.99; 0.5 s more passes it, and the scene loads at the end of that frame.
		Click ("ButtonPlay1");
		Assert.Equal (0, PlayerPrefs.GetInt ("EasyMode"));
		Engine.Wait (0.3f);
		Assert.DoesNotContain ("scene: Play1", Out.ToString ());
		Engine.Wait (0.5f);
		Assert.Contains ("scene: Play1", Out.ToString ());
		Assert.True (On ("CanvasGuide"));
		Assert.Equal (Song (119) [2] + "\n\r" + Song (119) [3], TextOf ("TextSongName"));
	}

	[Fact]
	public void M7_PlayGamesToggleSignsInAndOut ()
	{
		Engine.Load ("Menu");
		// The first tap signs in and switches to the other sprite; the second signs out and sets
		// both prefs back to 0.
		Click ("ButtonPlayGame");
		Assert.Equal ("PlayGameGachS", Get<Image> ("ButtonPlayGame").sprite.name);
		Assert.Equal (new[] { "PlayGame=1", "DaLogin=1" }, Prefs ("PlayGame", "DaLogin"));
		Click ("ButtonPlayGame");
		Assert.Equal ("PlayGameS", Get<Image> ("ButtonPlayGame").sprite.name);
		Assert.Equal (new[] { "PlayGame=0", "DaLogin=0" }, Prefs ("PlayGame", "DaLogin"));
	}

	[Fact]
	public void M8_LeaderboardSignsInAndReportsTheEasyAndHardBestScores ()
	{
		// The best easy and hard scores are reported to their two boards before the board list is
		// shown.
		PlayerPrefs.SetInt ("EasyHighScore", 120);
		PlayerPrefs.SetInt ("HardHighScore", 45);
		Engine.Load ("Menu");
		Click ("ButtonTop");
		Assert.Equal (1, PlayerPrefs.GetInt ("DaLogin"));
		Assert.Contains ("report: YOUR_LEADERBOARD_ID_PLAY0 = 120", Out.ToString ());
		Assert.Contains ("report: YOUR_LEADERBOARD_ID_PLAY1 = 45", Out.ToString ());
		Assert.Contains ("leaderboard: ", Out.ToString ());
	}

	[Fact]
	public void M9_AYesOpensTheStorePageAndEndsThatPrompt ()
	{
		// A play count of 4 shows the TROLL prompt; once it is answered yes it stays closed, and
		// the next load shows ED instead.
		PlayerPrefs.SetInt ("SoLanPlay", 4);
		Engine.Load ("Menu");
		Assert.True (On ("CanvasTROLL") && !On ("CanvasED"));
		Click ("ButtonYesTroll");
		Assert.Contains ("open URL: market://details?id=com.example.pianotroll", Out.ToString ());
		Assert.False (On ("CanvasTROLL"));
		Engine.Load ("Menu");
		Assert.True (!On ("CanvasTROLL") && On ("CanvasED"));
	}

	[Fact]
	public void M9_APromptStopsAfterTwoNosAndShowsOnlyOnEvenCountsAbove3 ()
	{
		// A count of 3 shows neither prompt; 6 shows TROLL, and after two No answers a third load
		// no longer shows it.
		PlayerPrefs.SetInt ("SoLanPlay", 3);
		Engine.Load ("Menu");
		Assert.False (On ("CanvasTROLL") || On ("CanvasED"));
		PlayerPrefs.SetInt ("SoLanPlay", 6);
		for (int i = 0; i < 2; i++) {
			Engine.Load ("Menu");
			Click ("ButtonNoTroll");
		}
		Engine.Load ("Menu");
		Assert.False (On ("CanvasTROLL"));
	}

	[Fact]
	public void M10_BackClosesTheAdsPanelFirstThenTogglesTheQuitPanel ()
	{
		Engine.Load ("Menu");
		// The first back closes the ads panel instead of opening the quit panel; only the second
		// back opens it.
		Click ("ButtonWatchADS");
		Engine.Press (KeyCode.Escape);
		Assert.False (On ("CanvasADS") || On ("CanvasQuit"));
		Engine.Press (KeyCode.Escape);
		Assert.True (On ("CanvasQuit"));
		Click ("ButtonResume");
		Assert.False (On ("CanvasQuit"));
		Click ("ButtonQuitMenu");
		// ButtonQuitMenu opens the quit panel, and ButtonQuit calls Application.Quit, which sets
		// Engine.Quit.
		Click ("ButtonQuit");
		Assert.True (Engine.Quit);
	}

	[Fact]
	public void M11_TheUnpaidStoreGrantsNothing ()
	{
		// IAPManager's Store answers false unless a test replaces it, so both purchases leave the
		// diamonds and the no-ads flag unchanged.
		Engine.Load ("Menu");
		Click ("ButtonWatchADS");
		Click ("ButtonInApp1");
		Click ("ButtonInApp2");
		Assert.Contains ("store: diamonds10000 unpaid", Out.ToString ());
		Assert.Equal (new[] { "Diamonds=3000", "DaNoAds=0" }, Prefs ("Diamonds", "DaNoAds"));
		Click ("ButtonAdsNo");
		Assert.False (On ("CanvasADS"));
	}

	[Fact]
	public void M12_RateAndMoreGamesOpenTheStorePages ()
	{
		Engine.Load ("Menu");
		Click ("ButtonRate");
		Click ("ButtonMoreGame");
		Assert.Contains ("open URL: market://details?id=com.example.kpoptiles2", Out.ToString ());
		Assert.Contains ("open URL: https://play.google.com/store/apps/developer?id=Example+Studio", Out.ToString ());
	}
}
