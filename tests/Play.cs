using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the host on Title and types the commands that a user would.
public class Play {
	static string Run (params string[] lines) {
		var output = new StringWriter ();
		// Redirects the shared console for the rest of the test, so the transcript also holds what
		// scripts print.
		Console.SetOut (output);
		// Start resets prefs and objects, so every Run begins on Title with no saved values,
		// whatever an earlier test left.
		Host.Start ();
		foreach (var line in lines)
			Host.Command (line);
		// Engine.Send prints a script's exception as its type name, so this catches errors that
		// never reach the test as a throw.
		Assert.DoesNotContain ("Exception", output.ToString ());
		return output.ToString ();
	}
	static string InLevel2 (params string[] lines) {
		// TitleMenu Play loads LevelSelection at the end of its frame; choosing Level2 before Take
		// makes Take load Level2 and not Level1.
		return Run (new [] { "TitleMenu Play", "LevelSelection LoadNewLevel Level2", "LevelSelection Take" }.Concat (lines).ToArray ());
	}

	[Fact]
	public void TakeStartsTheChosenLevelWithItsObjectiveAndClock () {
		// wait 3 is 30 frames of 0.1 second; checking only the prefix 1:5 leaves the exact second
		// unpinned.
		var shown = InLevel2 ("wait 3", "show");
		Assert.Contains ("Loaded Level2 (2)", shown);
		Assert.Contains ("\"Lift up covered boxes and drop them to correct position using Forklift\"", shown);
		Assert.Contains ("\"Time Left: 1:5", shown);
		Assert.Contains ("\"Complete: 0%\"", shown);
	}

	[Fact]
	public void TitleOpensItsDialogStorePagesLevelSelectionAndTheInterstitial () {
		// s[1] holds the listing with the dialog open, and s[2] holds the second listing followed
		// by More, Rate and Exit yes.
		var s = Run ("TitleMenu Exit", "show", "TitleMenu Exit no", "show", "TitleMenu More", "TitleMenu Rate", "TitleMenu Exit yes").Split ("Scene ");
		Assert.Contains ("TitleMenu/ExitDialog", s [1]);
		Assert.DoesNotContain ("TitleMenu/ExitDialog", s [2]);
		Assert.Equal (2, Regex.Matches (s [2], "Open URL https://play.google.com/store/apps/").Count);
		Assert.EndsWith ("Quit\n", s [2]);
		Assert.Contains ("Loaded LevelSelection (11)", Run ("TitleMenu Play"));
		// Each Run starts a fresh Title, so these two pin the interstitial between 49 and 50
		// frames of 0.1 second.
		Assert.DoesNotContain ("AdMob interstitial shown", Run ("wait 4.9"));
		Assert.Contains ("AdMob interstitial shown", Run ("wait 5"));
	}

	[Fact]
	public void GarageShowsTheSavedBalanceThatPAddsToAndOErases () {
		// key P is followed by one more frame, so the listing shows the balance after the frame
		// that handled the key.
		var s = Run ("TitleMenu Play", "key P", "wait 0.1", "show", "key O", "wait 0.1", "show", "Garage play", "Garage Back").Split ("Scene ");
		Assert.Contains ("Garage/Earning \"Earning: 500\"", s [1]);
		Assert.Contains ("Earning=500", s [1]);
		Assert.Contains ("Garage/Earning \"Earning: 0\"\n", s [2]);
		Assert.EndsWith ("PlayerPrefs \nLoaded LevelSelection (11)\nLoaded Title (0)\n", s [2]);
	}

	[Fact]
	public void GarageBrowsesBuysAndSelectsVehicles () {
		var s = Run ("TitleMenu Play", "Garage Prev", "show", "Garage Next", "Garage BuyVehicle", "show", "key P", "Garage BuyVehicle", "Garage SelectVehicle", "show", "Garage Next", "Garage Next", "show").Split ("Scene ");
		Assert.Contains ("Garage/Bulldozer", s [1]);
		Assert.Contains ("Garage/Selected", s [1]);
		Assert.Contains ("Garage/Forklift", s [2]);
		Assert.Contains ("Garage/Lock", s [2]);
		Assert.Contains ("\"Buy: 500\"", s [2]);
		Assert.Contains ("Garage/Cash", s [2]);
		Assert.DoesNotContain ("Garage/Lock", s [3]);
		Assert.Contains ("Garage/Selected", s [3]);
		// Earning drops from the 500 that P gave to 0 once the 500 Forklift is bought; the keys
		// appear in sorted order.
		Assert.Contains ("Earning=0, Forklift=1, SelectedVehicle=1", s [3]);
		Assert.Contains ("Garage/Excavator", s [4]);
		Assert.Contains ("\"Buy: 1000\"", s [4]);
	}

	[Fact]
	public void LevelCountsDownPassesWhenAllBoxesAreDeliveredAndFailsAtZero () {
		// Take with no level chosen loads Level1, whose objective differs from Level2's.
		var s = Run ("TitleMenu Play", "LevelSelection Take", "wait 0.1", "show", "enter Box1 Target", "show", "enter Box2 Target", "wait 2", "show").Split ("Scene ");
		Assert.Contains ("\"Destroy all brick walls using front-end loader\"", s [1]);
		Assert.Contains ("\"Time Left: 1:59\"", s [1]);
		Assert.Contains ("\"Complete: 50%\"", s [2]);
		Assert.Contains ("GameManager/Passed", s [3]);
		Assert.Contains ("\"Earning: 20\"", s [3]);
		Assert.Contains ("\"Time Bonus: 58\"", s [3]);
		// Total earning is the sum of the two lines above: 20 + 58 = 78.
		Assert.Contains ("\"Total Earning: 78\"", s [3]);
		Assert.Contains ("LevelCompleted=1", s [3]);
		// wait 121 is 1210 frames; the failed dialog is absent then and present two seconds later.
		var f = Run ("TitleMenu Play", "LevelSelection Take", "wait 121", "show", "wait 2", "show").Split ("Scene ");
		Assert.DoesNotContain ("GameManager/Failed", f [1]);
		Assert.Contains ("GameManager/Failed", f [2]);
	}

	[Fact]
	public void MusicMutesRemembersItAndKeepsOneCopy () {
		var s = Run ("Music PlayStop", "show", "TitleMenu Play", "LevelSelection Back", "show", "Music PlayStop", "show").Split ("Scene ");
		Assert.Contains ("Music/Stopped", s [1]);
		Assert.Contains ("BGM=2", s [1]);
		// Matching whole lines shows that the kept Music and Ads objects were not added again when
		// Title reloaded.
		Assert.Single (Regex.Matches (s [2], "\nMusic\n"));
		Assert.Single (Regex.Matches (s [2], "\nAds\n"));
		Assert.Contains ("Music/Stopped", s [2]);
		Assert.DoesNotContain ("Music/Stopped", s [3]);
		Assert.Contains ("BGM=1", s [3]);
	}

	[Fact]
	public void LevelSelectionUnlocksClearedLevelsAndShowsTheContract () {
		var s = Run ("TitleMenu Play", "show", "LevelSelection Take", "enter Box1 Target", "enter Box2 Target", "wait 2", "GameManager NextLevel", "show",
			"LevelSelection LoadNewLevel Level2", "show", "LevelSelection CancelContract", "show", "LevelSelection Back").Split ("Scene ");
		Assert.Contains ("Levels/Level1/Text", s [1]);
		Assert.Contains ("Levels/Level2/lock", s [1]);
		Assert.Contains ("Levels/Level2/Text", s [2]);
		Assert.Contains ("Levels/Level3/lock", s [2]);
		Assert.Contains ("Contract/Objective \"Lift up covered boxes and drop them to correct position using Forklift\"", s [3]);
		Assert.DoesNotContain ("LevelSelection/Levels", s [3]);
		Assert.Contains ("LevelSelection/Levels", s [4]);
		Assert.DoesNotContain ("Contract", s [4]);
		Assert.EndsWith ("Loaded Title (0)\n", s [4]);
	}

	[Fact]
	public void ClearingAnEarlierLevelKeepsLevelCompleted () {
		// Clearing Level1 after Level2 must leave LevelCompleted at 2.
		var shown = InLevel2 ("enter Box1 Target", "enter Box2 Target", "wait 2", "GameManager NextLevel", "LevelSelection Take", "enter Box1 Target", "enter Box2 Target", "wait 2", "show");
		Assert.Contains ("Loaded Level1 (1)", shown);
		Assert.Contains ("LevelCompleted=2", shown);
	}

	[Fact]
	public void LevelMenuPausesExitsRestartsAndMovesOn () {
		var s = InLevel2 ("wait 0.5", "GameManager PauseLevel", "wait 1", "show", "GameManager ResumeLevel", "show", "GameManager ExitDialog exit", "show", "GameManager ExitDialog no", "show",
			"GameManager RestartLevel", "GameManager NextLevel", "LevelSelection Take", "GameManager ExitDialog yes").Split ("Scene ");
		Assert.Contains ("GameManager/Pause", s [1]);
		Assert.Contains ("\"Time Left: 1:59\"", s [1]);
		Assert.DoesNotContain ("GameManager/Pause", s [2]);
		Assert.Contains ("GameManager/Exit", s [3]);
		Assert.DoesNotContain ("GameManager/Pause", s [3]);
		Assert.DoesNotContain ("GameManager/Exit", s [4]);
		Assert.Contains ("GameManager/Pause", s [4]);
		Assert.EndsWith ("Loaded Level2 (2)\nLoaded LevelSelection (11)\nLoaded Level1 (1)\nCameraSwitch plays Cam\nLoaded LevelSelection (11)\n", s [4]);
	}

	[Fact]
	public void CompletionsTakeTurnsBetweenTheAdNetworks () {
		// Splitting on the load line puts the first clear in runs[1] and the clear after key R
		// reloads Level2 in runs[2].
		var runs = InLevel2 ("enter Box1 Target", "enter Box2 Target", "wait 2", "key R", "enter Box1 Target", "enter Box2 Target", "wait 2").Split ("Loaded Level2");
		Assert.Contains ("AdMob interstitial shown", runs [1]);
		Assert.DoesNotContain ("Unity Ads video shown", runs [1]);
		Assert.Contains ("Unity Ads video shown", runs [2]);
		Assert.DoesNotContain ("AdMob interstitial shown", runs [2]);
	}

	[Fact]
	public void ForkLiftLiftsCarriesAndDropsABox () {
		var o = InLevel2 ("enter Box1 Fork", "show", "ForkCanvas Lift", "move Fork 0 1 0", "show Box1", "ForkCanvas Lift", "wait 0.8", "show Box1", "show Box1",
			"move Fork 0 0 0", "ForkCanvas Lift", "enter Box1 Target", "show", "show Box1", "ForkCanvas DownAnim", "enter Pickup ForkLift", "wait 6", "show");
		var s = o.Split ("Scene ");
		Assert.Contains ("ForkCanvas/ForkButtons", s [1]);
		// The box keeps its world position (5, 0, 0) when put under Fork at the origin, so local
		// (5, 0, 0) plus Fork moved to (0, 1, 0) gives (5, 1, 0).
		Assert.Contains ("ForkLift/Fork/Box1: active True, parent Fork, position (5.0, 1.0, 0.0), rotation (0.0, 0.0, 0.0), drag 0, isKinematic True\nForkLift plays Down\nForkLift/Fork/Box1:", o);
		// Once unparented the box keeps the world position (5, 1, 0) it had under the raised Fork.
		Assert.Contains ("\nBox1: active True, parent none, position (5.0, 1.0, 0.0), rotation (0.0, 0.0, 0.0), drag 0, isKinematic False\n", s [1]);
		Assert.Contains ("\"Complete: 50%\"", s [2]);
		Assert.DoesNotContain ("Box1/icon", s [2]);
		Assert.DoesNotContain ("ForkButtons", s [2]);
		Assert.Contains ("\nBox1: active True, parent none, position (5.0, 1.0, 0.0), rotation (0.0, 0.0, 0.0), drag 0, isKinematic False\n", s [2]);
		Assert.Contains ("GameManager/Failed", s [3]);
		Assert.DoesNotContain ("Pickup", s [3]);
	}

	[Fact]
	public void TargetCountsABoxOnce () {
		// A second enter by the same box must leave completion at 50%.
		Assert.Contains ("\"Complete: 50%\"", InLevel2 ("enter Box1 Target", "enter Box1 Target", "show"));
	}

	[Fact]
	public void LoaderLiftsLowersAndHidesItsButtonsWhileFilled () {
		var o = InLevel2 ("LoaderCanvas Lift", "show Bulldozer", "LoaderCanvas Lift", "show Bulldozer", "LoaderCanvas Lift", "LoaderCanvas Fill", "show Bulldozer", "show", "LoaderCanvas UnFill", "show");
		Assert.Matches ("Bulldozer plays Down\nBulldozer: .*drag 0.7,.*\nBulldozer plays Up\nBulldozer: .*drag 0,.*\nBulldozer plays Down\nBulldozer plays Up\nBulldozer: .*drag 0,", o);
		var s = o.Split ("Scene ");
		Assert.DoesNotContain ("LoaderCanvas/LoaderButtons", s [1]);
		Assert.Contains ("LoaderCanvas/LoaderButtons", s [2]);
	}

	[Fact]
	public void SteeringTurnsThePlayerAndChangeCamStraightensIt () {
		var o = Run ("TitleMenu Play", "LevelSelection Take", "slide Steer 2", "wait 0.9", "show Player", "slide Steer 0", "wait 1.9", "show Player", "CameraSwitch ResetSlide", "wait 1", "show Player", "CameraSwitch ChangeCam", "show Player");
		Assert.Contains ("CameraSwitch plays Cam", o);
		Assert.Matches ("rotation \\(0.0, 50.0, 0.0\\)\n.*rotation \\(0.0, 315.0, 0.0\\)\n.*rotation \\(0.0, 310.0, 0.0\\)\n.*rotation \\(0.0, 0.0, 0.0\\)\n$", o);
	}

	[Fact]
	public void PedestrianWalksStopsForACarAndGoesOnAndWheelsSpin () {
		var o = InLevel2 ("wait 1", "hit Ped Car", "show Wheel1", "wait 1", "show Ped", "leave Ped Car", "wait 4.8", "show Ped", "wait 1", "show Ped");
		// The wheel's rotation is local, so its parent's motion does not show in it.
		Assert.Contains ("Car/Wheel1: active True, parent Car, position (0.0, 0.0, 0.0), rotation (110.0, 0.0, 0.0)", o);
		// The pedestrian walks 10 frames at 3.5 × 0.1 = 0.35 a frame, reaching z 3.5, stays there
		// while touching the car and reaches 7.0 one second after leaving it.
		Assert.Contains ("position (0.0, 0.0, 3.5), rotation (0.0, 0.0, 0.0), drag 0, isKinematic True\nPed: active True, parent none, position (0.0, 0.0, 3.5), rotation (0.0, 0.0, 0.0), drag 0, isKinematic False\nPed: active True, parent none, position (0.0, 0.0, 7.0)", o);
	}

	[Fact]
	public void PedestrianRouteWrapsBackToItsFirstWaypoint () {
		Assert.Contains ("Ped: active True, parent none, position (4.3, 0.0, 6.1)", InLevel2 ("wait 10", "show Ped"));
	}

	[Fact]
	public void IconsFaceTheMainCamera () {
		// With the camera at (15, 0, 0) and the icon at (5, 0, 0), the direction (10, 0, 0) has
		// yaw Atan2(10, 0) = 90 degrees and pitch 0.
		Assert.Contains ("Box1/icon: active True, parent Box1, position (5.0, 0.0, 0.0), rotation (0.0, 90.0, 0.0)", InLevel2 ("move Camera 15 0 0", "show Box1/icon"));
	}

	[Fact]
	public void KeysTakeNumberedScreenshotsAndReloadTheLevel () {
		// key R reloads the running Level2 at the end of its frame, so its load line comes after
		// both screenshots.
		Assert.EndsWith ("Screenshot Screenshot0.png at 3x\nScreenshot Screenshot1.png at 3x\nLoaded Level2 (2)\n", InLevel2 ("key C", "key C", "key R"));
	}

	[Fact]
	public void AdsManagerShowsOnlyALoadedInterstitialAndLoadsTheNext () {
		var output = new StringWriter ();
		Console.SetOut (output);
		// Reset kills every object, so an Instance left by an earlier test tests false and Awake
		// keeps this new manager.
		Engine.Reset ();
		var ads = new GameObject ("Ads").AddComponent<AdsManager> ();
		Engine.Frame ();
		ads.ShowAdMobIntertitial ();
		// Nothing is printed before an ad has been loaded.
		Assert.Equal ("", output.ToString ());
		ads.LoadAdMobIntertitial ();
		ads.ShowAdMobIntertitial ();
		// The first show loads the next interstitial at once, so this second show finds it loaded
		// and prints too.
		ads.ShowAdMobIntertitial ();
		Assert.Equal (2, Regex.Matches (output.ToString (), "AdMob interstitial shown").Count);
	}
}
