using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the host on Title and types the commands that a user would.
public class Play {
	static string Run (params string[] lines) {
		var output = new StringWriter ();
		Console.SetOut (output);
		Host.Start ();
		foreach (var line in lines)
			Host.Command (line);
		Assert.DoesNotContain ("Exception", output.ToString ());
		return output.ToString ();
	}
	static string InLevel2 (params string[] lines) {
		return Run (new [] { "TitleMenu Play", "LevelSelection LoadNewLevel Level2", "LevelSelection Take" }.Concat (lines).ToArray ());
	}

	[Fact]
	public void TakeStartsTheChosenLevelWithItsObjectiveAndClock () {
		var shown = InLevel2 ("wait 3", "show");
		Assert.Contains ("Loaded Level2 (2)", shown);
		Assert.Contains ("\"Lift up covered boxes and drop them to correct position using Forklift\"", shown);
		Assert.Contains ("\"Time Left: 1:5", shown);
		Assert.Contains ("\"Complete: 0%\"", shown);
	}

	[Fact]
	public void TitleOpensItsDialogStorePagesLevelSelectionAndTheInterstitial () {
		var s = Run ("TitleMenu Exit", "show", "TitleMenu Exit no", "show", "TitleMenu More", "TitleMenu Rate", "TitleMenu Exit yes").Split ("Scene ");
		Assert.Contains ("TitleMenu/ExitDialog", s [1]);
		Assert.DoesNotContain ("TitleMenu/ExitDialog", s [2]);
		Assert.Equal (2, Regex.Matches (s [2], "Open URL https://play.google.com/store/apps/").Count);
		Assert.EndsWith ("Quit\n", s [2]);
		Assert.Contains ("Loaded LevelSelection (11)", Run ("TitleMenu Play"));
		Assert.DoesNotContain ("AdMob interstitial shown", Run ("wait 4.9"));
		Assert.Contains ("AdMob interstitial shown", Run ("wait 5"));
	}

	[Fact]
	public void GarageShowsTheSavedBalanceThatPAddsToAndOErases () {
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
		Assert.Contains ("Earning=0, Forklift=1, SelectedVehicle=1", s [3]);
		Assert.Contains ("Garage/Excavator", s [4]);
		Assert.Contains ("\"Buy: 1000\"", s [4]);
	}

	[Fact]
	public void LevelCountsDownPassesWhenAllBoxesAreDeliveredAndFailsAtZero () {
		var s = Run ("TitleMenu Play", "LevelSelection Take", "wait 0.1", "show", "enter Box1 Target", "show", "enter Box2 Target", "wait 2", "show").Split ("Scene ");
		Assert.Contains ("\"Destroy all brick walls using front-end loader\"", s [1]);
		Assert.Contains ("\"Time Left: 1:59\"", s [1]);
		Assert.Contains ("\"Complete: 50%\"", s [2]);
		Assert.Contains ("GameManager/Passed", s [3]);
		Assert.Contains ("\"Earning: 20\"", s [3]);
		Assert.Contains ("\"Time Bonus: 58\"", s [3]);
		Assert.Contains ("\"Total Earning: 78\"", s [3]);
		Assert.Contains ("LevelCompleted=1", s [3]);
		var f = Run ("TitleMenu Play", "LevelSelection Take", "wait 121", "show", "wait 2", "show").Split ("Scene ");
		Assert.DoesNotContain ("GameManager/Failed", f [1]);
		Assert.Contains ("GameManager/Failed", f [2]);
	}
}
