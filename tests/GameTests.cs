// Drives the game as the start does: commands through Program.Run, frames through the engine
// stand-in; reads what it did from standard output and the live objects.
using System;
using System.IO;
using System.Linq;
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

	// What the game printed while doing these commands.
	string Do (params string[] commands) {
		output.GetStringBuilder ().Clear ();
		foreach (string command in commands)
			Program.Run (command);
		return output.ToString ();
	}

	static GameObject Find (string name) { return Player.live.First (go => go.name == name); }

	static T Find<T> (string name) where T : Component { return Find (name).GetComponent<T> (); }

	[Fact]
	public void StartLoadsTheMenuAndAsksForAnAdAndASession () {
		Start ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Contains ("Chartboost init", output.ToString ());
		Assert.Contains ("Chartboost interstitial Default", output.ToString ());
		Assert.Contains ("Flurry session start YOUR_FLURRY_API_KEY", output.ToString ());
	}

	[Fact]
	public void PlayLoadsTheSavedLevelOrLevel1 () {
		Start ();
		string said = Do ("tap PlayButtonGUI");
		Assert.Contains ("Debug GetLevelsCleared_LevelScreen1", said);
		Assert.Equal ("Level1", Application.loadedLevelName);
		Assert.Contains ("levels=1", File.ReadAllText ("PlayerPrefs.txt"));
		Start ("levels=7");
		Do ("tap PlayButtonGUI");
		Assert.Equal ("Level7", Application.loadedLevelName);
	}

	[Fact]
	public void HelpOpensAndEscapeReturnsToTheMenu () {
		Start ();
		Do ("tap HelpGUI");
		Assert.Equal ("Help", Application.loadedLevelName);
		Assert.Contains ("Chartboost interstitial Default\nLoadLevel MainMenu", Do ("key Escape"));
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MoreGamesFacebookAndShareReachOutward () {
		Start ();
		Assert.Contains ("OpenURL https://play.google.com/store/apps/developer?id=Example+Games", Do ("tap moregames"));
		string facebook = Do ("tap fb");
		Assert.StartsWith ("OpenURL http://www.facebook.com/dialog/share?app_id=YOUR_FACEBOOK_APP_ID&display=popup&", facebook);
		Assert.Contains ("&description=Hey+Guys%2C+Try+this+cool+game&redirect_uri=https%3A%2F%2Ffacebook.com\n", facebook);
		Assert.Contains ("Android com.appbar.footballisland2.UnityBridge.shareToWhatsApp(com.unity3d.player.UnityPlayer.currentActivity)\n", Do ("tap share"));
	}

	[Fact]
	public void SoundTapsMuteAndUnmute () {
		Start ();
		Do ("tap soundGUI");
		Assert.True (AudioListener.pause);
		Assert.Equal ("muted", Find<GUITexture> ("soundGUI").texture.name);
		Do ("tap soundGUI");
		Assert.False (AudioListener.pause);
		Assert.Equal ("sound", Find<GUITexture> ("soundGUI").texture.name);
	}

	[Fact]
	public void ExitQuits () {
		Start ();
		Assert.Contains ("Quit\n", Do ("tap ExitGUI"));
		Assert.True (Player.quit);
	}

	[Fact]
	public void EscapeOnTheMenuAsksForAnAdAndATapOnNothingChangesNothing () {
		Start ();
		Assert.Contains ("Chartboost interstitial Default\n", Do ("key Escape"));
		Assert.Equal ("", Do ("tap 100 400").Replace ("Flurry event test update\n", ""));
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.False (AudioListener.pause);
	}

	[Fact]
	public void EachSceneKeepsAnAnalyticsSession () {
		Start ();
		foreach (string leave in new[] { "tap HelpGUI", "key Escape", "tap PlayButtonGUI", "key Escape" }) {
			Assert.Equal (2, Do ("wait 6").Split ("Flurry event test update").Length);
			Assert.Matches ("Flurry session end\n(.*\n)*Flurry session start ", Do (leave, "wait 0.02"));
		}
	}
}
