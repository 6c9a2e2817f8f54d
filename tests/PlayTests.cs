/*
 * Drives the Play1 scene frame by frame through Engine and checks its results in PlayerPrefs, UI
 * text, sprite names and the printed lines collected in Out. Start, Tap and Until are the shared
 * steps: Start writes the song and mode prefs, loads the scene, presses play and waits for a live
 * note, and Tap then clicks the column of the lowest live note. Each test begins from the cleared
 * prefs and reloaded scenes set up by SceneTest, so the prefs a test writes before Start are the
 * only saved state the scene sees.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : SceneTest
{
	static ScriptPlay1 Play { get { return Get<ScriptPlay1> ("Main Camera"); } }
	/// <summary>
	/// Returns null while no note has NoteIndex equal to Play.FirstIndex, or while that note
	/// IsDeath, so callers can poll it with Until.
	/// </summary>
	static ScriptNote Lowest () { return UnityEngine.Object.FindObjectsOfType<ScriptNote> ().FirstOrDefault (n => n.NoteIndex == Play.FirstIndex && !n.IsDeath); }
	/// <summary>
	/// Picks the lowest song id in 1..119 whose tempo line is exactly "1"; First throws if no song
	/// matches.
	/// </summary>
	static int Tempo1Song { get { return Enumerable.Range (1, 119).First (i => Song (i) [1] == "1"); } }
	static int Tempo2Song { get { return Enumerable.Range (1, 119).First (i => Song (i) [1] == "2"); } }

	static void Until (Func<bool> done)
	{
		// Steps one frame per failed check and fails after 600 frames; the assert message reads
		// that as 10 seconds.
		for (int i = 0; !done (); i++) {
			Assert.True (i < 600, "waited 10 s");
			Engine.Frame ();
		}
	}

	/// <summary>Loads Play1 with that song and mode, presses play and waits for the first note.</summary>
	void Start (int song, int easy = 1)
	{
		PlayerPrefs.SetInt ("BaiChon", song);
		PlayerPrefs.SetInt ("EasyMode", easy);
		Engine.Load ("Play1");
		Click ("ButtonPlay");
		// Waiting for a live note here lets a Tap right after Start hit a real tile instead of an
		// empty column.
		Until (() => Lowest () != null);
	}

	/// <summary>
	/// Offset shifts the column with wrap-around, so Tap(1) on a note in column 3 clicks Button0,
	/// which is the wrong column.
	/// </summary>
	void Tap (int offset = 0) { Click ("Button" + (Play.CloneArray [Play.FirstIndex] + offset) % 4); }

	[Fact]
	public void P1_LoadingCountsThePlayAndReadsTheSelectedSongAndItsSpeeds ()
	{
		PlayerPrefs.SetInt ("SoLanPlay", 4);
		PlayerPrefs.SetInt ("Diamonds", 1234);
		// Each tuple is (EasyMode, song, TocDoSinh0, TocDoDiChuyen0). Hard mode multiplies the
		// spawn value by 7/6 (0.3 to 0.35) and keeps the fall speed. Tempo 2 scales the spawn
		// value by 0.75 (0.3 to 0.225) and the fall speed by about 1/0.75 (700 to 933).
		var speeds = new[] { (1, Tempo1Song, 0.3f, 700f), (1, Tempo2Song, 0.225f, 933f), (0, Tempo1Song, 0.35f, 700f), (0, Tempo2Song, 0.2625f, 933f) };
		foreach (var (easy, song, spawn, fall) in speeds) {
			PlayerPrefs.SetInt ("BaiChon", song);
			PlayerPrefs.SetInt ("EasyMode", easy);
			Engine.Load ("Play1");
			Assert.Equal ((spawn, fall), (Play.TocDoSinh0, Play.TocDoDiChuyen0));
		}
		// The four loads raise SoLanPlay from 4 to 8, one per load.
		Assert.Equal (8, PlayerPrefs.GetInt ("SoLanPlay"));
		Assert.True (On ("CanvasGuide") && !On ("CanvasGO"));
		// The last load in the loop was the tempo 2 song, so its title and artist, joined by
		// "\n\r", are what the text shows.
		Assert.Equal (Song (Tempo2Song) [2] + "\n\r" + Song (Tempo2Song) [3], TextOf ("TextSongName"));
		Assert.Equal ("1234", TextOf ("TextDiamonds"));
	}

	[Fact]
	public void P1_ASelectedIdOf0PicksAnUnlockedSong ()
	{
		// BaiChon is left unset, and song 7 is the only song given a Buy value, so the scene is
		// expected to show it.
		PlayerPrefs.SetInt ("Buy7", 2);
		Engine.Load ("Play1");
		Assert.Equal (Song (7) [2] + "\n\r" + Song (7) [3], TextOf ("TextSongName"));
	}

	[Fact]
	public void P2_PlayHidesTheGuideAndNotesFallInRandomColumnsOneEverySpawnInterval ()
	{
		Start (Tempo1Song);
		Assert.False (On ("CanvasGuide"));
		Assert.Contains ("ad: banner hidden", Out.ToString ());
		Engine.Wait (0.9f);
		ScriptNote[] notes = UnityEngine.Object.FindObjectsOfType<ScriptNote> ();
		// Four notes are expected after 0.9 s with a 0.3 s spawn interval.
		Assert.Equal (4, notes.Length);
		foreach (ScriptNote n in notes)
			Assert.Equal (Get<Transform> ("Button" + Play.CloneArray [n.NoteIndex]).position.x, n.transform.position.x);
		float y = notes [0].transform.position.y;
		Engine.Frame ();
		Assert.Equal (700 * Engine.Step, y - notes [0].transform.position.y, 2);
		// Consecutive notes are one spawn interval of falling apart: 0.3 × 700 = 210 units.
		Assert.Equal (notes [1].transform.position.y, notes [0].transform.position.y + 0.3f * 700, 0);
	}

	[Fact]
	public void P3_ARightTapScoresPlaysTheSongShowsThePopupAndAStar ()
	{
		Start (Tempo1Song);
		// The score rises by 3 for a perfect tap, by 2 for a good one (to 5) and by 1 for a plain
		// one (to 6).
		Until (() => Lowest ().isPerfect);
		Tap ();
		Assert.Equal (3, Play.CurrentScore);
		Assert.Contains ("sound: note " + Play.CharToNum (Song (Tempo1Song) [4] [2]), Out.ToString ());
		Engine.Wait (0.1f);
		Assert.Equal ("TextPefect", Get<Image> ("ImagePerfect").sprite.name);
		Assert.NotNull (GameObject.Find ("Star(Clone)"));
		Until (() => Lowest ().isGood);
		Tap ();
		Assert.Equal (5, Play.CurrentScore);
		Engine.Wait (0.1f);
		Assert.Equal ("TextGreat", Get<Image> ("ImagePerfect").sprite.name);
		Until (() => Lowest () != null);
		Tap ();
		Assert.Equal (6, Play.CurrentScore);
	}

	[Fact]
	public void P3_PassingAStarScoreOnlyRaisesTheSongsStars ()
	{
		PlayerPrefs.SetInt ("Buy" + Tempo1Song, 3);
		Start (Tempo1Song);
		// CurrentScore is set directly. The first two star sprites do not change Buy, which stays
		// at 3; a score of 1201 raises it to 4.
		Play.CurrentScore = 200;
		Tap ();
		Engine.Frame ();
		Assert.Equal ("StarSp1", Get<Image> ("ImageStar").sprite.name);
		Assert.Equal (3, PlayerPrefs.GetInt ("Buy" + Tempo1Song));
		Play.CurrentScore = 600;
		Until (() => Lowest () != null);
		Tap ();
		Engine.Frame ();
		Assert.Equal ("StarSp2", Get<Image> ("ImageStar").sprite.name);
		Assert.Equal (3, PlayerPrefs.GetInt ("Buy" + Tempo1Song));
		Play.CurrentScore = 1201;
		Engine.Frame ();
		Assert.Equal (4, PlayerPrefs.GetInt ("Buy" + Tempo1Song));
	}

	[Fact]
	public void P3_InHardModeAStepOfSeveralNotesIsSplitOverTwoTiles ()
	{
		// This is the first song whose first quoted step holds three characters. The test treats
		// each CharToNum result as two characters of codes.
		int song = Enumerable.Range (1, 119).First (i => Song (i) [4].Split ('"') [1].Length == 3);
		Start (song, 0);
		string codes = string.Concat (Song (song) [4].Split ('"') [1].Select (Play.CharToNum));
		Assert.Equal (1, Lowest ().TypeId);
		Tap ();
		// The first tile (TypeId 1) plays the first two codes, and the third code is held back for
		// the second tile (TypeId 2).
		Assert.Contains ("sound: note " + codes.Substring (0, 2) + "\nsound: note " + codes.Substring (2, 2) + "\n", Out.ToString ());
		Assert.DoesNotContain ("sound: note " + codes.Substring (4, 2), Out.ToString ());
		Until (() => Lowest () != null);
		Assert.Equal (2, Lowest ().TypeId);
		Tap ();
		Assert.Contains ("sound: note " + codes.Substring (4, 2), Out.ToString ());
	}

	[Fact]
	public void P4_AWrongTapEndsTheGameWithTheFailChordDiamondsOnceAndTheGameOverPanel ()
	{
		PlayerPrefs.SetInt ("Diamonds", 100);
		PlayerPrefs.SetInt ("EasyHighScore", 2);
		Start (Tempo1Song);
		Tap ();
		Until (() => Lowest () != null);
		// The first tap is right and this one is in the wrong column, which triggers the fail
		// chord 10, 20, 30.
		Tap (1);
		Engine.Frame ();
		Assert.True (Play.isGameOver);
		Assert.Contains ("sound: note 10\nsound: note 20\nsound: note 30\n", Out.ToString ());
		// Diamonds goes from 100 to 101. The check at the end, still 101, shows it is not awarded
		// again after the panel appears.
		Assert.Equal ("101", TextOf ("TextDiamonds"));
		Engine.Wait (2.2f);
		// At 2.2 s Line1 is partway through scaling, and by 3.7 s the buttons are scaled to 0 and
		// the game-over canvas is on.
		Assert.InRange (Get<Transform> ("Line1").localScale.x, 0.01f, 0.99f);
		Engine.Wait (1.5f);
		Assert.Equal (0, Get<Transform> ("Button0").localScale.x);
		Assert.True (On ("CanvasGO"));
		// A score of 1 does not beat EasyHighScore 2, so the panel shows the old best.
		Assert.Equal (new[] { "EASY TILES", "1", "BEST: 2" }, new[] { "TextMode", "TextScore", "TextHighScore" }.Select (TextOf));
		Assert.Contains ("sound: finish", Out.ToString ());
		Assert.Equal (101, PlayerPrefs.GetInt ("Diamonds"));
	}

	[Fact]
	public void P4_AMissedNoteEndsTheGameAndANewBestIsSaved ()
	{
		Start (Tempo1Song, 0);
		Tap ();
		// Only one tap is made, so the next note falls past and ends the game, and the score of 1
		// becomes the new hard best.
		Until (() => Play.isGameOver);
		Engine.Wait (4);
		Assert.Equal (new[] { "HARD TILES", "NEW BEST" }, new[] { "TextMode", "TextHighScore" }.Select (TextOf));
		Assert.Equal (1, PlayerPrefs.GetInt ("HardHighScore"));
		Assert.Contains ("sound: high score", Out.ToString ());
	}

	[Fact]
	public void P4_AchievementsGoOutOnlyWhenSignedInAndEachOnce ()
	{
		PlayerPrefs.SetInt ("SoLanPlay", 20);
		Start (Tempo1Song);
		// No taps are made, so the game ends on a miss. Without DaLogin, no achievement is
		// reported.
		Until (() => On ("CanvasGO"));
		Assert.DoesNotContain ("YOUR_ACHIEVEMENT_ID_01", Out.ToString ());
		PlayerPrefs.SetInt ("DaLogin", 1);
		PlayerPrefs.SetInt ("EasyHighScore", 350);
		for (int i = 0; i < 2; i++) {
			Start (Tempo1Song);
			Until (() => On ("CanvasGO"));
		}
		// Two signed-in games with EasyHighScore 350 produce exactly one _01 report. The _12
		// report waits until HardHighScore is also 350.
		Assert.Single (Out.ToString ().Split ('\n'), l => l == "report: YOUR_ACHIEVEMENT_ID_01 = 100");
		Assert.DoesNotContain ("YOUR_ACHIEVEMENT_ID_02", Out.ToString ());
		Assert.DoesNotContain ("YOUR_ACHIEVEMENT_ID_12", Out.ToString ());
		PlayerPrefs.SetInt ("HardHighScore", 350);
		Start (Tempo1Song);
		Until (() => On ("CanvasGO"));
		Assert.Contains ("report: YOUR_ACHIEVEMENT_ID_12 = 100", Out.ToString ());
	}

	[Fact]
	public void P5_ReplayMoreSongsAndHomeLeaveWithTheInterstitialAndAFade ()
	{
		Start (Tempo1Song);
		Until (() => On ("CanvasGO"));
		Click ("ButtonMoreSong");
		// 0.6 s covers the fade before the next canvas is checked.
		Engine.Wait (0.6f);
		Assert.Contains ("ad: interstitial shown", Out.ToString ());
		Assert.True (On ("CanvasSong") && !On ("CanvasMenu"));
		Click ("Button1");
		Engine.Wait (0.6f);
		Assert.NotNull (GameObject.Find ("Main Camera"));
		Start (Tempo1Song);
		Until (() => On ("CanvasGO"));
		Click ("ButtonHome");
		Engine.Wait (0.6f);
		Assert.True (On ("CanvasMenu"));
	}

	[Fact]
	public void P5_ReplayShowsNoInterstitialOnceNoAdsIsOwned ()
	{
		PlayerPrefs.SetInt ("DaNoAds", 1);
		Start (Tempo1Song);
		Until (() => On ("CanvasGO"));
		Click ("ButtonReplay");
		Engine.Wait (0.6f);
		Assert.DoesNotContain ("interstitial", Out.ToString ());
		Assert.True (On ("CanvasGuide"));
		Assert.Equal (0, PlayerPrefs.GetInt ("MenuMode"));
	}

	[Fact]
	public void P6_BackPausesWithTheQuitPanelAndBackOrResumeContinues ()
	{
		Start (Tempo1Song);
		// Escape opens the quit panel and freezes the notes for a second. A second Escape closes
		// the panel and the notes move again. ButtonResume restores timeScale to 1.
		Engine.Press (KeyCode.Escape);
		Assert.True (On ("CanvasQuit"));
		float y = Lowest ().transform.position.y;
		Engine.Wait (1);
		Assert.Equal (y, Lowest ().transform.position.y);
		Engine.Press (KeyCode.Escape);
		Engine.Frame ();
		Assert.False (On ("CanvasQuit"));
		Assert.True (Lowest ().transform.position.y < y);
		Engine.Press (KeyCode.Escape);
		Click ("ButtonResume");
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void P7_LeaderboardRateAndMoreGamesFromThePlayScene ()
	{
		// Start runs easy mode, yet the leaderboard report carries HardHighScore 7.
		PlayerPrefs.SetInt ("HardHighScore", 7);
		Start (Tempo1Song);
		Until (() => On ("CanvasGO"));
		Click ("ButtonTop");
		Click ("ButtonRate");
		Click ("ButtonMoreGame");
		Assert.Contains ("report: YOUR_LEADERBOARD_ID_HARD = 7", Out.ToString ());
		Assert.Contains ("leaderboard: ", Out.ToString ());
		Assert.Contains ("open URL: market://details?id=obvevik.kpoptiles2", Out.ToString ());
		Assert.Contains ("open URL: https://play.google.com/store/apps/developer?id=zalvaZo+Games", Out.ToString ());
	}
}
