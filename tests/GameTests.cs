// Drives the game as the start does: commands through Program.Run, frames through the engine
// stand-in; reads what it did from standard output and the live objects.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Every test drives the engine's shared static state, so the assembly attribute above runs them
/// one at a time and each begins with Start.
/// </summary>
public class GameTests {
	readonly StringWriter output = new StringWriter ();

	// Starts the game afresh at the main menu, with these saved values.
	void Start (string prefs = "") {
		// Seeds the saved values before the game reads them; `levels=5\nscore=2100` gives two
		// keys.
		File.WriteAllText ("PlayerPrefs.txt", prefs);
		// Captures everything the game prints, for Do and the asserts to read.
		Console.SetOut (output);
		Program.Start ();
	}

	// What the game printed while doing these commands.
	string Do (params string[] commands) {
		// Cleared first, so the answer holds only what these commands printed.
		output.GetStringBuilder ().Clear ();
		foreach (string command in commands)
			Program.Run (command);
		return output.ToString ();
	}

	static GameObject Find (string name) { return Player.live.First (go => go.name == name); }

	static T Find<T> (string name) where T : Component { return Find (name).GetComponent<T> (); }

	static string Score { get { return Find<GUIText> ("scoreGUI").text; } }

	// Level 1, or the saved one, started by a tap.
	void Play (string prefs = "") {
		Start (prefs);
		// The first tap asks for the level, which loads after that tap's frame; the tap on
		// emptyTap, which covers the screen, then starts play.
		Do ("tap PlayButtonGUI", "tap emptyTap");
	}

	static float Distance (Vector3 a, Vector3 b) { return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }

	// Where a live object will be after time seconds.
	static Vector3 At (GameObject go, float time) {
		// A straight-line guess that ignores gravity, which is why Hit only aims at bodies with
		// gravity off.
		Vector3 p = go.transform.position;
		Vector2 v = go.rigidbody2D.velocity;
		return new Vector3 (p.x + v.x * time, p.y + v.y * time, 0);
	}

	// How many live bodies fall under gravity.
	static int Falling () { return Player.live.Count (go => go.rigidbody2D?.gravityScale == 1); }

	// Shoots a live target, chosen by test, so that the bullet meets it on the screen, clear of the
	// buttons and of other targets, until the bullet is gone and the target alone falls; a second
	// bullet, two frames behind, meets it as it starts to fall. Answers it and the score before.
	(GameObject, int) Hit (Func<GameObject, bool> test) {
		Vector3 center = Find ("center").transform.position;
		for (int tries = 0; tries < 1000; tries++) {
			// Reloading on each try keeps the gun loaded; the 5 frames that follow let targets
			// move and appear.
			Do ("tap reload", "wait 0.1");
			foreach (GameObject target in Player.live.Where (go => test (go) && go.rigidbody2D.gravityScale == 0).ToList ()) {
				Vector3 at = target.transform.position;
				float time = 0;
				// Refines the meeting point: the flight time is the distance from center over the
				// bullet's speed of 20, so a point 10 units off first takes 0.5 s. The target is
				// then moved on by that time and the time is worked out again, ten rounds in all.
				for (int i = 0; i < 10; i++) {
					at = At (target, time);
					time = Distance (at, center) / 20;
				}
				// Skips a point outside the middle of the screen (8.3 by 5 world units each way),
				// in the top row of buttons above y 3.4, below y -4.5 by the gun, or reached in
				// under 0.1 s. Also skips it when any other collider, bullets aside, will be
				// within 2.5 units of it at that time.
				if (Math.Abs (at.x) > 6 || at.y > 3.4f || at.y < -4.5f || time < 0.1f
					|| Player.live.Any (go => go != target && go.collider2D != null && go.tag != "bulletfired" && Distance (At (go, time), at) < 2.5f))
					continue;
				int before = int.Parse (Score), falling = Falling ();
				Vector3 s = Camera.main.WorldToScreenPoint (at);
				Do ($"tap {s.x} {s.y}");
				// The last bullet clone is the one this tap fired.
				GameObject bullet = Player.live.LastOrDefault (go => go.name == "bulletFired(Clone)");
				// The second tap comes two frames behind the first, one from the first tap and one
				// from the wait; then the flight time plus 0.1 s passes.
				Do ("wait 0.02", $"tap {s.x} {s.y}", $"wait {time + 0.1f}");
				// Counts as a hit only if the target now falls, the first bullet is gone and
				// exactly one more body falls than before, so no other target was struck.
				if (target.rigidbody2D.gravityScale == 1 && !Player.live.Contains (bullet) && Falling () == falling + 1)
					return (target, before);
				// After one shot the scene has changed, so the loop reloads and picks its targets
				// afresh.
				break;
			}
		}
		throw new Exception ("no target was hit");
	}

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
		// With no saved level the menu plays level 1 and saves it.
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
		// Pixel (100, 400) is screen fraction (0.125, 0.83), clear of soundGUI, which ends at 0.1;
		// the periodic analytics line is taken out first.
		Assert.Equal ("", Do ("tap 100 400").Replace ("Flurry event test update\n", ""));
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.False (AudioListener.pause);
	}

	[Fact]
	public void EachSceneKeepsAnAnalyticsSession () {
		Start ();
		foreach (string leave in new[] { "tap HelpGUI", "key Escape", "tap PlayButtonGUI", "key Escape" }) {
			// Six seconds hold exactly one test update event: splitting on it gives two parts.
			Assert.Equal (2, Do ("wait 6").Split ("Flurry event test update").Length);
			// Leaving ends the scene's session, and the next scene starts its own within a frame.
			Assert.Matches ("Flurry session end\n(.*\n)*Flurry session start ", Do (leave, "wait 0.02"));
		}
	}

	[Fact]
	public void LevelSetUpShowsTheTargetRaisedNearASavedScoreAndTimesOutToTheMenu () {
		Start ("levels=5\nscore=2100");
		Do ("tap PlayButtonGUI", "wait 0.02");
		Assert.Equal ("2600", Find<GUIText> ("targetscoreStart").text);
		Assert.Equal ("2600", Find<GUIText> ("targetScoreGUI").text);
		Assert.Equal ("60", Find<GUIText> ("timePendingGUI").text);
		Assert.Equal ("2100", Score);
		// Reading enabled before and after 0.5 s shows that the tap prompt blinks.
		bool shown = Find<GUITexture> ("tap").enabled;
		Do ("wait 0.5");
		Assert.NotEqual (shown, Find<GUITexture> ("tap").enabled);
		// Without a tap to start, the level is still there after about 249 s and back at the menu
		// within a second more.
		Do ("wait 249");
		Assert.Equal ("Level5", Application.loadedLevelName);
		Do ("wait 1");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Start ("levels=2\nscore=600");
		Do ("tap PlayButtonGUI", "wait 0.02");
		Assert.Equal ("700", Find<GUIText> ("targetscoreStart").text);
	}

	[Fact]
	public void ATapOrDownArrowStartsTheGame () {
		foreach (string start in new[] { "tap 600 300", "key DownArrow" }) {
			Start ();
			Do ("tap PlayButtonGUI", start, "wait 3.1");
			Assert.False (Find<GUITexture> ("targetBoardStart").enabled);
			GameObject banner = Find ("levelEntry");
			// The banner has come to rest near the top of the screen, in screen fractions.
			Assert.InRange (banner.transform.position.y, 0.93f, 1);
			Assert.Equal (new Vector2 (0, 0), banner.rigidbody2D.velocity);
			Assert.Equal (new Vector2 (-0.01f, 0), Find ("clouds1").rigidbody2D.velocity);
			Assert.Equal (4, Player.live.Count (go => go.name == "chicken(Clone)"));
			Assert.Equal ("27", Find<GUIText> ("timePendingGUI").text);
			Assert.DoesNotContain (Player.live, go => go.name == "plane(Clone)" || go.name == "Balloon(Clone)");
			Do ("wait 4.1");
			Assert.Contains (Player.live, go => go.name == "plane(Clone)");
			Assert.Contains (Player.live, go => go.name == "Balloon(Clone)");
		}
	}

	[Fact]
	public void ShootingEmptiesTheGunAndReloadRefillsIt () {
		Play ();
		Assert.Contains ("Sound shootSound\n", Do ("tap 400 300"));
		// center lies at pixel (400, 19.2), straight under the tap at (400, 300), so the rifle
		// points up and the bullet flies at (0, 20).
		Vector3 aim = Find ("Rifle").transform.rotation * Vector3.up;
		Assert.Equal (0, aim.x, 3);
		Assert.Equal (1, aim.y, 3);
		GameObject bullet = Find ("bulletFired(Clone)");
		Assert.Equal (0, bullet.rigidbody2D.velocity.x, 3);
		Assert.Equal (20, bullet.rigidbody2D.velocity.y, 3);
		Assert.False (Find<GUITexture> ("bullet1").enabled);
		Assert.True (Find<GUITexture> ("bullet2").enabled);
		// Six more shots empty all seven bullets.
		Do ("tap 100 300", "tap 200 300", "tap 300 300", "tap 500 300", "tap 600 300", "tap 700 300");
		Assert.All (Enumerable.Range (1, 7), n => Assert.False (Find<GUITexture> ("bullet" + n).enabled));
		bool shown = Find<GUITexture> ("reload").enabled;
		// Fifteen frames later the empty gun's reload prompt has flipped: it blinks.
		Do ("wait 0.3");
		Assert.NotEqual (shown, Find<GUITexture> ("reload").enabled);
		string said = Do ("tap 400 300");
		Assert.Contains ("Sound emptyGun\n", said);
		Assert.DoesNotContain ("Sound shootSound", said);
		// Reload refills all seven; the prompt is off a second later.
		Assert.Contains ("Sound ReloadSound\n", Do ("tap reload"));
		Assert.All (Enumerable.Range (1, 7), n => Assert.True (Find<GUITexture> ("bullet" + n).enabled));
		Do ("wait 1");
		Assert.False (Find<GUITexture> ("reload").enabled);
	}

	[Fact]
	public void AHitChickenScoresByItsSizeShowsAPopupAndFalls () {
		Play ("levels=25");
		foreach (string kind in new[] { "bigChick", "smallChick" }) {
			(GameObject chicken, int before) = Hit (go => go.tag == kind);
			Assert.Equal (before + (kind == "bigChick" ? 10 : 30), int.Parse (Score));
			Assert.True (chicken.rigidbody2D.velocity.y < 0);
			string popup = kind == "bigChick" ? "tenPoints(Clone)" : "thirtyPoints(Clone)";
			GameObject[] popups = Player.live.Where (go => go.name == popup).ToArray ();
			Assert.NotEmpty (popups);
			Do ("wait 1");
			// The popups are gone within a second.
			Assert.DoesNotContain (Player.live, popups.Contains);
		}
	}

	[Fact]
	public void AHitPlaneOrBalloonCostsFiftyBlowsUpAndFalls () {
		foreach ((string name, string blast) in new[] { ("plane(Clone)", "blast(Clone)"), ("Balloon(Clone)", "BlastedBalloon(Clone)") }) {
			Play ("levels=25");
			// Cleared so the blastsound assert sees only this hit.
			output.GetStringBuilder ().Clear ();
			(GameObject target, int before) = Hit (go => go.name == name);
			Assert.Equal (before - 50, int.Parse (Score));
			Assert.Contains ("Sound blastsound", output.ToString ());
			Assert.Contains (Player.live, go => go.name == blast);
			Assert.True (target.rigidbody2D.velocity.y < 0);
		}
	}

	[Fact]
	public void AChickenThatTouchesAPlaneFallsWithNoScore () {
		Play ("levels=25");
		// Waits up to 100 s of frames, with no shot, for a chicken to start falling.
		for (int i = 0; i < 1000 && !Player.live.Any (go => go.name == "chicken(Clone)" && go.rigidbody2D.gravityScale == 1); i++)
			Do ("wait 0.1");
		Assert.Contains (Player.live, go => go.name == "chicken(Clone)" && go.rigidbody2D.velocity.y < 0);
		Assert.Equal ("0", Score);
	}

	[Fact]
	public void PauseStopsTimeAndTheNextTapResumes () {
		Play ();
		Do ("wait 2", "tap pause");
		Assert.True (Find<GUITexture> ("pausedStaste").enabled);
		Assert.Equal ("playtexture", Find<GUITexture> ("pause").texture.name);
		string timer = Find<GUIText> ("timePendingGUI").text;
		Vector3 chicken = Find ("chicken(Clone)").transform.position;
		int chickens = Player.live.Count;
		// The frames still run, so an unchanged timer, chicken position and object count show that
		// scaled time has stopped.
		Do ("wait 2");
		Assert.Equal (timer, Find<GUIText> ("timePendingGUI").text);
		Assert.Equal (chicken, Find ("chicken(Clone)").transform.position);
		Assert.Equal (chickens, Player.live.Count);
		// The resuming tap and 1.1 s, over a second, let the timer move on.
		Do ("tap pause", "wait 1.1");
		Assert.False (Find<GUITexture> ("pausedStaste").enabled);
		Assert.Equal ("pausetexture", Find<GUITexture> ("pause").texture.name);
		Assert.NotEqual (timer, Find<GUIText> ("timePendingGUI").text);
	}

	[Fact]
	public void ALevelPassedAtTimeOutGoesOnToTheNext () {
		// 300 saved points pass level 1 when its time runs out within 31 s of frames.
		Play ("score=300");
		string said = Do ("wait 31");
		Assert.Contains ("Sound wonsound", said);
		Assert.Equal ("wontitle", Find<GUITexture> ("GameEndTitle").texture.name);
		Assert.True (Find<GUITexture> ("levelchange").enabled);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("0", Find<GUIText> ("timePendingGUI").text);
		Do ("tap levelchange");
		Assert.Equal ("Level2", Application.loadedLevelName);
		// The descending sort puts score before levels: the level advanced and the score was kept.
		Assert.Equal (new[] { "score=300", "levels=2" }, File.ReadAllLines ("PlayerPrefs.txt").OrderByDescending (line => line));
	}

	[Fact]
	public void ALostLevelCanBeReplayedOrLeft () {
		Play ("score=120");
		Assert.Contains ("Sound losesound", Do ("wait 31"));
		Assert.Equal ("losetitle", Find<GUITexture> ("GameEndTitle").texture.name);
		Assert.Equal (0, Time.timeScale);
		// After a loss, levelchange loads nothing.
		Assert.DoesNotContain ("LoadLevel", Do ("tap levelchange"));
		Do ("tap Replay", "wait 0.02");
		Assert.Equal ("Level1", Application.loadedLevelName);
		Assert.Equal ("120", Score);
		// Losing again and tapping Exit goes back to the menu.
		Do ("tap emptyTap", "wait 31", "tap Exit");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeInALevelReturnsToTheMenu () {
		Play ();
		Assert.Contains ("Chartboost interstitial Default\nLoadLevel MainMenu", Do ("key Escape"));
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}
}
