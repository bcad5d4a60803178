/*
 * Test helpers drive the game with text commands and capture what it prints to the console. Start
 * loads the level first, while More continues from the current state; Times and At then turn the
 * captured text into game times.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the start's commands on the level as the start loads it, and reads what they print.</summary>
static class Run
{
	/// <summary>
	/// Each prefix extends the previous one, so ToPlay replays every earlier step before it moves
	/// the mouse and clicks.
	/// </summary>
	public const string ToAudioCheck = "key Return\nwait 1.6\n";
	public const string ToCredits = ToAudioCheck + "key Return\nwait 1.1\n";
	public const string ToInstructions = ToCredits + "key Return\n";
	public const string ToPlay = ToInstructions + "mouse 400 100\nclick\n";

	public static string Start(string commands)
	{
		Commands.Load();
		return More(commands);
	}

	public static string More(string commands) { return Do(() => Commands.Run(new StringReader(commands))); }

	/// <summary>What the call prints.</summary>
	public static string Do(Action action)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		// The finally restores the original writer even if the action throws, so later tests still
		// print normally.
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>The game time of each printed line that is that text.</summary>
	public static double[] Times(string output, string text)
	{
		// Each line splits at its first space only, so "2.25 goal scored" gives time 2.25 for the
		// text "goal scored"; lines without a space are skipped.
		return output.Split('\n').Select(l => l.Trim().Split(' ', 2)).Where(w => w.Length == 2 && w[1] == text)
			.Select(w => double.Parse(w[0], CultureInfo.InvariantCulture)).ToArray();
	}

	/// <summary>
	/// Single throws unless exactly one line matches.
	/// </summary>
	public static double At(string output, string text) { return Times(output, text).Single(); }

	public static void Near(double expected, double actual, double within = 0.05) { Assert.InRange(actual, expected - within, expected + within); }

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public static Transform View { get { return UnityEngine.Camera.main.transform; } }
}
