using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the host on Title and types the commands that a user would.
public partial class Play {
	static string Run (params string[] lines) {
		var output = new StringWriter ();
		Console.SetOut (output);
		Host.Start ();
		foreach (var line in lines)
			Host.Command (line);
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
}
