using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does Unity's part: builds the scene named on the command line, then runs frames for each typed
/// command until the end of input.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1 || !Scenes.byName.ContainsKey(args[0]))
		{
			Console.WriteLine("usage: dotnet run --project example -- property|game|multiplayer|gameover");
			return 2;
		}
		Scenes.byName[args[0]]();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Command(line);
		}
		return 0;
	}//Main.

	/// <summary>
	/// down X Y, move X Y, up, key NAME, wait S, coins N or show; each runs at least one frame. A line
	/// it does not know is answered and skipped.
	/// </summary>
	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		try
		{
			switch (words.Length == 0 ? "" : words[0])
			{
				case "down":
					Input.MovePointer(Number(words[1]), Number(words[2]));
					Input.PressButton();
					break;
				case "move":
					Input.MovePointer(Number(words[1]), Number(words[2]));
					break;
				case "up":
					Input.ReleaseButton();
					break;
				case "key":
					Input.PressKey(Enum.Parse<KeyCode>(words[1]));
					break;
				case "wait":
					frames = Math.Max(1, (int)Math.Round(Number(words[1]) / Time.deltaTime));
					break;
				case "coins":
					PlayerPrefs.SetInt("totalCash", int.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "show":
					break;
				default:
					throw new FormatException();
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is OverflowException)
		{
			Console.WriteLine("not understood: " + line);
			return;
		}
		for (int i = 0; i < frames; i++)
		{
			Engine.Frame();
		}
		if (words[0] == "show")
		{
			Show();
		}
	}//Command.

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}//Number.

	/// <summary>One line for each active object: its name, position, and its text or velocity.</summary>
	static void Show()
	{
		foreach (Transform shown in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
		{
			TextMesh text = (TextMesh)shown.GetComponent(typeof(TextMesh));
			Rigidbody2D body = shown.rigidbody2D;
			Console.WriteLine(shown.name + " " + shown.position
				+ (text == null ? "" : " text \"" + (text.text ?? "").Replace("\n", "\\n") + "\"")
				+ (body == null ? "" : " velocity " + body.velocity));
		}
	}//Show.
}//Program.
