/*
 * Runs the built game as a child process, writing key lines to its input and reading back one
 * printed line per input line. Each test then picks fields out of those lines with regular
 * expressions: text, the health bar, body positions, the poo count and the sounds played.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

public class GameTests {
	/// <summary>
	/// Closing standard input makes ReadLine return null and ends the game loop, so lines[k] is the
	/// state after keys[k].
	/// </summary>
	static string[] Play(params string[] keys) {
		ProcessStartInfo start = new("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
		using Process game = Process.Start(start);
		game.StandardInput.Write(string.Join("\n", keys) + "\n");
		game.StandardInput.Close();
		return game.StandardOutput.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>
	/// The \b keeps "Cat" from matching inside "BlueCat". If the name is absent, the groups are
	/// empty and float.Parse throws, which fails the test.
	/// </summary>
	static float[] At(string line, string name) {
		Match m = Regex.Match(line, @"\b" + name + @" \((-?[\d.]+), (-?[\d.]+)\)");
		return new[] { float.Parse(m.Groups[1].Value), float.Parse(m.Groups[2].Value) };
	}

	/// <summary>
	/// The sounds field is printed last, so everything after the marker is the list of names.
	/// </summary>
	static string Sounds(string line) => line.Split("sounds:")[1];

	/// <summary>
	/// The trailing " (" is where the colour starts, so this matches exactly ten plus signs.
	/// </summary>
	const string FullHealth = "Health ++++++++++ (";

	[Fact]
	public void TitleScreenShowsTitleInstructionsAndCreditsInChangingColours() {
		string[] lines = Play("", "");
		Assert.All(new[] { "Poo Chase (", "Space to start", "Made by" }, text => Assert.Contains(text, lines[0]));
		Assert.DoesNotContain("Health", lines[0]);
		// The title's colour text differs between two frames in a row.
		Assert.NotEqual(Regex.Match(lines[0], @"Poo Chase \(.*?\)").Value, Regex.Match(lines[1], @"Poo Chase \(.*?\)").Value);
	}

	[Fact]
	public void SpaceStartsARoundWithFullHealthAndSixPoos() {
		string line = Play("", "space")[1];
		Assert.All(new[] { "Poo Chase (", "Space to start", "Made by" }, text => Assert.DoesNotContain(text, line));
		Assert.Contains(FullHealth, line);
		Assert.Contains("poos 6", line);
	}

	[Fact]
	public void EscapeQuitsOnTheTitleScreenAndInPlay() {
		Assert.Equal("quit", Play("", "escape", "")[2]);
		Assert.Equal("quit", Play("space", "escape", "")[2]);
	}

	[Fact]
	public void PlayerWalksAndJumpsOnlyFromTheGround() {
		// "space 3" holds space for three frames but counts as only one press.
		string[] lines = Play("space", "", "right 10", "left 5", "space 3", "10", "right 10", "", "space", "10");
		Assert.Equal(new[] { 2.02f, 0 }, At(lines[2], "Player"));
		Assert.Equal(1.02f, At(lines[3], "Player")[0]);
		Assert.True(At(lines[5], "Player")[1] > 1);
		Assert.InRange(At(lines[6], "Player")[0], 1.3f, 1.5f);
		Assert.InRange(At(lines[9], "Player")[1], 1, 2.3f);
	}

	[Fact]
	public void CatsWalkHopAndTakeHealthOnTouchThenArePushedBack() {
		string[] lines = Play("space", "10", "30", "5");
		Assert.True(At(lines[1], "BlueCat")[0] > -1.7f && At(lines[1], "Cat")[0] < 1.65f);
		Assert.True(At(lines[1], "Cat")[1] > 0);
		Assert.Contains("sounds: BlueCat Cat", lines[1]);
		Assert.Contains("Health +++++++++ (", lines[2]);
		Assert.Contains("Player", Sounds(lines[2]));
		Assert.True(At(lines[3], "Cat")[0] > At(lines[2], "Cat")[0]);
	}

	[Fact]
	public void PooTouchedByThePlayerGoesAQuarterSecondLaterButNotByACat() {
		string[] lines = Play("space", "20", "right 8", "10", "5");
		Assert.DoesNotContain("Poo", Sounds(lines[1]));
		Assert.Contains("poos 6", lines[1]);
		Assert.Contains("Poo", Sounds(lines[2]));
		Assert.Contains("poos 6", lines[3]);
		Assert.Contains("poos 5", lines[4]);
	}

	[Fact]
	public void CollectingAllPoosWinsAndSpaceStartsANewRound() {
		string[] lines = Play("space", "", "space", "60", "right 9", "space", "60", "left 19", "space", "60", "right 10", "space");
		Assert.Contains("You win!", lines[9]);
		Assert.Contains("Winner", Sounds(lines[9]));
		// Holding right after the win leaves the player's x unchanged.
		Assert.Equal(At(lines[9], "Player")[0], At(lines[10], "Player")[0]);
		Assert.Contains(FullHealth, lines[11]);
		Assert.Contains("poos 6", lines[11]);
	}

	[Fact]
	public void LosingAllHealthIsGameOverAndSpaceStartsANewRound() {
		string[] lines = Play("space", "300", "right 10", "space");
		Assert.Contains("Game over", lines[1]);
		Assert.Contains("GameOver", Sounds(lines[1]));
		// Likewise, after game over, holding right does not move the player.
		Assert.Equal(At(lines[1], "Player")[0], At(lines[2], "Player")[0]);
		Assert.Contains(FullHealth, lines[3]);
	}
}
