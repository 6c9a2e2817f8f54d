// The start: plays the part of Unity and of the scene files. It builds scenes "Menu" and "Play1" in
// code with the objects the scripts look up, loads "Menu", then runs typed commands, one a line:
//   click NAME    press that button          key escape      the back key, for one frame
//   wait SECONDS  run frames for that time   show [NAME]     the enabled canvases, or NAME and all under it
//   quit
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Registers the scene builders before the first Load, since Load looks the scene up in
	/// Engine.Scenes and would throw on a missing name; then reads commands until input ends or
	/// Application.Quit sets Engine.Quit.
	/// </summary>
	public static void Main ()
	{
		Scenes ();
		Engine.Load ("Menu");
		string line;
		float seconds;
		while (!Engine.Quit && (line = Console.ReadLine ()) != null) {
			// Splitting into at most two parts keeps spaces inside the argument, so "show Main
			// Camera" looks up the object named "Main Camera".
			string[] w = line.Trim ().Split (' ', 2);
			string arg = w.Length > 1 ? w [1].Trim () : null;
			if (w [0] == "quit")
				break;
			else if (w [0] == "click" && arg != null)
				Console.WriteLine (Engine.Click (arg) ?? "clicked " + arg);
			else if (w [0] == "key" && arg == "escape")
				Engine.Press (KeyCode.Escape);
			else if (w [0] == "wait" && float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				Engine.Wait (seconds);
			else if (w [0] == "show" && arg == null) {
				// Prints the object name of each enabled Canvas component in the scene; disabled
				// canvases are skipped.
				foreach (Canvas c in UnityEngine.Object.FindObjectsOfType<Canvas> ())
					if (c.enabled)
						Console.WriteLine (c.name);
			} else if (w [0] == "show" && GameObject.Find (arg) != null)
				Show (GameObject.Find (arg).transform, "");
			else if (w [0] != "")
				Console.WriteLine ("commands: click NAME, key escape, wait SECONDS, show [NAME], quit");
		}
	}

	/// <summary>
	/// Prints one object per line and recurses into its children with two more spaces of indent;
	/// positions are world positions, the sum of the object's and its parents' local positions.
	/// </summary>
	static void Show (Transform t, string indent)
	{
		GameObject g = t.gameObject;
		string s = indent + g.name + " at " + t.position;
		// Scale is printed only when it differs from 1, e.g. 0.5 prints as "scale 0.5".
		if (t.localScale.x != 1)
			s += " scale " + t.localScale.x.ToString ("0.##");
		if (g.GetComponent<Canvas> () != null)
			s += g.GetComponent<Canvas> ().enabled ? " (on)" : " (off)";
		if (g.GetComponent<Text> () != null)
			s += " text \"" + g.GetComponent<Text> ().text.Replace ("\n\r", " ") + "\"";
		Image im = g.GetComponent<Image> ();
		if (im != null)
			s += !im.enabled ? " image hidden" : " sprite " + (im.sprite == null ? "none" : im.sprite.name) + (im.color.Equals (Color.white) ? "" : " colour " + im.color);
		if (g.GetComponent<Button> () != null)
			s += " [" + (g.GetComponent<Button> ().Blocked () ?? "clickable") + "]";
		Console.WriteLine (s);
		// Enumerating a Transform yields the objects whose parent it is, in the order they were
		// created.
		foreach (Transform c in t)
			Show (c, indent + "  ");
	}

	public static void Scenes ()
	{
		Engine.Scenes ["Menu"] = Menu;
		Engine.Scenes ["Play1"] = Play1;
	}

	/// <summary>
	/// Sprites carry nothing but a name, which is what Show and the tests compare.
	/// </summary>
	static Sprite Art (string name) { return new Sprite { name = name }; }

	/// <summary>
	/// SetParent with false keeps x and y as offsets from the parent; a panel sits at 360,640, the
	/// middle of the 720 by 1280 screen, so a child at -250,560 lands at world 110,1200.
	/// </summary>
	static GameObject Obj (string name, Transform parent, float x, float y, string tag = "Untagged")
	{
		GameObject g = new GameObject (name) { tag = tag };
		g.transform.SetParent (parent, false);
		g.transform.localPosition = new Vector3 (x, y, 0);
		return g;
	}

	/// <summary>
	/// A panel is a root object with a Canvas; disabling that Canvas blocks every button beneath
	/// it, because Button.Blocked walks up through the parents.
	/// </summary>
	static Transform Panel (string name)
	{
		GameObject g = Obj (name, null, 360, 640);
		g.AddComponent<Canvas> ();
		return g.transform;
	}

	static Text Label (string name, Transform parent, float x, float y)
	{
		return Obj (name, parent, x, y).AddComponent<Text> ();
	}

	static Image Picture (string name, Transform parent, float x, float y, string sprite)
	{
		Image im = Obj (name, parent, x, y).AddComponent<Image> ();
		im.sprite = Art (sprite);
		return im;
	}

	/// <summary>
	/// The button's image sprite is named after the button itself; onClick is the plain handler
	/// that Engine.Click calls.
	/// </summary>
	static Button Knob (string name, Transform parent, float x, float y, Action onClick, string tag = "Untagged")
	{
		GameObject g = Obj (name, parent, x, y, tag);
		g.AddComponent<Image> ().sprite = Art (name);
		Button b = g.AddComponent<Button> ();
		b.onClick = onClick;
		return b;
	}

	/// <summary>The UI sounds, then perNote sources for each note code 0..60.</summary>
	static void Sounds (GameObject g, int perNote, params string[] ui)
	{
		// Sources are added in a fixed order, UI sounds first and then notes from code 00 upward,
		// and GetComponents returns them in that order; the menu's 5 UI sounds with 4 per note
		// give 5 + 61*4 = 249 sources.
		foreach (string s in ui)
			g.AddComponent<AudioSource> ().clip = new AudioClip { name = s };
		// Codes are written with two digits, so code 5 becomes "note 05", the same form that
		// CharToNum returns.
		for (int code = 0; code <= 60; code++)
			for (int i = 0; i < perNote; i++)
				g.AddComponent<AudioSource> ().clip = new AudioClip { name = "note " + code.ToString ("00") };
	}

	static void Menu ()
	{
		GameObject m = Obj ("Menu", null, 0, 0);
		Sounds (m, 4, "click", "finish", "fail", "high score", "buy");
		ScriptMenu sm = m.AddComponent<ScriptMenu> ();
		sm.PlayGameS = Art ("PlayGameS");
		sm.PlayGameGachS = Art ("PlayGameGachS");
		for (int i = 0; i < 5; i++)
			sm.StarBuy [i] = Art ("StarBuy" + i);

		Transform menu = Panel ("CanvasMenu");
		Label ("TextSongName", menu, 0, 300);
		Knob ("ButtonPlayGame", menu, -250, 560, sm.PlayGameClick);
		Knob ("ButtonTop", menu, -80, 560, sm.TopClick);
		Knob ("ButtonRate", menu, 80, 560, sm.RateClick);
		Knob ("ButtonMoreGame", menu, 250, 560, sm.MoreGameClick);
		Knob ("ButtonPlay0", menu, -150, 0, sm.Play0);
		Knob ("ButtonPlay1", menu, 150, 0, sm.Play1);
		Knob ("ButtonMoreSong", menu, 0, -200, sm.MoreSongClick);
		Knob ("ButtonWatchADS", menu, -150, -450, sm.WatchADSCL);
		Knob ("ButtonQuitMenu", menu, 150, -450, sm.QuitMeNu);

		Transform song = Panel ("CanvasSong");
		Knob ("ButtonSort", song, 250, 560, sm.ReSort);
		// Rows 1 to 119 step down 100 units, from y 340 for row 1 to -11460 for row 119; row 1
		// gets no title or lock picture, and its buy image is made no raycast target, so it cannot
		// be tapped.
		for (int i = 1; i < 120; i++) {
			float y = 440 - 100 * i;
			if (i > 1) {
				Label ("TextSong" + i, song, -100, y);
				Picture ("ImageSong" + i, song, 180, y, "Lock");
			}
			Knob ("Button" + i, song, -100, y, sm.ButtonCC);
			Knob ("ButtonBuy" + i, song, 280, y, sm.ButtonBuyCL).image.raycastTarget = i > 1;
		}
		// This diamond count has no parent, so it lies outside every canvas and its position is
		// already a world position.
		Label ("TextDiamonds", null, 600, 1240);

		Transform quit = Panel ("CanvasQuit");
		Knob ("ButtonQuit", quit, -150, 0, sm.QuitCL);
		Knob ("ButtonResume", quit, 150, 0, sm.ResumeClick);
		Transform ads = Panel ("CanvasADS");
		Knob ("ButtonInApp1", ads, 0, 200, sm.InApp1CL);
		Knob ("ButtonInApp2", ads, 0, 0, sm.InApp2CL);
		Knob ("ButtonAdsNo", ads, 0, -200, sm.AdsNoCL);
		Transform ed = Panel ("CanvasED");
		Knob ("ButtonYesEd", ed, -150, 0, sm.YesEd);
		Knob ("ButtonNoEd", ed, 150, 0, sm.NoEd);
		Transform troll = Panel ("CanvasTROLL");
		Knob ("ButtonYesTroll", troll, -150, 0, sm.YesTroll);
		Knob ("ButtonNoTroll", troll, 150, 0, sm.NoTroll);
		// The fade image is a root object added last; its ScriptFade reads the Image in Start,
		// which the engine runs only after the whole scene is built.
		Picture ("ImageFade", null, 360, 640, "Fade").gameObject.AddComponent<ScriptFade> ();
	}

	/// <summary>
	/// The play scene puts ScriptPlay1 and its sounds on the camera: 4 UI sounds and 8 per note, 4
	/// + 61*8 = 492 sources.
	/// </summary>
	static void Play1 ()
	{
		GameObject cam = Obj ("Main Camera", null, 360, 640);
		Sounds (cam, 8, "click", "finish", "coin", "high score");
		ScriptPlay1 sp = cam.AddComponent<ScriptPlay1> ();
		sp.RedS = Art ("RedS");
		sp.WhiteS = Art ("WhiteS");
		for (int i = 0; i < 4; i++)
			sp.StarSp [i] = Art ("StarSp" + i);

		Transform play = Panel ("CanvasPlay");
		// A falling note's box passes Line1, Line11, Line2 and Line22, then reaches its ButtonN: a miss.
		Action[] taps = { sp.button0Click, sp.button1Click, sp.button2Click, sp.button3Click };
		// The four lane buttons at local x -270, -90, 90 and 270 sit at world x 90, 270, 450 and
		// 630, y 100; each has a 180 by 200 box, the same size as the note's, so an arriving note
		// overlaps it.
		for (int i = 0; i < 4; i++)
			Knob ("Button" + i, play, -270 + 180 * i, -540, taps [i], "Playing").gameObject.AddComponent<BoxCollider2D> ().size = new Vector2 (180, 200);
		string[] lines = { "Line1", "Line11", "Line2", "Line22" };
		float[] ys = { -140, -240, -340, -390 };
		// The four lines are 720 wide, the full screen width, at world y 500, 400, 300 and 250, so
		// every falling note crosses them in that order.
		for (int i = 0; i < 4; i++)
			Obj (lines [i], play, 0, ys [i], "Playing").AddComponent<BoxCollider2D> ().size = new Vector2 (720, 2);
		// The note leaves the object list at once, so it neither updates nor collides itself; it
		// starts at y 1380, above the 1280-high screen, and each Instantiate copies its
		// components.
		GameObject note = Engine.Prefab (Obj ("Note", null, 0, 1380));
		note.AddComponent<Image> ().sprite = Art ("Note");
		note.AddComponent<BoxCollider2D> ().size = new Vector2 (180, 200);
		ScriptNote sn = note.AddComponent<ScriptNote> ();
		// The star is a prefab too, reachable only through ScriptNote's StarNote field.
		sn.StarNote = Engine.Prefab (Obj ("Star", null, 0, 0));
		sn.StarNote.AddComponent<Image> ().sprite = Art ("Star");
		sn.RedS = sp.RedS;
		sn.WhiteS = sp.WhiteS;
		sp.NotePrefab = note;
		Label ("TextTG", play, 0, 500);
		Picture ("ImageNenDiem", play, 0, 500, "ImageNenDiem");
		ScriptPerfect pf = Picture ("ImagePerfect", play, 0, 300, "TextPefect").gameObject.AddComponent<ScriptPerfect> ();
		pf.TextPefect = Art ("TextPefect");
		pf.TextGreat = Art ("TextGreat");
		Picture ("ImageStar", play, -250, 560, "StarSp0");
		Label ("TextDiamonds", play, 250, 560);
		Label ("TextSongName", play, 0, 400);

		Transform guide = Panel ("CanvasGuide");
		Knob ("ButtonPlay", guide, 0, 0, sp.ButtonPlay);
		Transform go = Panel ("CanvasGO");
		Label ("TextMode", go, 0, 400).gameObject.tag = "GameOver";
		Label ("TextHighScore", go, 0, 300).gameObject.tag = "GameOver";
		Label ("TextScore", go, 0, 200).gameObject.tag = "GameOver";
		Knob ("ButtonReplay", go, -200, 0, sp.ButtonReplay, "GameOver");
		Knob ("ButtonMoreSong", go, 0, 0, sp.ButtonMoreSong, "GameOver");
		Knob ("ButtonHome", go, 200, 0, sp.ButtonHome, "GameOver");
		Knob ("ButtonTop", go, -200, -200, sp.TopClick, "GameOver");
		Knob ("ButtonRate", go, 0, -200, sp.RateClick, "GameOver");
		Knob ("ButtonMoreGame", go, 200, -200, sp.MoreGameClick, "GameOver");
		Transform quit = Panel ("CanvasQuit");
		Knob ("ButtonResume", quit, 0, 200, sp.ResumeClick);
		// The quit panel's buttons get names of their own because GameObject.Find returns the
		// first object with a name, which would be the game-over buttons; they reuse the same
		// handlers.
		Knob ("ButtonQuitReplay", quit, 0, 0, sp.ButtonReplay);
		Knob ("ButtonQuitHome", quit, 0, -200, sp.ButtonHome);
		Picture ("ImageFade", null, 360, 640, "Fade").gameObject.AddComponent<ScriptFade> ();
	}
}
