using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts with fresh prefs and the start's scenes, and catches the printed lines.</summary>
public abstract class SceneTest
{
	protected StringWriter Out = new StringWriter ();

	protected SceneTest ()
	{
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Engine.Quit = false;
		Program.Scenes ();
		Console.SetOut (Out);
	}

	/// <summary>The five lines of a song's record in the song data: id, tempo, title, artist, notes.</summary>
	protected static string[] Song (int id)
	{
		return File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "Resources", "input.txt")) [((id - 1) * 5)..(id * 5)];
	}

	protected static T Get<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }
	protected static string TextOf (string name) { return Get<Text> (name).text; }
	protected static bool On (string canvas) { return Get<Canvas> (canvas).enabled; }
	protected static void Click (string name) { Assert.Null (Engine.Click (name)); }
}
