// Drives the game as the start does: commands through Program.Run, frames through the engine
// stand-in; reads what it did from standard output and the live objects.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
	readonly StringWriter output = new StringWriter ();

	// Starts the game afresh at the main menu, with these saved values.
	void Start (string prefs = "") {
		File.WriteAllText ("PlayerPrefs.txt", prefs);
		Console.SetOut (output);
		Program.Start ();
	}

	[Fact]
	public void StartLoadsTheMenuAndAsksForAnAdAndASession () {
		Start ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Contains ("Chartboost init", output.ToString ());
		Assert.Contains ("Chartboost interstitial Default", output.ToString ());
		Assert.Contains ("Flurry session start YOUR_FLURRY_API_KEY", output.ToString ());
	}
}
