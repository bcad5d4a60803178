using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: it does the host's part. It registers and loads the level, then runs frames on the
/// commands of the README's section "The start", one a line.
/// </summary>
public static class Commands
{
	public static void Main()
	{
		Load();
		Run(Console.In);
	}

	public static void Load()
	{
		Host.Register(Level.Name, Level.Build);
		Host.Start(Level.Name);
	}

	/// <summary>Ends at the end of the input or when the game quits.</summary>
	public static void Run(TextReader input)
	{
		for (string line; !Host.quit && (line = input.ReadLine()) != null; )
		{
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0 || word[0].StartsWith("#")) continue;
			switch (word[0])
			{
				case "wait":
					for (long n = (long)Math.Round(Number(word[1]) * 60); n > 0 && !Host.quit; n--) Host.Frame();
					continue;
				case "key":
					Host.Key(Enum.Parse<KeyCode>(word[1]));
					break;
				case "mouse":
					Host.MoveMouse(Number(word[1]), Number(word[2]));
					break;
				case "click":
					Host.Click();
					break;
				case "screen":
					PrintScreen();
					continue;
				default:
					Console.WriteLine("unknown command: " + line);
					continue;
			}
			Host.Frame();
		}
	}

	/// <summary>What a player would see: the main camera, then each object shown.</summary>
	static void PrintScreen()
	{
		Camera camera = Camera.main;
		Console.WriteLine("camera " + Text(camera.transform.position) + " " + Text(camera.transform.rotation.eulerAngles) + " " + camera.fieldOfView.ToString("0.00", CultureInfo.InvariantCulture));
		foreach (GameObject o in Host.Scene)
		{
			TextMesh textMesh = o.GetComponent<TextMesh>();
			if (textMesh) Console.WriteLine("show " + o.name + " \"" + textMesh.text.Replace("\n", "\\n") + "\"");
			else if (o.renderer && o.renderer.enabled) Console.WriteLine("show " + o.name);
		}
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static string Text(Vector3 v)
	{
		return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", v.x, v.y, v.z);
	}
}
