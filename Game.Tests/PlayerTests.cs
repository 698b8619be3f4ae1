/*
 * Runs the Player's Main with a scripted console and checks the first scene and quitting.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	// Runs the Player with a command script and returns what it printed.
	public static string RunPlayer(string script)
	{
		TextReader inWas = Console.In;
		TextWriter outWas = Console.Out;
		StringWriter output = new StringWriter();
		try {
			Console.SetIn(new StringReader(script));
			Console.SetOut(output);
			Program.Main(new string[0]);
		} finally {
			Console.SetIn(inWas);
			Console.SetOut(outWas);
		}
		return output.ToString();
	}

	[Fact]
	public void StartsOnTitleAndAnswersScreenAndQuit()
	{
		EngineHost.Reset();
		string output = RunPlayer("screen\nquit\nscreen\n");
		Assert.Equal("Title", Application.loadedLevelName);
		// Only one marker: quit ends Main before the second screen command.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "--- screen ---"));
		Assert.True(EngineHost.HasQuit);
	}
}
